/*
 * Defines how one sensor chip is crafted from gold flakes, basic circuits, epoxy and plastic. The
 * sensor gate and both sensor lamp recipes each consume five of these chips. The constructor
 * builds the single recipe, sets its labor, experience and time, names the family and registers it
 * with the electronics assembly station.
 */
using System.Collections.Generic;
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Systems.Tooltip;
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
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Core.Controller;
using Eco.Gameplay.Aliases;
using Eco.World.Blocks;

namespace Eco.Mods.TechTree
{
    [RequiresSkill(typeof(ElectronicsSkill), 4)]
    public partial class SensorChipRecipe : RecipeFamily
    {
        /// <summary>
        /// The class attribute requires Electronics level 4. Each base ingredient amount (50 gold
        /// flakes, then 5 of each other part) is passed together with ElectronicsSkill and
        /// ElectronicsLavishResourcesTalent, which the ingredient uses to adjust the amount.
        /// </summary>
        public SensorChipRecipe()
        {
            this.Recipes = new List<Recipe>
            {
				new Recipe(
					"SensorChip",
					Localizer.DoStr("Sensor Chip"),
					new IngredientElement[]
					{
                        new IngredientElement(typeof(GoldFlakesItem), 50, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)), 
                        new IngredientElement(typeof(BasicCircuitItem), 5, typeof(ElectronicsSkill),typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(EpoxyItem), 5, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
                        new IngredientElement(typeof(PlasticItem), 5, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
					},
                    new CraftingElement[]
                    {
                        new CraftingElement<SensorChipItem>(1)
					}
				)
            };

            // Base costs are 100 calories of labor scaled by ElectronicsSkill and 5 experience per
            // craft. Craft time is 25 minutes, adjusted by the skill and the parallel and focused
            // speed talents.
            this.LaborInCalories = CreateLaborInCaloriesValue(100, typeof(ElectronicsSkill));
            this.ExperienceOnCraft = 5;
            this.CraftMinutes = CreateCraftTimeValue(typeof(SensorChipRecipe), 25, typeof(ElectronicsSkill), typeof(ElectronicsParallelSpeedTalent), typeof(ElectronicsFocusedSpeedTalent));
            
            // The display name and the family type passed here match the recipe above and this
            // class.
            this.Initialize(Localizer.DoStr("Sensor Chip"), typeof(SensorChipRecipe));
            // Only ElectronicsAssemblyObject lists this recipe; to make it craftable at another
            // station it must be registered there as well.
            CraftingComponent.AddRecipe(typeof(ElectronicsAssemblyObject), this);
        }
    }
}
