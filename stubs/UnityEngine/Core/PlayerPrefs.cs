// Part of the stand-in of the Unity engine: PlayerPrefs, small settings kept in a file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, object> values;
        static string loadedFrom;

        /// <summary>The settings of the current persistentDataPath, read again when the folder changes.</summary>
        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, FileName);
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            JsonElement v = p.Value[1];
                            switch (p.Value[0].GetString())
                            {
                                case "int": values[p.Name] = v.GetInt32(); break;
                                default: values[p.Name] = v.GetString(); break;
                            }
                        }
                }
                return values;
            }
        }

        static void Write()
        {
            var doc = new Dictionary<string, object[]>();
            foreach (var kv in Values)
                doc[kv.Key] = new[] { kv.Value is int ? "int" : "string", kv.Value };
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(doc));
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        /// <summary>
        /// Each set writes the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Write(); }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        /// <summary>Drops what was read, so the file is read again.</summary>
        internal static void Forget() { values = null; loadedFrom = null; }
    }
}
