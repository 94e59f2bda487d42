/*
 * Recipe family that crafts one sensor gate at the machinist table from sensor chips, servos,
 * mortared stone and iron bars, and requires Mechanics level 3. Ingredient amounts, the
 * 500-calorie labor cost and the 50 craft minutes are all given together with Mechanics skill and
 * talent types that adjust them.
 */
using System.Collections.Generic;
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Items;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Economy;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Shared.Items;

namespace Eco.Mods.TechTree
{
    [RequiresSkill(typeof(MechanicsSkill), 3)]
    public partial class SensorGateRecipe : RecipeFamily
    {
        public SensorGateRecipe()
        {
            // Mortared stone is named by a string instead of an item type, unlike the other three
            // ingredients.
            this.Recipes = new List<Recipe>
            {
				new Recipe(
					"SensorGate",
					Localizer.DoStr("Sensor Gate"),
					new IngredientElement[]
					{
                        new IngredientElement(typeof(SensorChipItem),5, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
                        new IngredientElement(typeof(ServoItem), 5, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
                        new IngredientElement("MortaredStone",25, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
                        new IngredientElement(typeof(IronBarItem), 15, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
					},
					new CraftingElement[]
					{
						new CraftingElement<SensorGateItem>(1)
					}
				)
            };
            // Gives 10 experience per craft; time scales with MechanicsSkill plus the parallel and
            // focused speed talents.
            this.LaborInCalories = CreateLaborInCaloriesValue(500, typeof(MechanicsSkill));
            this.ExperienceOnCraft = 10;
            this.CraftMinutes = CreateCraftTimeValue(typeof(SensorGateRecipe), 50, typeof(MechanicsSkill), typeof(MechanicsParallelSpeedTalent), typeof(MechanicsFocusedSpeedTalent));

            this.Initialize(Localizer.DoStr("Sensor Gate"), typeof(SensorGateRecipe));
            // Only MachinistTableObject lists this recipe.
            CraftingComponent.AddRecipe(typeof(MachinistTableObject), this);
        }
    }
}
