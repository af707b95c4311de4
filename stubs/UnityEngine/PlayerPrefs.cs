// Stand-in for UnityEngine.PlayerPrefs: a key/value store persisted to a JSON file under
// Application.persistentDataPath, written on every change. Not Unity's code.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private static string loadedFrom;
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Unity's PlayerPrefs writes to disk only on PlayerPrefs.Save or when the application
            // quits. This stub rewrites the whole file on every SetInt or SetString.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
