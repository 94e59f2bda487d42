/*
 * Recipe family that crafts one sensor street lamp at the electronics assembly station from light
 * bulbs, basic circuits, sensor chips and steel bars, and requires Electronics level 4. Each
 * ingredient amount is given together with ElectronicsSkill and its lavish-resources talent, which
 * adjust it.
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
    [RequiresSkill(typeof(ElectronicsSkill), 4)]
    public partial class SensorStreetLampRecipe : RecipeFamily
    {
        public SensorStreetLampRecipe()
        {
            this.Recipes = new List<Recipe>
            {
				new Recipe(
					"SensorStreetLamp",
					Localizer.DoStr("Sensor Street Lamp"),
					new IngredientElement[]
					{
                        new IngredientElement(typeof(LightBulbItem),5,typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)), 
                        new IngredientElement(typeof(BasicCircuitItem), 5, typeof(ElectronicsSkill),typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(SensorChipItem),5, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
						new IngredientElement(typeof(SteelBarItem),10, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
					},
					new CraftingElement[]
					{
						new CraftingElement<SensorStreetLampItem>(1)
					}
				)
            };
            // Base costs are 500 calories of labor and 10 experience per craft. Craft time is 15
            // minutes, modified by ElectronicsSkill and the parallel and focused speed talents.
            this.LaborInCalories = CreateLaborInCaloriesValue(500, typeof(ElectronicsSkill));
            this.ExperienceOnCraft = 10;
            this.CraftMinutes = CreateCraftTimeValue(typeof(SensorStreetLampRecipe), 15, typeof(ElectronicsSkill), typeof(ElectronicsParallelSpeedTalent), typeof(ElectronicsFocusedSpeedTalent));
            
            this.Initialize(Localizer.DoStr("Sensor Street Lamp"), typeof(SensorStreetLampRecipe));
            // Only ElectronicsAssemblyObject lists this recipe.
            CraftingComponent.AddRecipe(typeof(ElectronicsAssemblyObject), this);
        }

    }
}
