/*
 * Registers block footprints for four sensor-driven world objects, then defines the sensor
 * barrier's item, world object and recipe, plus a sensor chip item that the barrier recipe
 * consumes. The barrier reads its two distances from SyriTix.Config when initialized. Right-click
 * either toggles the shared "Open" animated state or takes payment. Left-click changes the sensor
 * mode through SyriTix.Sensor.AutoModeSwitch. On each Tick, the barrier does nothing in manual
 * mode or when not operating. In parking mode it walks paying users through granted, exit and done
 * lists as they leave and re-enter the payment range. In any other mode it mirrors
 * SyriTix.Sensor.IsAnyone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay.Blocks;
using Eco.Gameplay.Minimap;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Components;
using Eco.Gameplay.DisplayValues;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Modules;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Pipes;
using Eco.Gameplay.Pipes.Gases;
using Eco.Gameplay.Pipes.LiquidComponents;
using Eco.World;
using Eco.World.Blocks;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using Eco.Gameplay.Blocks;
using Eco.Mods.TechTree;
using System.ComponentModel;
using Eco.Controller;
using Eco.Core.Utils;
using Eco.Core.Controller;
using Eco.Core.Systems;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Math;
using Eco.Shared.Utils;

namespace Eco.Mods
{
    /// <summary>
    /// Its only member is the static constructor, so the footprints below are registered when the
    /// runtime initializes this type rather than per placed object.
    /// </summary>
    [Category("Hidden")]
    public class OccupancyInitSyriTix  : Item {
        /// <summary>
        /// Each block builds one footprint as offsets from the object's origin and passes it to
        /// WorldObject.AddOccupancy for one object type. Every cell uses BuildingWorldObjectBlock
        /// and the identity rotation (0,0,0,1), so the offsets are taken as written.
        /// </summary>
        static OccupancyInitSyriTix() {
            {
                // Barrier footprint: a 5-wide strip running from x=0 to x=-4, two cells high (y 0
                // and 1), giving 10 cells in all.
                var occupancy = new List<BlockOccupancy>();
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-1, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-2, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-3, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-4, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-1, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-2, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-3, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(-4, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                WorldObject.AddOccupancy<SensorBarrierObject>(occupancy);
            }

            {
                // Street lamp footprint: a column from y=0 to y=4, five cells.
                var occupancy = new List<BlockOccupancy>();
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 3, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 4, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));

                // One extra cell at the top of the column, offset one step in +z, giving 6 cells
                // in total.
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 4, 1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                WorldObject.AddOccupancy<SensorStreetLampObject>(occupancy);
            }

            // The tunnel lamp takes a single cell at the origin, built with the one-argument
            // BlockOccupancy constructor, so no block type or rotation is passed here.
            WorldObject.AddOccupancy<SensorTunnelLampObject>(new List<BlockOccupancy>(){
                new BlockOccupancy(new Vector3i(0, 0, 0))
            } );

            {
                // Gate footprint, 48 cells over three levels (y 0 to 2). At z=0 each level is a
                // full row from x=0 to 5, which is 18 cells. Each level also has a full row at
                // z=-1 and a z=-2 row at x 0, 1, 4 and 5 only, which is 10 cells per level,
                // leaving x 2 and 3 open at z=-2.
                var occupancy = new List<BlockOccupancy>();
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 0, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 1, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 2, 0), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 0, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 0, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 0, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 0, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 0, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 1, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 1, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 1, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 1, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 1, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(0, 2, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(1, 2, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(2, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(3, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(4, 2, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 2, -1), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                occupancy.Add(new BlockOccupancy(new Vector3i(5, 2, -2), typeof(BuildingWorldObjectBlock), new Quaternion(0.00f, 0.00f, 0.00f, 1.00f)));
                WorldObject.AddOccupancy<SensorGateObject>(occupancy);
            }

        }
    }
}
namespace Eco.Mods.TechTree
{
    using System.Collections.Generic;
    using Eco.Gameplay.Skills;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Minimap;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Components.Auth;
    using Eco.Gameplay.Systems.TextLinks;
    using Eco.Gameplay.Pipes.Gases;
    using Eco.Gameplay.Pipes.LiquidComponents;
    using Eco.Gameplay.Pipes;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Economy;
    using Eco.Gameplay.Blocks;
    using Eco.Gameplay.DisplayValues;
    using Eco.Gameplay.Systems.Tooltip;
    using Eco.Shared.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Serialization;
    using Eco.World.Blocks;

    /// <summary>
    /// Inventory item that places a SensorBarrierObject; the generic argument ties the item to that
    /// object.
    /// </summary>
    [Serialized]
    [LocDisplayName("Sensor Barrier")]
    public class SensorBarrierItem : WorldObjectItem<SensorBarrierObject>
    {
        public override LocString DisplayDescription { get { return Localizer.DoStr("An automatic barrier, requires electricity"); } }

        static SensorBarrierItem() { }
    }
    /// <summary>
    /// Each component listed here is one the object fetches with GetComponent in Initialize or
    /// relies on for Operating and payment.
    /// </summary>
    [Serialized]
    [RequireComponent(typeof(PropertyAuthComponent))]
	[RequireComponent(typeof(MinimapComponent))]
	[RequireComponent(typeof(PowerGridComponent))]
	[RequireComponent(typeof(PowerConsumptionComponent))]
	[RequireComponent(typeof(SolidGroundComponent))]
	[RequireComponent(typeof(CustomTextComponent))]
	[RequireComponent(typeof(CreditComponent))]

    public class SensorBarrierObject : WorldObject
    {
        /// <summary>
        /// Key for the single animated state that every open/close call in this class writes; GetOr
        /// treats a missing key as false.
        /// </summary>
        private const string STATE = "Open";
		/// <summary>
		/// Fallback used when the config lookup in Initialize finds nothing; it is the range passed
		/// to IsAnyone in non-parking automatic modes.
		/// </summary>
		private int sensorDistance = 10;
		/// <summary>
		/// Fallback range for the parking flow; every isUserInRange check in Tick uses it.
		/// </summary>
		private int paymentDistance = 4;
        /// <summary>
        /// Only this field is serialized, so the mode survives a reload. The user lists below start
        /// empty again, and the distances are reread in Initialize.
        /// </summary>
        [Serialized] private SyriTix.Sensor.Mode sensorMode = SyriTix.Sensor.Mode.MANUAL;

		/// <summary>
		/// Parking lists: grantedList holds users who paid, exitList holds those who then left the
		/// payment range, and doneList holds those who came back. clearList is scratch space for
		/// removing entries from doneList within one Tick.
		/// </summary>
		private List<User> exitList = new List<User>();
		private List<User> grantedList = new List<User>();
		private List<User> doneList = new List<User>();
		private List<User> clearList = new List<User>();
		


        public override LocString DisplayName { get { return Localizer.DoStr("Sensor Barrier"); } }

        /// <summary>
        /// Sets up components before reading the config, passing the current field values as
        /// fallbacks. The literals (text length 100, minimap category "Traffic", 100f consumption,
        /// grid value 10) are handed to the components as given.
        /// </summary>
        protected override void Initialize()
        {
            this.GetComponent<CreditComponent>().Initialize();
            this.GetComponent<CustomTextComponent>().Initialize(100);
            this.GetComponent<MinimapComponent>().Initialize("Traffic");
            this.GetComponent<PowerConsumptionComponent>().Initialize(100f);
            this.GetComponent<PowerGridComponent>().Initialize(10, new ElectricPower());

			this.sensorDistance = SyriTix.Config.getIntParam("BarrierSensorDistance", this.sensorDistance);
			this.paymentDistance = SyriTix.Config.getIntParam("BarrierSensorPaymentDistance", this.paymentDistance);

        }

        /// <summary>
        /// Only the creator reaches the base interaction; anyone else, or any user when Creator is
        /// null, gets NoOp.
        /// </summary>
        public override InteractResult OnActInteract(InteractionContext context)
        {
            if(this.Creator != null && this.Creator.Equals(context.Player.User))
                return base.OnActInteract(context);
            else
                return InteractResult.NoOp;
        }
        /// <summary>
        /// Right-click is ignored while not operating, for example without power.
        /// </summary>
        public override InteractResult OnActRight(InteractionContext context)
        {
            if(this.Operating == false)
                return InteractResult.NoOp;

            User user = context.Player.User;

            // Parking charging needs a creator. With no creator, even a parking-mode barrier falls
            // through to the plain toggle below.
            if(this.sensorMode.Equals(SyriTix.Sensor.Mode.PARKING) && this.Creator != null){
            // is parking
			
				if(SyriTix.Trading.pay(this, context.Player)){
					// A user who pays twice is added twice; the Except calls in Tick return
					// distinct elements, so the duplicate collapses at the first move.
					this.grantedList.Add(user);
					this.SetAnimatedState(STATE, true);
				}

				return InteractResult.NoOp;
            }
            else {
                // Flips the current state; since a missing key reads as false, the first
                // right-click on a fresh object opens it.
                this.SetAnimatedState(STATE, !this.AnimatedStates.GetOr(STATE, false));
                return InteractResult.NoOp;
            }
        }
        public override InteractResult OnActLeft(InteractionContext context)
        {
            // The returned mode replaces the stored one, so whatever AutoModeSwitch decides takes
            // effect from the next Tick.
            this.sensorMode = SyriTix.Sensor.AutoModeSwitch(context, this.sensorMode, false);
            return InteractResult.NoOp;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// Runs base.Tick first, then drives the barrier from the current mode.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            if(this.sensorMode.Equals(SyriTix.Sensor.Mode.MANUAL) || !this.Operating)
                return;
			
			// Worked trace for one user A. A pays and lands in grantedList with the barrier open.
			// A moves beyond paymentDistance, so the barrier closes and A goes to exitList. A
			// comes back within range, so the barrier opens and A goes to doneList. A leaves
			// again, so the barrier closes and A is dropped.
			if(this.sensorMode.Equals(SyriTix.Sensor.Mode.PARKING)){
			// is parking
				for(int i = 0; i < this.grantedList.Count; i++){
					User entry = this.grantedList[i];
					// Every loop writes the same shared state, so with several users in the lists
					// the last write made in this Tick decides whether the barrier ends open or
					// closed.
					if(SyriTix.Sensor.isUserInRange(this, this.paymentDistance, entry) == false){
						this.SetAnimatedState(STATE, false);
						this.exitList.Add(entry);
					}
				}
				// Removal happens after the loop rather than inside it, so the index-based
				// iteration over grantedList is not disturbed. Except also drops repeated entries.
				this.grantedList = this.grantedList.Except(this.exitList).ToList();

				for(int i = 0; i < this.exitList.Count; i++){
					User entry = this.exitList[i];
					if(SyriTix.Sensor.isUserInRange(this, this.paymentDistance, entry) == true){
						this.SetAnimatedState(STATE, true );
						this.doneList.Add(entry);
					}
				}
				// exitList is trimmed rather than cleared, because users still outside the range
				// must stay in it until they return.
				this.exitList = this.exitList.Except(this.doneList).ToList();

				
				for(int i = 0; i < this.doneList.Count; i++){
					User entry = this.doneList[i];
					if(SyriTix.Sensor.isUserInRange(this, this.paymentDistance, entry) == false){
						this.clearList.Add(entry);
						this.SetAnimatedState(STATE, false);
					}
				}

				this.doneList = this.doneList.Except(this.clearList).ToList();
				// clearList only carries removals within one Tick, so it is emptied here;
				// otherwise old entries would be subtracted again on every later Tick.
				this.clearList.Clear();

        }
        else {
            // Non-manual, non-parking modes make the state follow IsAnyone, given the sensor range
            // and the mode, on every Tick.
            this.SetAnimatedState(STATE, SyriTix.Sensor.IsAnyone(this, this.sensorDistance, this.sensorMode));
        }

        }
    }
}
namespace Eco.Mods.TechTree
{
    using System.Collections.Generic;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Skills;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Interactions;
    using Eco.Shared.Math;
    using Eco.Gameplay.Objects;
    using Eco.World.Blocks;
    using Eco.Gameplay.Blocks;
    using Eco.Shared.Localization;
    using Eco.Shared.Serialization;
    
    /// <summary>
    /// The recipe needs Mechanics at level 3.
    /// </summary>
    [RequiresSkill(typeof(MechanicsSkill), 3)]
    public class SensorBarrierRecipe : RecipeFamily
    {
        public SensorBarrierRecipe()
        {   
		    // One recipe with one output. Lumber passes a bool flag instead of a skill and talent.
		    // The other three ingredients pass a skill and a lavish-resources talent type with
		    // their base amounts of 15, 5 and 5.
		    this.Recipes = new List<Recipe>
			{
				new Recipe(
					"SensorBarrier",
					Localizer.DoStr("Sensor Barrier"),
					new IngredientElement[]
					{
                        new IngredientElement(typeof(LumberItem), 1, false),
                        new IngredientElement(typeof(HewnLogItem), 15, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
                        new IngredientElement(typeof(ServoItem), 5, typeof(MechanicsSkill), typeof(MechanicsLavishResourcesTalent)),
                        new IngredientElement(typeof(SensorChipItem), 5, typeof(ElectronicsSkill), typeof(ElectronicsLavishResourcesTalent)),
					    },
					new CraftingElement[]
					{
						new CraftingElement<SensorBarrierItem>(1)
					}
				)
			};
            // Base values of 500 calories and 50 minutes go through the Create helpers with
            // Mechanics and its two speed talents rather than being set raw.
            this.LaborInCalories = CreateLaborInCaloriesValue(500, typeof(MechanicsSkill));
            this.CraftMinutes = CreateCraftTimeValue(typeof(SensorBarrierRecipe), 50, typeof(MechanicsSkill), typeof(MechanicsParallelSpeedTalent), typeof(MechanicsFocusedSpeedTalent));
            this.ExperienceOnCraft = 10;
            // Initialize runs after Recipes, labor and time are set, and before the family is
            // added to the crafting table.
            this.Initialize(Localizer.DoStr("Sensor Barrier"), typeof(SensorBarrierRecipe));

            // Makes the recipe available at MachinistTableObject.
            CraftingComponent.AddRecipe(typeof(MachinistTableObject), this);
        }
    }

    /// <summary>
    /// Plain item with no behavior of its own; the barrier recipe above uses five of them as an
    /// ingredient.
    /// </summary>
    [Serialized]
    [LocDisplayName("Sensor Chip")]
    public class SensorChipItem : Item
    {
        public override LocString DisplayDescription { get { return Localizer.DoStr("Used to craft items with sensor"); } }

        static SensorChipItem() { }
    }
}
