/*
 * A powered lamp that switches itself by proximity, the same way the street lamp does. It uses
 * Sensor.AutoModeSwitch on left-click and sets OnOffComponent.On from Sensor.IsAnyone each Tick
 * outside MANUAL. On creation it checks the blocks beside it and may shift its own position
 * slightly toward a free space beyond a wall.
 */
using System;
using System.Linq;
using Eco.Shared;
using Eco.Core.Controller;
using Eco.Core.IoC;
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.GameActions;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Minimap;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Pipes;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.World;
using Eco.Gameplay.Systems.Unlocks;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using SyriTix;
using Eco.World.Blocks;

namespace Eco.Mods.TechTree
{
    [Serialized]
    [RequireComponent(typeof(OnOffComponent))]
    [RequireComponent(typeof(PropertyAuthComponent))]
    [RequireComponent(typeof(MinimapComponent))]
    [RequireComponent(typeof(PowerGridComponent))]
    [RequireComponent(typeof(PowerConsumptionComponent))]
    [RequireComponent(typeof(HousingComponent))]
    public partial class SensorTunnelLampObject : WorldObject
    {
        public override LocString DisplayName { get { return Localizer.DoStr("Sensor Tunnel Lamp"); } }

        protected override void Initialize()
        {
            this.GetComponent<MinimapComponent>().Initialize("Lights");
            this.GetComponent<PowerConsumptionComponent>().Initialize(100);
            this.GetComponent<PowerGridComponent>().Initialize(10, new ElectricPower());
            this.GetComponent<HousingComponent>().Set(SensorTunnelLampItem.HousingVal);

            // Reads the same StreetLampSensorDistance key as the street lamp, so one config entry
            // sets the radius of both lamps.
            sensorDistance = Config.getIntParam("StreetLampSensorDistance", sensorDistance);
        }

        /// <summary>
        /// Steps one block along the horizontal direction (round(Right.Z), -round(Right.X)). For
        /// example, Right = (1,0,0) gives the block at Z-1. If that block's name contains "Wall",
        /// it steps one more block the same way. When that second block is not a wall, the lamp
        /// moves 0.3 along the same direction.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Vector3i pos = this.Position3i;

            // Rounding snaps the rotation's right vector to a whole-block offset of -1, 0 or 1 on
            // each axis.
            float rightZ = (float)Math.Round(this.Rotation.Right.Z);
            float rightX = (float)Math.Round(this.Rotation.Right.X);

            pos.Z -= (int)rightX;
            pos.X += (int)rightZ;
        // A block counts as a wall whenever its ToString text contains "Wall", so every block type
        // with that in its name qualifies.
        if (World.World.GetBlock(pos).ToString().Contains("Wall"))
            {
                pos.Z -= (int)rightX;
                pos.X += (int)rightZ;
                if (!World.World.GetBlock(pos).ToString().Contains("Wall"))
                {
                    Vector3 position = this.Position;
                    // Only the fractional world Position moves; the 0.3 offset uses the unrounded
                    // float form of the same rounded direction.
                    position.z -= rightX * 0.3f;
                    position.x += rightZ * 0.3f;
                    this.Position = position;
                }
            }
        }

        /// <summary>
        /// Defaults to 10 before Initialize applies the config value.
        /// </summary>
        protected int sensorDistance = 10;

        /// <summary>
        /// Serialized, so the chosen mode persists across reloads.
        /// </summary>
        [Serialized]
        private Sensor.Mode sensorMode = Sensor.Mode.MANUAL;

        public override InteractResult OnActLeft(InteractionContext context)
        {
            // The default exceptPayment of true keeps this lamp out of PARKING; that step wraps to
            // MANUAL.
            sensorMode = Sensor.AutoModeSwitch(context, sensorMode);
            return InteractResult.NoOp;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Tick() {
            base.Tick();
            if (sensorMode.Equals(Sensor.Mode.MANUAL))
            {
                return;
            }

            // Reassigned every tick while an automatic mode is active, so manual switching only
            // lasts until the next tick.
            this.GetComponent<OnOffComponent>().On = Sensor.IsAnyone(this, sensorDistance, sensorMode);
        }
    }
}
