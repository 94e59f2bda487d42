/*
 * Inventory item that places a SensorGateObject in the world. Besides its display name, set by
 * attribute, it only supplies the tooltip description, which tells players the gate needs
 * electricity to work.
 */
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Items;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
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
    [LocDisplayName("Sensor Gate")]
    public partial class SensorGateItem : WorldObjectItem<SensorGateObject>
    {
        public override LocString DisplayDescription
        {
            get { return Localizer.DoStr("An automatic gate, requires electricity"); }
        }
    }
}
