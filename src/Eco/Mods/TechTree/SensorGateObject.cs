/*
 * A powered gate whose "Open" animation is driven by player proximity or by payment. Left-click
 * cycles a sensor mode, including parking. Right-click either toggles the gate or, in parking
 * mode, charges anyone but the creator through Trading.pay. Each Tick, while the gate is Operating
 * and not in MANUAL mode, it does one of two things. In most modes it mirrors Sensor.IsAnyone
 * within sensorDistance; in parking mode it moves paid users through grantedList, exitList and
 * doneList according to paymentDistance. Both distances default to 10 and 4 and may be replaced
 * from Config during Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Core.Controller;
using Eco.Core.IoC;
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.GameActions;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Minimap;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Pipes;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Systems.Unlocks;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using SyriTix;

namespace Eco.Mods.TechTree
{
    [Serialized]
    [RequireComponent(typeof(PropertyAuthComponent))]
    [RequireComponent(typeof(MinimapComponent))]
    [RequireComponent(typeof(PowerGridComponent))]
    [RequireComponent(typeof(PowerConsumptionComponent))]
    [RequireComponent(typeof(SolidGroundComponent))]
    [RequireComponent(typeof(CustomTextComponent))]
    [RequireComponent(typeof(CreditComponent))]
    public partial class SensorGateObject : WorldObject
    {

        /// <summary>
        /// Key of the animated state that means the gate is open; every open and close in this
        /// class writes this key.
        /// </summary>
        private const string STATE = "Open";

        /// <summary>
        /// Radius for the AUTHORIZED, OWNER and ANYONE modes. Initialize replaces it with
        /// BarrierSensorDistance when the config holds a valid integer.
        /// </summary>
        private int sensorDistance = 10;
        /// <summary>
        /// Radius used only by the parking-mode tracking, overridable through
        /// BarrierSensorPaymentDistance.
        /// </summary>
        private int paymentDistance = 4;

        /// <summary>
        /// Persisted with the object, so the chosen mode survives reloads. It starts in MANUAL,
        /// where Tick changes nothing.
        /// </summary>
        [Serialized]
        private Sensor.Mode sensorMode =  Sensor.Mode.MANUAL; 

        /// <summary>
        /// These parking-mode lists carry no Serialized attribute, so they start empty after a
        /// reload. A paid user waits in grantedList, moves to exitList once outside
        /// paymentDistance, to doneList when back inside it, and leaves through clearList when
        /// outside again.
        /// </summary>
        List<User> exitList = new List<User>();
        List<User> grantedList = new List<User>();
        List<User> doneList = new List<User>();
        List<User> clearList = new List<User>();

        public override LocString DisplayName { get { return Localizer.DoStr("Sensor Gate"); } }

        protected override void Initialize()
        {
            this.GetComponent<CreditComponent>().Initialize();
            this.GetComponent<CustomTextComponent>().Initialize(100);
            this.GetComponent<MinimapComponent>().Initialize("Traffic");
            this.GetComponent<PowerConsumptionComponent>().Initialize(100);
            // The power grid component takes 10 and an electric power type; the consumption
            // component above takes 100.
            this.GetComponent<PowerGridComponent>().Initialize(10, new ElectricPower()); 

            sensorDistance = Config.getIntParam("BarrierSensorDistance", sensorDistance);
            paymentDistance = Config.getIntParam("BarrierSensorPaymentDistance", paymentDistance);
        }

        /// <summary>
        /// Only the creator reaches the base interaction. Everyone else gets NoOp, and so does
        /// everyone when Creator is null.
        /// </summary>
        public override InteractResult OnActInteract(InteractionContext context)
        {
            if (this.Creator != null && Creator.Equals(context.Player.User))
            {
                return base.OnActInteract(context);
            }
            else
            {
                return InteractResult.NoOp;
            }
        }

        public override InteractResult OnActRight(InteractionContext context)
        {
            // A gate that is not Operating ignores right-clicks entirely, including payment.
            if (!this.Operating)
            {
                return InteractResult.NoOp; // nothing happens
            }

            User user = context.Player.User;

            // Payment applies only to non-creators; the creator falls through to the plain toggle
            // below. A failed payment leaves the gate and all lists unchanged.
            if (sensorMode.Equals(Sensor.Mode.PARKING) && this.Creator != null && !Creator.Equals(user))
            {
                if (Trading.pay(this, context.Player))
                {
                    grantedList.Add(user);
                    this.SetAnimatedState(STATE, true);
                }

                return InteractResult.NoOp;
            }
            else
            {
                // Flips the Open state and treats a missing state as closed, so the first
                // right-click opens the gate.
                this.SetAnimatedState(STATE, !this.AnimatedStates.GetOr(STATE, false));
                return InteractResult.NoOp;
            }
        }

        public override InteractResult OnActLeft(InteractionContext context)
        {
            // Passing false keeps PARKING in the gate's mode cycle: from ANYONE the next
            // left-click selects PARKING, and the click after that returns to MANUAL.
            sensorMode = Sensor.AutoModeSwitch(context, sensorMode, false);
            return InteractResult.NoOp;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Tick()
        {
            base.Tick();
            // In MANUAL mode, or while not Operating, the last open state is kept as it is.
            if (sensorMode.Equals(Sensor.Mode.MANUAL) || !Operating)
            {
                return;
            }

            if (sensorMode.Equals(Sensor.Mode.PARKING))
            {
                // 결제된 사람들 중 결제장소를 벗어낳다면 엑시트리스트로 넘김.
                foreach (User user in this.grantedList)
                {
                    if (!Sensor.isUserInRange(this, paymentDistance, user))
                    {
                        this.SetAnimatedState(STATE, false);
                        exitList.Add(user);
                    }
                }
                // Except also drops duplicates, so a user who paid twice remains only once. The
                // list is rebuilt here, after the loop, because a foreach cannot change the list
                // it is enumerating.
                grantedList = grantedList.Except(exitList).ToList();

                // 밖으로 나갔는사람을 다시 접근하였다면 doneList에 넣어줌
                foreach (User user in this.exitList)
                {
                    // A user moved to exitList earlier in this same tick is still out of range
                    // here, so the earliest they can reach doneList is the next tick.
                    if (Sensor.isUserInRange(this, paymentDistance, user))
                    {
                        this.SetAnimatedState(STATE, true);
                        doneList.Add(user);
                    }
                }
                exitList = exitList.Except(doneList).ToList();

                // 밖으로 나갔다가 정산이 끝낳음에 다시 왔다면 제거해줌.
                foreach (User user in this.doneList)
                {
                    if (!Sensor.isUserInRange(this, paymentDistance, user))
                    {
                        clearList.Add(user);
                        this.SetAnimatedState(STATE, false);
                    }
                }
                // clearList only gathers this tick's departures and is emptied at once. Cleared
                // users are forgotten, and they must pay again before they are granted.
                doneList = doneList.Except(clearList).ToList();
                clearList.Clear();
            }
            else
            {
                // In AUTHORIZED, OWNER or ANYONE mode the gate stays open exactly while a matching
                // online user is within sensorDistance.
                this.SetAnimatedState(STATE, Sensor.IsAnyone(this, sensorDistance, sensorMode));
            }
        }
    }
}
