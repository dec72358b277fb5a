// Stand-in for UnityEngine's PlayerPrefs: values in memory, kept in a JSON file when FilePath is set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string filePath;

        public static string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                values = filePath != null && File.Exists(filePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
                    : new Dictionary<string, string>();
            }
        }

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Each SetString writes the whole file at once, where Unity keeps changes in memory
            // until Save or application quit.
            Save();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void Save()
        {
            if (filePath != null)
            {
                File.WriteAllText(filePath, JsonSerializer.Serialize(values));
            }
        }

        internal static void ResetAll()
        {
            filePath = null;
            values = new Dictionary<string, string>();
        }
    }
}
