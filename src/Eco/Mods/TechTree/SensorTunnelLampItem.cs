/*
 * Inventory item for SensorTunnelLampObject. It supplies the description and the housing value,
 * which serves both the tooltip and the placed lamp's HousingComponent.
 */
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Items;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Economy;
using Eco.Shared.Math;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Gameplay.Players;

namespace Eco.Mods.TechTree
{
    [Serialized]
    [LocDisplayName("Sensor Tunnel Lamp")]
    public partial class SensorTunnelLampItem : WorldObjectItem<SensorTunnelLampObject>
    {
        public override LocString DisplayDescription
        {
            get { return Localizer.DoStr("An autoswitching tunnel lamp, requires electricity"); }
        }

        #region Housing properties and Item properties overrides
        /// <summary>
        /// The per-instance tooltip just exposes the static value below.
        /// </summary>
        [TooltipChildren] public HousingValue HousingTooltip { get { return HousingVal; } }
        /// <summary>
        /// Builds a new HousingValue on every read: 4 points in the General category under the
        /// "Lights" room limit, with DiminishingReturnPercent 0.5. The street lamp, by comparison,
        /// gives 5 points with 0.2.
        /// </summary>
        [TooltipChildren]
        public static HousingValue HousingVal
        {
            get
            {
                return new HousingValue()
                {
                    Category = HousingValue.RoomCategory.General,
                    Val = 4,
                    TypeForRoomLimit = "Lights",
                    DiminishingReturnPercent = 0.5f,
                };
            }
        }
        #endregion
    }
}
