/*
 * Keeps the player's profile as int properties in a static dictionary. It is loaded lazily from
 * profile.txt in the persistent data folder, and loaded again if that folder changes, which drops
 * any unsaved values. setProperty only changes memory; saveProfile rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The player's profile: int properties by name, kept in profile.txt as name=value lines.
    /// </summary>
    public static class CProfileManager
    {
        static Dictionary<string, int> properties;
        static string loaded_folder;

        static string profilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "profile.txt"); }
        }

        static Dictionary<string, int> profile
        {
            get
            {
                // Read on first use, and again when the data folder has changed.
                if (properties == null || loaded_folder != Application.persistentDataPath)
                {
                    loaded_folder = Application.persistentDataPath;
                    properties = new Dictionary<string, int>();
                    if (File.Exists(profilePath))
                    {
                        foreach (string line in File.ReadAllLines(profilePath))
                        {
                            // A line such as level3_medal=2 stores 2 under level3_medal. Lines
                            // without exactly one '=' or with a non-integer value are skipped, and
                            // a repeated name keeps its last value.
                            string[] parts = line.Split('=');
                            if (parts.Length == 2 && int.TryParse(parts[1], out int value))
                                properties[parts[0]] = value;
                        }
                    }
                }
                return properties;
            }
        }

        public static int getProperty(string name)
        {
            // An absent property reads as 0.
            return profile.TryGetValue(name, out int value) ? value : 0;
        }

        public static void setProperty(string name, int value)
        {
            profile[name] = value;
        }

        public static void saveProfile()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> property in profile)
                lines.Add(property.Key + "=" + property.Value);
            // WriteAllLines replaces any existing file.
            File.WriteAllLines(profilePath, lines);
        }

        /// <summary>
        /// Checks the file only, not the values held in memory.
        /// </summary>
        public static bool isExist()
        {
            return File.Exists(profilePath);
        }
    }
}
