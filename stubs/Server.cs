// Stand-in for the game server's host part, which these machines lack: it loads the mod, logs
// users in, places objects, routes clicks and ticks the world, for the example and the tests
// alike. Not the server's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eco.Gameplay.Components;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Mods.TechTree;
using Eco.Shared.Math;
using Eco.World;

namespace Host
{
    public class Server
    {
        /// <summary>
        /// The server's one currency.
        /// </summary>
        public static readonly Currency Currency = new Currency("Credits");

        public List<Item> Items { get; } = new List<Item>();
        public Dictionary<string, Player> Players { get; } = new Dictionary<string, Player>();
        public List<WorldObject> Objects { get; } = new List<WorldObject>();
        /// <summary>
        /// The cells each placed object's footprint fills.
        /// </summary>
        public Dictionary<WorldObject, List<Vector3i>> Footprints { get; } = new Dictionary<WorldObject, List<Vector3i>>();

        /// <summary>
        /// Starts an empty world in the server's own folder and loads the mod as the server does:
        /// every Item type and every RecipeFamily of the assembly is created.
        /// </summary>
        public Server()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            UserManager.OnlineUsers.Clear();
            World.Blocks.Clear();
            CraftingComponent.Recipes.Clear();

            foreach (Type type in typeof(Server).Assembly.GetTypes().Where(t => !t.IsAbstract && !t.ContainsGenericParameters))
            {
                if (type.IsSubclassOf(typeof(Item)))
                {
                    this.Items.Add((Item)Activator.CreateInstance(type));
                }
                else if (type.IsSubclassOf(typeof(RecipeFamily)))
                {
                    Activator.CreateInstance(type);
                }
            }
        }

        /// <summary>
        /// Logs the user in, or moves them; credits set their balance.
        /// </summary>
        public Player Login(string name, Vector3 position, float? credits = null)
        {
            if (!this.Players.TryGetValue(name, out Player player))
            {
                player = new Player(new User(name));
                this.Players[name] = player;
                UserManager.OnlineUsers.Add(player.User);
            }
            player.User.Position = position;
            if (credits != null)
            {
                player.User.BankAccount.Balances[Currency] = credits.Value;
            }
            return player;
        }

        /// <summary>
        /// Places the object of the item named (without "Item") for its owner, turned by yaw
        /// degrees; its footprint fills the world's cells, turned with it. Null for an item that
        /// places nothing.
        /// </summary>
        public WorldObject Place(string item, string owner, Vector3i position, float yaw = 0)
        {
            Type itemType = this.Items.Select(i => i.Type).FirstOrDefault(t => t.Name == item + "Item"
                && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(WorldObjectItem<>));
            if (itemType == null)
            {
                return null;
            }
            Type objectType = itemType.BaseType.GetGenericArguments()[0];
            double half = yaw * Math.PI / 360;
            var rotation = new Quaternion(0, (float)Math.Sin(half), 0, (float)Math.Cos(half));

            var obj = (WorldObject)Activator.CreateInstance(objectType);
            obj.Create(this.Players[owner].User, new Vector3(position.X, position.Y, position.Z), rotation);
            this.Footprints[obj] = new List<Vector3i>();
            foreach (BlockOccupancy occupancy in WorldObject.Occupancies.GetValueOrDefault(objectType, new List<BlockOccupancy>()))
            {
                Vector3 turned = rotation.Rotate(new Vector3(occupancy.Offset.X, occupancy.Offset.Y, occupancy.Offset.Z));
                var cell = new Vector3i(position.X + (int)Math.Round(turned.x), position.Y + (int)Math.Round(turned.y), position.Z + (int)Math.Round(turned.z));
                World.Blocks[cell] = (Eco.World.Blocks.Block)Activator.CreateInstance(occupancy.BlockType);
                this.Footprints[obj].Add(cell);
            }
            this.Objects.Add(obj);
            return obj;
        }

        /// <summary>
        /// The user's left, right or interact click on the object, holding a hammer if asked.
        /// </summary>
        public InteractResult Click(string click, string name, WorldObject obj, bool hammer = false)
        {
            var context = new InteractionContext { Player = this.Players[name], SelectedItem = hammer ? new SteelHammerItem() : null };
            switch (click)
            {
                case "left": return obj.OnActLeft(context);
                case "right": return obj.OnActRight(context);
                default: return obj.OnActInteract(context);
            }
        }

        /// <summary>
        /// The user opens the object's settings; unless that answers NoOp, the text becomes the
        /// object's text.
        /// </summary>
        public InteractResult SetText(string name, WorldObject obj, string text)
        {
            InteractResult result = this.Click("interact", name, obj);
            if (result != InteractResult.NoOp && obj.GetComponent<CustomTextComponent>() != null)
            {
                obj.GetComponent<CustomTextComponent>().TextData.Text = text;
            }
            return result;
        }

        public void Tick(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                foreach (WorldObject obj in this.Objects)
                {
                    obj.Tick();
                }
            }
        }
    }
}
