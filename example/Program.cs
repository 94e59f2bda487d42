// The example host: loads the mod through the game server's stand-in (stubs/Server.cs), then reads
// one command a line from standard input and prints what the players are told and what the
// objects do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Eco.Gameplay.Components;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Skills;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.World;
using Eco.World.Blocks;
using Host;

namespace Example
{
    /// <summary>
    /// Reads commands from standard input and drives the Server with them, printing each result and
    /// what players were told.
    /// </summary>
    class Program
    {
        /// <summary>
        /// An ID is an object's 1-based position in server.Objects, in the order the objects were
        /// placed.
        /// </summary>
        private const string Usage = "commands: user NAME X Y Z [CREDITS] | place ITEM OWNER X Y Z [YAW] | wall X Y Z | power ID on|off"
            + " | left|right|interact NAME ID [hammer] | price NAME ID TEXT | tick [N] | show | recipes";

        /// <summary>
        /// Creating the Server loads the items and recipe families first. Only item types that
        /// carry a LocDisplayName attribute are listed. The loop runs until standard input ends.
        /// </summary>
        static void Main()
        {
            var server = new Server();
            Console.WriteLine("loaded items: " + string.Join(", ", server.Items
                .Select(i => i.Type.GetCustomAttribute<LocDisplayNameAttribute>()?.Name).Where(n => n != null)));
            Console.WriteLine(Usage);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Several spaces in a row count as one separator, and a blank line is skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                // Only input errors are caught here: a missing word (IndexOutOfRange), a bad
                // number (Format), an ID beyond the list (ArgumentOutOfRange) or an unknown player
                // name (KeyNotFound). Any other exception ends the program.
                try
                {
                    Run(server, words);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is KeyNotFoundException)
                {
                    Console.WriteLine("not understood: " + e.Message);
                }
            }
        }

        private static void Run(Server server, string[] words)
        {
            switch (words[0])
            {
                case "user":
                    // Without a sixth word the balance stays as it was. Login moves a user who is
                    // already logged in.
                    server.Login(words[1], new Vector3(Number(words[2]), Number(words[3]), Number(words[4])), words.Length > 5 ? Number(words[5]) : null);
                    Console.WriteLine(words[1] + " is at " + server.Players[words[1]].User.Position);
                    break;
                case "place":
                    // The owner must already be logged in, or the Players lookup throws
                    // KeyNotFoundException. Without a seventh word the yaw is 0.
                    WorldObject placed = server.Place(words[1], words[2], Cell(words, 3), words.Length > 6 ? Number(words[6]) : 0);
                    if (placed == null)
                    {
                        Console.WriteLine("no such placeable item: " + words[1]);
                        break;
                    }
                    // Place appended the new object last, so the count printed below is its ID.
                    List<Vector3i> cells = server.Footprints[placed];
                    // Prints the block in the first footprint cell and the bounding box of all its
                    // cells.
                    Console.WriteLine("#" + server.Objects.Count + " " + placed.Name + " at " + placed.Position + "; its " + cells.Count
                        + " blocks hold " + World.GetBlock(cells[0]) + " in x " + cells.Min(c => c.X) + ".." + cells.Max(c => c.X)
                        + ", y " + cells.Min(c => c.Y) + ".." + cells.Max(c => c.Y) + ", z " + cells.Min(c => c.Z) + ".." + cells.Max(c => c.Z));
                    break;
                case "wall":
                    // Overwrites whatever block is in that cell, even one an object's footprint
                    // filled.
                    World.Blocks[Cell(words, 1)] = new WallBlock();
                    Console.WriteLine(World.GetBlock(Cell(words, 1)) + " at " + string.Join(" ", words.Skip(1)));
                    break;
                case "power":
                    // Any word other than "on" turns power off.
                    Find(server, words[1]).Operating = words[2] == "on";
                    Console.WriteLine("#" + words[1] + " operating: " + Find(server, words[1]).Operating);
                    break;
                case "left":
                case "right":
                case "interact":
                    // A hammer is held only when the fourth word is exactly "hammer".
                    Tell(server, words[1], server.Click(words[0], words[1], Find(server, words[2]), words.Length > 3 && words[3] == "hammer"));
                    break;
                case "price":
                    // The price text is joined again with single spaces, so extra spaces from the
                    // input are lost.
                    Tell(server, words[1], server.SetText(words[1], Find(server, words[2]), string.Join(" ", words.Skip(3))));
                    break;
                case "tick":
                    // With no count given, the world ticks once. Each tick calls Tick on every
                    // object in placing order.
                    server.Tick(words.Length > 1 ? int.Parse(words[1]) : 1);
                    Show(server);
                    break;
                case "show":
                    Show(server);
                    break;
                case "recipes":
                    Recipes();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse the same on every locale.
        /// </summary>
        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads three words in a row as a cell. For "wall 4 0 -2" with from 1, the cell is (4, 0,
        /// -2).
        /// </summary>
        private static Vector3i Cell(string[] words, int from)
        {
            return new Vector3i(int.Parse(words[from]), int.Parse(words[from + 1]), int.Parse(words[from + 2]));
        }

        /// <summary>
        /// Turns a 1-based ID into a list index: "1" gives Objects[0]. "0" gives index -1, which
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private static WorldObject Find(Server server, string id)
        {
            return server.Objects[int.Parse(id) - 1];
        }

        /// <summary>
        /// Clearing the messages after printing them means each message is shown only once.
        /// </summary>
        private static void Tell(Server server, string name, InteractResult result)
        {
            Console.WriteLine(result);
            Player player = server.Players[name];
            foreach (string message in player.Messages)
            {
                Console.WriteLine(name + " is told: " + message);
            }
            player.Messages.Clear();
        }

        /// <summary>
        /// An object with an OnOffComponent shows its On flag. Any other object shows its "Open"
        /// animated state, or False when none was set.
        /// </summary>
        private static void Show(Server server)
        {
            for (int i = 0; i < server.Objects.Count; i++)
            {
                WorldObject obj = server.Objects[i];
                OnOffComponent onOff = obj.GetComponent<OnOffComponent>();
                CustomTextComponent text = obj.GetComponent<CustomTextComponent>();
                Console.WriteLine("#" + (i + 1) + " " + obj.Name + " at " + obj.Position
                    + (onOff != null ? " On=" + onOff.On : " Open=" + obj.AnimatedStates.GetValueOrDefault("Open", false))
                    + (obj.Operating ? " powered" : " unpowered") + (text != null ? " text='" + text.TextData.Text + "'" : ""));
            }
            foreach (Player player in server.Players.Values)
            {
                // A user with no balance in the server currency shows 0.
                Console.WriteLine(player.User.Name + " at " + player.User.Position + ": "
                    + player.User.BankAccount.Balances.GetValueOrDefault(Server.Currency) + " " + Server.Currency.Name);
            }
        }

        /// <summary>
        /// Lists every recipe by table, with the skill and level taken from the family type's
        /// RequiresSkill attribute. It then lists how many blocks each registered footprint holds.
        /// </summary>
        private static void Recipes()
        {
            foreach (KeyValuePair<Type, List<RecipeFamily>> table in CraftingComponent.Recipes)
            {
                Console.WriteLine(table.Key.Name + ":");
                foreach (RecipeFamily family in table.Value)
                {
                    RequiresSkillAttribute skill = family.GetType().GetCustomAttribute<RequiresSkillAttribute>();
                    foreach (Recipe recipe in family.Recipes)
                    {
                        Console.WriteLine("  " + recipe.DisplayName + " (" + skill.Skill.Name + " " + skill.Level + "): "
                            + string.Join(", ", recipe.Ingredients.Select(i => (i.Tag != null ? "tag " + i.Tag : i.Item.Name) + " x" + i.Quantity))
                            + " -> " + string.Join(", ", recipe.Products.Select(p => p.Item.Name + " x" + p.Quantity))
                            + "; labor " + family.LaborInCalories + ", " + family.CraftMinutes + " minutes, " + family.ExperienceOnCraft + " experience");
                    }
                }
            }
            foreach (KeyValuePair<Type, List<BlockOccupancy>> footprint in WorldObject.Occupancies)
            {
                Console.WriteLine("footprint " + footprint.Key.Name + ": " + footprint.Value.Count + " blocks");
            }
        }
    }
}
