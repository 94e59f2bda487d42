/*
 * Appends each message as one line to a fixed log file; the bool overload writes "True" or
 * "False".
 */
using Eco.Gameplay.Components;
using Eco.Gameplay.Systems.Messaging;
using Eco.Gameplay.Systems.Messaging.Notifications;
using System.IO;

namespace SyriTix
{
    class Logger
    {
        private const string path = "d:\\log.log";

        public static void info(string msg)
        {
            File.AppendAllText(path, msg + "\n");
        }


        public static void info(bool msg)
        {
            File.AppendAllText(path, msg + "\n");
        }
    }
}
