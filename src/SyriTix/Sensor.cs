/*
 * Shared sensor logic for the gate and both lamps. Mode lists the sensor modes, and a static
 * linked list holds them in declaration order for cycling. IsAnyone decides whether any online
 * user in range matches a mode, and isUserInRange tests one user. AutoModeSwitch advances a mode
 * on left-click, with optional skipping of PARKING, and messages the player with the result.
 */
using Eco.Gameplay.Auth;
using Eco.Gameplay.Components;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Players.Premium;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Mods.TechTree;
using Eco.Shared;
using Eco.Shared.Graphics;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Serialization;
using Eco.Shared.Services;
using Eco.Shared.Utils;
using Eco.Gameplay.Systems.Messaging;
using Eco.Gameplay.Components.Auth;
using System;
using System.Collections.Generic;

namespace SyriTix
{
    class Sensor
    {
        [Serialized]
        public enum Mode
        {
            MANUAL,
            AUTHORIZED,
            OWNER,
            ANYONE,
            PARKING
        }

        /// <summary>
        /// Filled once from the enum, so the cycle order is MANUAL, AUTHORIZED, OWNER, ANYONE,
        /// PARKING and then back to MANUAL.
        /// </summary>
        private static LinkedList<Mode> modes;

        static Sensor()
        {
            modes = new LinkedList<Mode>();

            foreach (Mode mode in Enum.GetValues(typeof(Mode)))
            {
                modes.AddLast(mode);
            } 
        }

        /// <summary>
        /// Walks the online users and returns true at the first one inside distance who matches the
        /// mode. ANYONE matches any user, AUTHORIZED needs consumer access through the object's
        /// AuthComponent, and OWNER needs the object's creator. In MANUAL or PARKING the first
        /// in-range user makes it return false at once. No user in range also gives false.
        /// </summary>
        public static bool IsAnyone(WorldObject obj, int distance, Mode mode)
        {
            foreach (User user in UserManager.OnlineUsers)
            {
                bool isIn = Vector3.Distance(obj.Position, user.Position) <= distance;

                if (isIn)
                {
                    switch (mode)
                    {
                        case Mode.ANYONE: return true;
                        case Mode.AUTHORIZED:
                            AuthComponent auth = obj?.GetComponent<AuthComponent>();
                            if (auth.IsAuthorized(user, AccessType.ConsumerAccess)) return true;
                            break;
                        case Mode.OWNER:
                            if (obj.Creator != null && obj.Creator.Equals(user)) return true;
                            break;
                        default: return false;
                    }
                }
            }

            return false;
        }

        public static bool isUserInRange(WorldObject obj, int distance, User user)
        {
            return Vector3.Distance(obj.Position, user.Position) <= distance;
        }

        public static Mode AutoModeSwitch(InteractionContext context, Mode autoMode, bool exceptPayment = true)
        {

            // Holding an item whose type derives from HammerItem leaves the mode unchanged and
            // sends no message.
            if (context.SelectedItem != null && context.SelectedItem.Type.IsSubclassOf(typeof(HammerItem)))
            {
                return autoMode;
            }

            autoMode = getNextMode(autoMode);

            switch (autoMode)
            {
                case Mode.MANUAL:
                    context.Player.Msg(Localizer.DoStr("Manual mode activated"), MessageCategory.Warning);
                    break;
                case Mode.AUTHORIZED:
                    context.Player.Msg(Localizer.DoStr("Authorized mode activated"), MessageCategory.Warning);
                    break;
                case Mode.OWNER:
                    context.Player.Msg(Localizer.DoStr("Owner mode activated"), MessageCategory.Warning);
                    break;
                case Mode.ANYONE:
                    context.Player.Msg(Localizer.DoStr("Anyone mode activated"), MessageCategory.Warning);
                    break;
                // Reached only for PARKING. When exceptPayment is true it becomes MANUAL, so
                // callers using the default never get PARKING.
                default:
                    if (exceptPayment)
                    {
                        context.Player.Msg(Localizer.DoStr("Manual mode activated"), MessageCategory.Warning);
                        autoMode = Mode.MANUAL;
                    }
                    else
                    {
                        context.Player.Msg(Localizer.DoStr("Parking mode activated"), MessageCategory.Warning);
                    }
                    break;
            }
            return autoMode;
        }

        /// <summary>
        /// Finds the current mode's node and returns the next one. Past the last node, PARKING, it
        /// wraps to the first, MANUAL.
        /// </summary>
        private static Mode getNextMode(Mode mode)
        {
            LinkedListNode<Mode> node = modes.Find(mode).Next;

            if (node == null)
            {
                return modes.First.Value;
            }
            else
            {
                return node.Value;
            }
        }
    }
}
