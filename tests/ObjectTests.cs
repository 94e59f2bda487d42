/*
 * Drives the placed sensor objects through the test host Server. The tests cover footprint
 * placement, right-click opening, left-click mode cycling, proximity sensing on each Tick, parking
 * payments, creator-only settings, lamp switching, tunnel-lamp wall snapping and integer config
 * parsing. The constructor logs in bob with 12 credits and ann with 0, both at x=50, outside every
 * sensor range. Tests then call Login again with a known name and a new position to move that
 * player before a Tick.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Shared.Math;
using Eco.World;
using Eco.World.Blocks;
using Host;
using Xunit;

// The tests' own Mods/SyriTix/config.cfg sets BarrierSensorDistance=6,
// BarrierSensorPaymentDistance=2 and StreetLampSensorDistance=3.
namespace SyriTix.Tests
{
    public class ObjectTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh Server built
        /// before the constructor body runs.
        /// </summary>
        private readonly Server server = new Server();
        private readonly Player ann;
        private readonly Player bob;

        public ObjectTests()
        {
            this.bob = this.server.Login("bob", new Vector3(50, 0, 0), 12);
            this.ann = this.server.Login("ann", new Vector3(50, 0, 0), 0);
        }

        private static bool IsOpen(WorldObject obj)
        {
            // A missing "Open" state counts as closed.
            return (bool)obj.AnimatedStates.GetValueOrDefault("Open", false);
        }

        /// <summary>
        /// Places the item at the origin as ann and turns it on. Each left-click advances the mode:
        /// for a barrier, 0 clicks leaves Manual, and 1 to 4 clicks give Authorized, Owner, Anyone
        /// and Parking. Messages are cleared so that tests see only later ones.
        /// </summary>
        private WorldObject PlacePowered(string item, int leftClicks)
        {
            WorldObject obj = this.server.Place(item, "ann", new Vector3i(0, 0, 0));
            obj.Operating = true;
            for (int i = 0; i < leftClicks; i++)
            {
                this.server.Click("left", "ann", obj);
            }
            this.ann.Messages.Clear();
            return obj;
        }

        [Fact]
        public void PlacingAnObjectFillsItsFootprintTurnedWithIt()
        {
            // With rotation 180 the footprint covers x=10 to 14 at height 1, and the ground block
            // just west of the anchor stays empty.
            WorldObject barrier = this.server.Place("SensorBarrier", "ann", new Vector3i(10, 0, 10), 180);

            // The placing user becomes the creator and the payee, which is why parking fees later
            // land in ann's account.
            Assert.Same(this.ann.User, barrier.Creator);
            Assert.Same(this.ann.User.BankAccount, barrier.GetComponent<CreditComponent>().CreditData.BankAccount);
            foreach (int x in new[] { 10, 11, 12, 13, 14 })
            {
                Assert.IsType<BuildingWorldObjectBlock>(World.GetBlock(new Vector3i(x, 1, 10)));
            }
            Assert.IsType<EmptyBlock>(World.GetBlock(new Vector3i(9, 0, 10)));
        }

        [Fact]
        public void RightClickTogglesAManualBarrierOrGateOnlyWhileOperating()
        {
            // Place does not set Operating, so the first right-click is ignored. In the default
            // Manual mode, bob can toggle an object he does not own.
            foreach (string item in new[] { "SensorBarrier", "SensorGate" })
            {
                WorldObject obj = this.server.Place(item, "ann", new Vector3i(0, 0, 0));
                this.server.Click("right", "bob", obj);
                Assert.False(IsOpen(obj));

                obj.Operating = true;
                this.server.Click("right", "bob", obj);
                Assert.True(IsOpen(obj));
                this.server.Click("right", "bob", obj);
                Assert.False(IsOpen(obj));
            }
        }

        [Fact]
        public void LeftClicksCycleTheModesButNotWithAHammer()
        {
            WorldObject barrier = this.PlacePowered("SensorBarrier", 0);
            WorldObject lamp = this.PlacePowered("SensorStreetLamp", 0);

            // A hammer click yields no message, so the mode does not change.
            this.server.Click("left", "ann", barrier, hammer: true);
            Assert.Empty(this.ann.Messages);
            for (int i = 0; i < 5; i++)
            {
                this.server.Click("left", "ann", barrier);
            }
            for (int i = 0; i < 4; i++)
            {
                this.server.Click("left", "ann", lamp);
            }

            // The second word of each message is the new mode. Five barrier clicks cycle back to
            // Manual, and the lamp's cycle has no Parking, so four clicks return it to Manual.
            Assert.Equal(new[] { "Authorized", "Owner", "Anyone", "Parking", "Manual", "Authorized", "Owner", "Anyone", "Manual" },
                this.ann.Messages.Select(m => m.Split(' ')[1]));
        }

        [Fact]
        public void SensingAnswersForAnyQualifyingUserInRangeWhoeverLoggedInFirst()
        {
            // Two clicks give Owner mode. Bob alone at x=1 does not open the gate. Once ann stands
            // at x=2 it opens, even though bob logged in first, so sensing considers every user in
            // range.
            WorldObject gate = this.PlacePowered("SensorGate", 2);
            this.server.Login("bob", new Vector3(1, 0, 0));
            this.server.Tick();
            Assert.False(IsOpen(gate));
            this.server.Login("ann", new Vector3(2, 0, 0));
            this.server.Tick();
            Assert.True(IsOpen(gate));

            // One click gives Authorized mode. Cat opens the barrier only after being added to the
            // authorized list and moving to x=3, within the distance of 6.
            WorldObject barrier = this.PlacePowered("SensorBarrier", 1);
            Player cat = this.server.Login("cat", new Vector3(50, 0, 0));
            this.server.Login("ann", new Vector3(50, 0, 0));
            this.server.Tick();
            Assert.False(IsOpen(barrier));
            barrier.GetComponent<AuthComponent>().Authorized.Add(cat.User);
            this.server.Login("cat", new Vector3(3, 0, 0));
            this.server.Tick();
            Assert.True(IsOpen(barrier));
        }

        [Fact]
        public void AnyoneModeOpensWithinBarrierSensorDistanceWhileOperating()
        {
            WorldObject barrier = this.PlacePowered("SensorBarrier", 3);
            // In Anyone mode with a distance of 6, x=5.9 opens the barrier and x=6.1 closes it.
            // Once Operating is false, even x=1 keeps it shut.
            this.server.Login("bob", new Vector3(5.9f, 0, 0));
            this.server.Tick();
            Assert.True(IsOpen(barrier));

            this.server.Login("bob", new Vector3(6.1f, 0, 0));
            this.server.Tick();
            Assert.False(IsOpen(barrier));

            barrier.Operating = false;
            this.server.Login("bob", new Vector3(1, 0, 0));
            this.server.Tick();
            Assert.False(IsOpen(barrier));
        }

        [Fact]
        public void ParkingTakesThePriceAndLetsThePaidUserOutAndBackInOnce()
        {
            // Parking mode with a price of 5: bob's right-click pays 5, leaving him 7 and giving
            // ann 5.
            WorldObject barrier = this.PlacePowered("SensorBarrier", 4);
            this.server.SetText("ann", barrier, "5");
            this.server.Login("bob", new Vector3(1, 0, 0));

            this.server.Click("right", "bob", barrier);
            Assert.True(IsOpen(barrier));
            Assert.Equal(7, this.bob.User.BankAccount.Balances[Server.Currency]);
            Assert.Equal(5, this.ann.User.BankAccount.Balances[Server.Currency]);

            // With a payment distance of 2, the positions 1.9, 2.1, 1, 2.1 and 1 give open,
            // closed, open, closed, closed. Bob gets one return after first leaving, and not a
            // second.
            bool[] states = new[] { 1.9f, 2.1f, 1, 2.1f, 1 }.Select(x =>
            {
                this.server.Login("bob", new Vector3(x, 0, 0));
                this.server.Tick();
                return IsOpen(barrier);
            }).ToArray();
            Assert.Equal(new[] { true, false, true, false, false }, states);
        }

        [Fact]
        public void ParkingRefusesTooLittleMoneyAndChargesNothingForAPriceThatIsNotANumber()
        {
            WorldObject barrier = this.PlacePowered("SensorBarrier", 4);
            // A price of 20 exceeds bob's 12, so the barrier stays shut, bob gets an error message
            // and his balance is untouched. A non-numeric price opens the barrier without
            // charging.
            this.server.SetText("ann", barrier, "20");
            this.server.Click("right", "bob", barrier);
            Assert.False(IsOpen(barrier));
            Assert.Equal(new[] { "Error: Not enough money to pay for entrance: 20 Credits" }, this.bob.Messages);
            Assert.Equal(12, this.bob.User.BankAccount.Balances[Server.Currency]);

            this.server.SetText("ann", barrier, "free");
            this.server.Click("right", "bob", barrier);
            Assert.True(IsOpen(barrier));
            Assert.Equal(12, this.bob.User.BankAccount.Balances[Server.Currency]);
        }

        [Fact]
        public void TheGateLetsItsCreatorToggleInsteadOfPaying()
        {
            // Ann's right-clicks as creator toggle the gate open and shut while her balance stays
            // 0. Bob still pays 5.
            WorldObject gate = this.PlacePowered("SensorGate", 4);
            this.server.SetText("ann", gate, "5");

            this.server.Click("right", "ann", gate);
            Assert.True(IsOpen(gate));
            this.server.Click("right", "ann", gate);
            Assert.False(IsOpen(gate));
            Assert.Equal(0, this.ann.User.BankAccount.Balances[Server.Currency]);

            this.server.Click("right", "bob", gate);
            Assert.True(IsOpen(gate));
            Assert.Equal(7, this.bob.User.BankAccount.Balances[Server.Currency]);
        }

        [Fact]
        public void OnlyTheCreatorGetsTheSettings()
        {
            // A non-creator's SetText returns NoOp and leaves the text unchanged.
            foreach (string item in new[] { "SensorBarrier", "SensorGate" })
            {
                WorldObject obj = this.server.Place(item, "ann", new Vector3i(0, 0, 0));
                Assert.Equal(InteractResult.NoOp, this.server.SetText("bob", obj, "1"));
                Assert.Equal(InteractResult.Success, this.server.SetText("ann", obj, "2"));
                Assert.Equal("2", obj.GetComponent<CustomTextComponent>().TextData.Text);
            }
        }

        [Fact]
        public void ALampInASensorModeLightsWithinStreetLampSensorDistance()
        {
            // Three clicks give Anyone mode. With StreetLampSensorDistance 3, x=2.9 turns the lamp
            // on and x=3.1 turns it off.
            foreach (string item in new[] { "SensorStreetLamp", "SensorTunnelLamp" })
            {
                WorldObject lamp = this.PlacePowered(item, 3);
                this.server.Login("bob", new Vector3(2.9f, 0, 0));
                this.server.Tick();
                Assert.True(lamp.GetComponent<OnOffComponent>().On);

                this.server.Login("bob", new Vector3(3.1f, 0, 0));
                this.server.Tick();
                Assert.False(lamp.GetComponent<OnOffComponent>().On);
            }
        }

        [Fact]
        public void ATunnelLampMovesTowardAOneBlockWallOnly()
        {
            // A one-block wall stands behind x=0, a two-block-deep wall behind x=5, and nothing
            // behind x=10. Only the lamp at x=0 shifts, by 0.3 toward its wall, which is checked
            // to 5 decimal places.
            World.Blocks[new Vector3i(0, 0, -1)] = new WallBlock();
            World.Blocks[new Vector3i(5, 0, -1)] = new WallBlock();
            World.Blocks[new Vector3i(5, 0, -2)] = new WallBlock();

            Assert.Equal(-0.3f, this.server.Place("SensorTunnelLamp", "ann", new Vector3i(0, 0, 0)).Position.z, 5);
            Assert.Equal(0, this.server.Place("SensorTunnelLamp", "ann", new Vector3i(5, 0, 0)).Position.z);
            Assert.Equal(0, this.server.Place("SensorTunnelLamp", "ann", new Vector3i(10, 0, 0)).Position.z);
        }

        [Fact]
        public void ASettingThatIsMissingOrNotANumberKeepsTheDefault()
        {
            // The configured 6 is read back, while an unparsable or absent key returns the
            // supplied default of 10.
            Assert.Equal(6, Config.getIntParam("BarrierSensorDistance", 10));
            Assert.Equal(10, Config.getIntParam("NotANumber", 10));
            Assert.Equal(10, Config.getIntParam("Missing", 10));
        }
    }
}
