/*
 * Checks that constructing a Server loads the mod's content into the game's shared static
 * registries. One test checks that the five sensor item types are registered and that each sensor
 * object type has the expected number of occupancy entries. The other checks that the recipes sit
 * at the right crafting tables, and that the gate and chip recipes carry the right skill levels,
 * ingredients, product and crafting costs.
 */
using System.Linq;
using System.Reflection;
using Eco.Gameplay.Components;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Skills;
using Eco.Mods.TechTree;
using Host;
using Xunit;

// The tests share the server's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyriTix.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LoadingTheModCreatesItsItemsAndRegistersTheFootprints()
        {
            var server = new Server();

            // Items are projected to their Type so that Assert.Contains compares item classes.
            var items = server.Items.Select(i => i.Type).ToList();
            Assert.Contains(typeof(SensorChipItem), items);
            Assert.Contains(typeof(SensorBarrierItem), items);
            Assert.Contains(typeof(SensorGateItem), items);
            Assert.Contains(typeof(SensorStreetLampItem), items);
            Assert.Contains(typeof(SensorTunnelLampItem), items);
            // Occupancies is keyed by object type. The counts expected are 10 for the barrier, 6
            // for the street lamp, 1 for the tunnel lamp and 48 for the gate.
            Assert.Equal(10, WorldObject.Occupancies[typeof(SensorBarrierObject)].Count);
            Assert.Equal(6, WorldObject.Occupancies[typeof(SensorStreetLampObject)].Count);
            Assert.Single(WorldObject.Occupancies[typeof(SensorTunnelLampObject)]);
            Assert.Equal(48, WorldObject.Occupancies[typeof(SensorGateObject)].Count);
        }

        [Fact]
        public void LoadingTheModAddsTheFiveRecipesAtTheirTables()
        {
            new Server();

            // Names are sorted before comparing, so the check does not depend on registration
            // order. The expected arrays are already alphabetical.
            Assert.Equal(new[] { "Sensor Chip", "Sensor Street Lamp", "Sensor Tunnel Lamp" },
                CraftingComponent.Recipes[typeof(ElectronicsAssemblyObject)].Select(f => f.DisplayName.ToString()).OrderBy(n => n));
            Assert.Equal(new[] { "Sensor Barrier", "Sensor Gate" },
                CraftingComponent.Recipes[typeof(MachinistTableObject)].Select(f => f.DisplayName.ToString()).OrderBy(n => n));

            // Single throws if the table holds no gate recipe or more than one.
            var gate = CraftingComponent.Recipes[typeof(MachinistTableObject)].Single(f => f is SensorGateRecipe);
            var skill = gate.GetType().GetCustomAttribute<RequiresSkillAttribute>();
            Assert.Equal((typeof(MechanicsSkill), 3), (skill.Skill, skill.Level));
            // Each ingredient is written as its tag when it has one and otherwise as its item
            // name, followed by its quantity.
            Assert.Equal(new[] { "SensorChipItem 5", "ServoItem 5", "MortaredStone 25", "IronBarItem 15" },
                gate.Recipes[0].Ingredients.Select(i => (i.Tag ?? i.Item.Name) + " " + i.Quantity));
            Assert.Equal(typeof(SensorGateItem), gate.Recipes[0].Products.Single().Item);
            // A single tuple comparison checks labor 500, 50 craft minutes and 10 experience.
            Assert.Equal((500f, 50f, 10f), (gate.LaborInCalories, gate.CraftMinutes, gate.ExperienceOnCraft));

            var chip = CraftingComponent.Recipes[typeof(ElectronicsAssemblyObject)].Single(f => f is SensorChipRecipe);
            Assert.Equal(4, chip.GetType().GetCustomAttribute<RequiresSkillAttribute>().Level);
            Assert.Equal(new[] { "GoldFlakesItem 50", "BasicCircuitItem 5", "EpoxyItem 5", "PlasticItem 5" },
                chip.Recipes[0].Ingredients.Select(i => i.Item.Name + " " + i.Quantity));
        }
    }
}
