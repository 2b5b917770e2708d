// Stand-in for Unity's PlayerPrefs: typed values kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [kind ("s"), value as text]
        static Dictionary<string, string[]> prefs;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string[]> Prefs { get { if (prefs == null) Load(); return prefs; } }

        internal static void Load()
        {
            prefs = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, string[]>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
        }

        /// <summary>
        /// Each set writes the file at once. Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = new[] { "s", value ?? "" }; Save(); }
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string[] v) && v[0] == "s" ? v[1] : defaultValue;
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }
}
