/*
 * Holds key=value settings read once, in the static constructor, from config.cfg under
 * Mods/SyriTix in the working directory. The sensor objects look up their distances here and fall
 * back to their own defaults. If the file is missing, the map stays empty and every lookup returns
 * its default.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SyriTix
{
    class Config
    {

        private static Dictionary<string, string> configMap;

        static Config()
        {
            configMap = new Dictionary<string, string>();
            var configPath = Directory.GetCurrentDirectory() + "/Mods/SyriTix/config.cfg";

            if (File.Exists(configPath))
            {
                List<string> items = new List<string>(File.ReadAllLines(configPath));

                foreach (string item in items)
                {
                    // Lines without '=' are skipped. Keys and values are not trimmed, so "Key = 5"
                    // stores the key "Key " and the value " 5".
                    if (item.IndexOf('=') < 0)
                    {
                        continue;
                    }

                    // Splits at the first '=', so "A=b=c" gives the key "A" and the value "b=c".
                    var key = item.Substring(0, item.IndexOf('='));
                    var value = item.Substring(item.IndexOf('=') + 1);

                    // A later line with the same key overwrites an earlier one.
                    configMap[key] = value;
                }
            }
        }

        public static string getParam(string name, string def)
        {
            if (configMap.ContainsKey(name))
            {
                return configMap[name];
            }
            return def;
        }

        public static int getIntParam(string name, int def)
        {
            if (configMap.ContainsKey(name))
            {
                int val;

                // A value that does not parse as an integer, such as "ten", returns the default,
                // just as a missing key does.
                if (Int32.TryParse(configMap[name], out val))
                {
                    return val;
                }
            }
            return def;
        }

    }
}
