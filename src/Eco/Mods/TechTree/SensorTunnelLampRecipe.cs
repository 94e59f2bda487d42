/*
 * Recipe family that crafts one sensor tunnel lamp at the electronics assembly station from light
 * bulbs, basic circuits, sensor chips and glass, and requires Electronics level 3. Each ingredient
 * amount is given together with ElectronicsSkill and its lavish-resources talent, which adjust it.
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
    [RequiresSkill(typeof(ElectronicsSkill), 3)]
    public partial class SensorTunnelLampRecipe : RecipeFamily
    {
        public SensorTunnelLampRecipe()
        {
            this.Recipes = new List<Recipe>
            {
				new Recipe(
					"SensorTunnelLamp",
					Localizer.DoStr("Sensor Tunnel Lamp"),
					new IngredientElement[]
					{
						new IngredientElement(typeof(LightBulbItem),10, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(BasicCircuitItem), 5, typeof(ElectronicsSkill),typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(SensorChipItem), 5, typeof(ElectronicsSkill),typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(GlassItem), 10, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
					},
					new CraftingElement[]
					{
						new CraftingElement<SensorTunnelLampItem>(1)
					}
				)
            };
            // Base costs are 500 calories of labor and 10 experience per craft. Craft time is 15
            // minutes, modified by ElectronicsSkill and the parallel and focused speed talents.
            this.LaborInCalories = CreateLaborInCaloriesValue(500, typeof(ElectronicsSkill));
            this.ExperienceOnCraft = 10;
            this.CraftMinutes = CreateCraftTimeValue(typeof(SensorTunnelLampRecipe), 15, typeof(ElectronicsSkill), typeof(ElectronicsParallelSpeedTalent), typeof(ElectronicsFocusedSpeedTalent));
            
            this.Initialize(Localizer.DoStr("Sensor Tunnel Lamp"), typeof(SensorTunnelLampRecipe));
            // Only ElectronicsAssemblyObject lists this recipe.
            CraftingComponent.AddRecipe(typeof(ElectronicsAssemblyObject), this);
        }

    }
}
