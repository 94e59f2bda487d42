// Stand-in for the game server's API and base content, which these machines lack: every Eco.*
// namespace the mod imports, holding only the types and members that the mod, the example host
// and the tests call, each doing its plain work. It is compiled together with the mod, as the
// server compiles a mod folder with its base content. Not the server's own code.

namespace Eco.Controller { }
namespace Eco.Core.Controller { }
namespace Eco.Core.IoC { }
namespace Eco.Core.Plugins.Interfaces { }
namespace Eco.Core.Systems { }
namespace Eco.Core.Utils { }
namespace Eco.Gameplay.Aliases { }
namespace Eco.Gameplay.Auth { }
namespace Eco.Gameplay.Blocks { }
namespace Eco.Gameplay.DisplayValues { }
namespace Eco.Gameplay.DynamicValues { }
namespace Eco.Gameplay.GameActions { }
namespace Eco.Gameplay.Modules { }
namespace Eco.Gameplay.Pipes { }
namespace Eco.Gameplay.Pipes.Gases { }
namespace Eco.Gameplay.Pipes.LiquidComponents { }
namespace Eco.Gameplay.Players.Premium { }
namespace Eco.Gameplay.Property { }
namespace Eco.Gameplay.Systems.Messaging { }
namespace Eco.Gameplay.Systems.Messaging.Notifications { }
namespace Eco.Gameplay.Systems.TextLinks { }
namespace Eco.Gameplay.Systems.Unlocks { }
namespace Eco.Gameplay.Utils { }
namespace Eco.Shared { }
namespace Eco.Shared.Graphics { }
namespace Eco.Shared.Networking { }
namespace Eco.Shared.View { }

namespace Eco.Shared.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Enum)]
    public class SerializedAttribute : Attribute { }
}

namespace Eco.Shared.Localization
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class LocDisplayNameAttribute : Attribute
    {
        public LocDisplayNameAttribute(string name) { this.Name = name; }

        public string Name { get; }
    }

    public struct LocString
    {
        private readonly string text;

        public LocString(string text) { this.text = text; }

        public override string ToString() { return this.text; }
    }

    public static class Localizer
    {
        public static LocString DoStr(string text) { return new LocString(text); }
    }
}

namespace Eco.Shared.Math
{
    using System;

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float X { get { return this.x; } }
        public float Z { get { return this.z; } }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public override string ToString() { return "(" + this.x + ", " + this.y + ", " + this.z + ")"; }
    }

    public record struct Vector3i(int X, int Y, int Z);

    public struct Quaternion
    {
        private readonly float x;
        private readonly float y;
        private readonly float z;
        private readonly float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>
        /// The object's right, (1, 0, 0) turned by this rotation.
        /// </summary>
        public Vector3 Right { get { return this.Rotate(new Vector3(1, 0, 0)); } }

        /// <summary>
        /// v turned by this rotation: v + 2w(q x v) + 2q x (q x v), with q the vector part.
        /// </summary>
        public Vector3 Rotate(Vector3 v)
        {
            double cx = (double)this.y * v.z - (double)this.z * v.y;
            double cy = (double)this.z * v.x - (double)this.x * v.z;
            double cz = (double)this.x * v.y - (double)this.y * v.x;
            return new Vector3(
                (float)(v.x + 2 * (this.w * cx + this.y * cz - this.z * cy)),
                (float)(v.y + 2 * (this.w * cy + this.z * cx - this.x * cz)),
                (float)(v.z + 2 * (this.w * cz + this.x * cy - this.y * cx)));
        }
    }
}

namespace Eco.Shared.Utils
{
    using System.Collections.Generic;

    public static class DictionaryExtensions
    {
        public static T GetOr<T>(this IDictionary<string, object> dictionary, string key, T def)
        {
            return dictionary.TryGetValue(key, out object value) && value is T found ? found : def;
        }
    }
}

namespace Eco.Shared.Services
{
    public enum MessageCategory { Warning, Error }
}

namespace Eco.Shared.Items
{
    public enum AccessType { ConsumerAccess }
}

namespace Eco.World
{
    using System.Collections.Generic;
    using Eco.Shared.Math;
    using Eco.World.Blocks;

    public static class World
    {
        /// <summary>
        /// The blocks the host has put, by cell.
        /// </summary>
        public static Dictionary<Vector3i, Block> Blocks { get; } = new Dictionary<Vector3i, Block>();

        public static Block GetBlock(Vector3i position)
        {
            return Blocks.TryGetValue(position, out Block block) ? block : new EmptyBlock();
        }
    }
}

namespace Eco.World.Blocks
{
    /// <summary>
    /// A block names its kind.
    /// </summary>
    public class Block
    {
        public override string ToString() { return this.GetType().Name; }
    }

    public class EmptyBlock : Block { }

    public class WallBlock : Block { }

    public class BuildingWorldObjectBlock : Block { }
}

namespace Eco.Gameplay.Items
{
    using System;
    using System.Collections.Generic;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Localization;

    public class Item
    {
        public virtual LocString DisplayDescription { get { return Localizer.DoStr(""); } }

        public Type Type { get { return this.GetType(); } }
    }

    public class WorldObjectItem<T> : Item where T : WorldObject { }

    public class RecipeFamily
    {
        public List<Recipe> Recipes { get; set; }
        public float LaborInCalories { get; set; }
        public float CraftMinutes { get; set; }
        public float ExperienceOnCraft { get; set; }
        public LocString DisplayName { get; private set; }

        /// <summary>
        /// The skill lowers the value for a crafter; with nobody crafting, the base value stands.
        /// </summary>
        public static float CreateLaborInCaloriesValue(float calories, Type skill) { return calories; }

        /// <summary>
        /// The skill and talents shorten the time for a crafter; with nobody crafting, the base value stands.
        /// </summary>
        public static float CreateCraftTimeValue(Type family, float minutes, Type skill, params Type[] talents) { return minutes; }

        public void Initialize(LocString displayName, Type family) { this.DisplayName = displayName; }
    }

    public class Recipe
    {
        public Recipe(string name, LocString displayName, IngredientElement[] ingredients, CraftingElement[] products)
        {
            this.DisplayName = displayName;
            this.Ingredients = ingredients;
            this.Products = products;
        }

        public LocString DisplayName { get; }
        public IngredientElement[] Ingredients { get; }
        public CraftingElement[] Products { get; }
    }

    /// <summary>
    /// An item type or a tag, and how many; skill and talent would lower the amount for a crafter.
    /// </summary>
    public class IngredientElement
    {
        public IngredientElement(Type item, float quantity, bool isStatic) { this.Item = item; this.Quantity = quantity; }

        public IngredientElement(Type item, float quantity, Type skill, Type talent) { this.Item = item; this.Quantity = quantity; }

        public IngredientElement(string tag, float quantity, Type skill, Type talent) { this.Tag = tag; this.Quantity = quantity; }

        public Type Item { get; }
        public string Tag { get; }
        public float Quantity { get; }
    }

    public class CraftingElement
    {
        protected CraftingElement(Type item, int quantity) { this.Item = item; this.Quantity = quantity; }

        public Type Item { get; }
        public int Quantity { get; }
    }

    public class CraftingElement<T> : CraftingElement where T : Item
    {
        public CraftingElement(int quantity) : base(typeof(T), quantity) { }
    }
}

namespace Eco.Gameplay.Skills
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class RequiresSkillAttribute : Attribute
    {
        public RequiresSkillAttribute(Type skill, int level) { this.Skill = skill; this.Level = level; }

        public Type Skill { get; }
        public int Level { get; }
    }
}

namespace Eco.Gameplay.Interactions
{
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;

    /// <summary>
    /// NoOp, or Success where the default interaction opens the object's settings.
    /// </summary>
    public enum InteractResult { NoOp, Success }

    public class InteractionContext
    {
        public Player Player { get; set; }
        public Item SelectedItem { get; set; }
    }
}

namespace Eco.Gameplay.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.World.Blocks;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type component) { this.Component = component; }

        public Type Component { get; }
    }

    /// <summary>
    /// One cell of a footprint, relative to the object's origin, and the block it holds.
    /// </summary>
    public class BlockOccupancy
    {
        public BlockOccupancy(Vector3i offset, Type blockType = null, Quaternion rotation = default)
        {
            this.Offset = offset;
            this.BlockType = blockType ?? typeof(BuildingWorldObjectBlock);
        }

        public Vector3i Offset { get; }
        public Type BlockType { get; }
    }

    public class WorldObjectComponent
    {
        public WorldObject Parent { get; internal set; }
    }

    public class WorldObject
    {
        /// <summary>
        /// The footprint registered for each object type.
        /// </summary>
        public static Dictionary<Type, List<BlockOccupancy>> Occupancies { get; } = new Dictionary<Type, List<BlockOccupancy>>();

        public static void AddOccupancy<T>(List<BlockOccupancy> occupancy) where T : WorldObject
        {
            Occupancies[typeof(T)] = occupancy;
        }

        private readonly List<WorldObjectComponent> components = new List<WorldObjectComponent>();

        public virtual LocString DisplayName { get { return Localizer.DoStr(this.GetType().Name); } }
        public string Name { get { return this.DisplayName.ToString(); } }
        public User Creator { get; private set; }
        /// <summary>
        /// Whether the object has power; the host sets it.
        /// </summary>
        public bool Operating { get; set; }
        public Vector3 Position { get; set; }
        public Vector3i Position3i { get { return new Vector3i((int)Math.Floor(this.Position.x), (int)Math.Floor(this.Position.y), (int)Math.Floor(this.Position.z)); } }
        public Quaternion Rotation { get; private set; }
        public Dictionary<string, object> AnimatedStates { get; } = new Dictionary<string, object>();

        /// <summary>
        /// The host's placing: the components of every [RequireComponent], the creator, position
        /// and rotation, then Initialize() and OnCreate().
        /// </summary>
        internal void Create(User creator, Vector3 position, Quaternion rotation)
        {
            foreach (RequireComponentAttribute required in this.GetType().GetCustomAttributes<RequireComponentAttribute>())
            {
                var component = (WorldObjectComponent)Activator.CreateInstance(required.Component);
                component.Parent = this;
                this.components.Add(component);
            }
            this.Creator = creator;
            this.Position = position;
            this.Rotation = rotation;
            this.Initialize();
            this.OnCreate();
        }

        protected virtual void Initialize() { }

        protected virtual void OnCreate() { }

        public virtual InteractResult OnActInteract(InteractionContext context) { return InteractResult.Success; }

        public virtual InteractResult OnActLeft(InteractionContext context) { return InteractResult.NoOp; }

        public virtual InteractResult OnActRight(InteractionContext context) { return InteractResult.NoOp; }

        public virtual void Tick() { }

        /// <summary>
        /// The host has no way to take an object down, so there is nothing to undo.
        /// </summary>
        public virtual void Destroy() { }

        public T GetComponent<T>() { return this.components.OfType<T>().FirstOrDefault(); }

        public void SetAnimatedState(string state, bool value) { this.AnimatedStates[state] = value; }
    }
}

namespace Eco.Gameplay.Components
{
    using System;
    using System.Collections.Generic;
    using Eco.Gameplay.Economy;
    using Eco.Gameplay.Housing;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;

    public class CreditData
    {
        public Currency Currency { get; set; }
        public BankAccount BankAccount { get; set; }
    }

    public class CreditComponent : WorldObjectComponent
    {
        public CreditData CreditData { get; private set; }

        /// <summary>
        /// The object's account is its creator's, in the server's one currency.
        /// </summary>
        public void Initialize()
        {
            this.CreditData = new CreditData { Currency = Host.Server.Currency, BankAccount = this.Parent.Creator.BankAccount };
        }
    }

    public class TextData
    {
        private string text = "";

        internal int MaxLength { get; set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value.Length > this.MaxLength ? value.Substring(0, this.MaxLength) : value; }
        }
    }

    public class CustomTextComponent : WorldObjectComponent
    {
        public TextData TextData { get; } = new TextData();

        public void Initialize(int maxLength) { this.TextData.MaxLength = maxLength; }
    }

    /// <summary>
    /// Electric power as a grid carries it; the host only says whether an object has power.
    /// </summary>
    public class ElectricPower { }

    /// <summary>
    /// The grid and the consumption are the host's: it sets WorldObject.Operating.
    /// </summary>
    public class PowerGridComponent : WorldObjectComponent
    {
        public void Initialize(int range, ElectricPower power) { }
    }

    public class PowerConsumptionComponent : WorldObjectComponent
    {
        public void Initialize(float watts) { }
    }

    public class OnOffComponent : WorldObjectComponent
    {
        public bool On { get; set; }
    }

    public class SolidGroundComponent : WorldObjectComponent { }

    /// <summary>
    /// The housing value scores a room, which this host has none of.
    /// </summary>
    public class HousingComponent : WorldObjectComponent
    {
        public void Set(HousingValue value) { }
    }

    public class CraftingComponent : WorldObjectComponent
    {
        /// <summary>
        /// The recipe families added to each table.
        /// </summary>
        public static Dictionary<Type, List<RecipeFamily>> Recipes { get; } = new Dictionary<Type, List<RecipeFamily>>();

        public static void AddRecipe(Type table, RecipeFamily family)
        {
            if (!Recipes.ContainsKey(table))
            {
                Recipes[table] = new List<RecipeFamily>();
            }
            Recipes[table].Add(family);
        }
    }
}

namespace Eco.Gameplay.Components.Auth
{
    using System.Collections.Generic;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Shared.Items;

    public class AuthComponent : WorldObjectComponent
    {
        /// <summary>
        /// The users the owner authorized, beside the creator.
        /// </summary>
        public List<User> Authorized { get; } = new List<User>();

        public bool IsAuthorized(User user, AccessType access)
        {
            return user.Equals(this.Parent.Creator) || this.Authorized.Contains(user);
        }
    }

    public class PropertyAuthComponent : AuthComponent
    {
        public void Initialize() { }
    }
}

namespace Eco.Gameplay.Minimap
{
    using Eco.Gameplay.Objects;

    /// <summary>
    /// The minimap is the client's to draw.
    /// </summary>
    public class MinimapComponent : WorldObjectComponent
    {
        public void Initialize(string category) { }
    }
}

namespace Eco.Gameplay.Housing
{
    public class HousingValue
    {
        public enum RoomCategory { General }

        public RoomCategory Category { get; set; }
        public float Val { get; set; }
        public string TypeForRoomLimit { get; set; }
        public float DiminishingReturnPercent { get; set; }
    }
}

namespace Eco.Gameplay.Systems.Tooltip
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class TooltipChildrenAttribute : Attribute { }
}

namespace Eco.Gameplay.Players
{
    using System.Collections.Generic;
    using Eco.Gameplay.Economy;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Services;

    public class User
    {
        public User(string name) { this.Name = name; }

        public string Name { get; }
        public Vector3 Position { get; set; }
        public BankAccount BankAccount { get; } = new BankAccount();
    }

    public class Player
    {
        public Player(User user) { this.User = user; }

        public User User { get; }
        /// <summary>
        /// What the player was told, for the host to show.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void Msg(LocString message, MessageCategory category) { this.Messages.Add(category + ": " + message); }
    }

    public static class UserManager
    {
        public static List<User> OnlineUsers { get; } = new List<User>();
    }
}

namespace Eco.Gameplay.Economy
{
    using System.Collections.Generic;

    public class Currency
    {
        public Currency(string name) { this.Name = name; }

        public string Name { get; }
    }

    public class BankAccount
    {
        public Dictionary<Currency, float> Balances { get; } = new Dictionary<Currency, float>();
    }
}

namespace Eco.Gameplay.Economy.Transfers
{
    using System.Collections.Generic;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;

    public enum TransferType { Payment }

    public class TransferResult
    {
        public TransferResult(bool success) { this.Success = success; }

        public bool Success { get; }
    }

    public static class Transfers
    {
        /// <summary>
        /// Moves the amount when the payer's balance covers it; else moves nothing and fails. The
        /// users, descriptions and four options are what the server records and tells about it.
        /// </summary>
        public static TransferResult TryTransferNow(TransferType type, BankAccount from, BankAccount to, Currency currency, float amount, User user, User recipient, LocString sourceDescription, LocString targetDescription, bool option1, bool option2, bool option3, bool option4)
        {
            if (from.Balances.GetValueOrDefault(currency) < amount)
            {
                return new TransferResult(false);
            }
            from.Balances[currency] = from.Balances.GetValueOrDefault(currency) - amount;
            to.Balances[currency] = to.Balances.GetValueOrDefault(currency) + amount;
            return new TransferResult(true);
        }
    }
}

namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;

    // The base content the mod names: items, skills and their talents, tables.
    public class LumberItem { }
    public class HewnLogItem { }
    public class ServoItem { }
    public class GoldFlakesItem { }
    public class BasicCircuitItem { }
    public class EpoxyItem { }
    public class PlasticItem { }
    public class IronBarItem { }
    public class LightBulbItem { }
    public class SteelBarItem { }
    public class GlassItem { }
    public abstract class HammerItem : Item { }
    public class SteelHammerItem : HammerItem { }

    public class MechanicsSkill { }
    public class MechanicsLavishResourcesTalent { }
    public class MechanicsParallelSpeedTalent { }
    public class MechanicsFocusedSpeedTalent { }
    public class ElectronicsSkill { }
    public class ElectronicsLavishResourcesTalent { }
    public class ElectronicsParallelSpeedTalent { }
    public class ElectronicsFocusedSpeedTalent { }

    public class MachinistTableObject { }
    public class ElectronicsAssemblyObject { }
}
