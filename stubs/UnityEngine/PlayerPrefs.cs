// Stand-in for the engine's saved preferences and JSON (UnityEngine.PlayerPrefs, JsonUtility) and the
// UnityEngine.Serialization namespace. Prefs live in memory; Save() writes them as JSON to
// $PLAYERPREFS_DIR/prefs.json (default .playerprefs/), read back on first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _data;
        static PlayerPrefs() { Engine.OnReset += () => _data = null; }

        static string FilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? ".playerprefs" : dir, "prefs.json");
            }
        }
        static Dictionary<string, object> Data => _data ??= Load();
        static Dictionary<string, object> Load()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, object>();
            return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Data[key] = value ?? "";
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    /// <summary>Public fields (and settable properties) to and from JSON; read-only properties are left out.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        /// <summary>
        /// Settable public properties are written and read here too, unlike Unity's JsonUtility,
        /// which handles only serializable fields and skips properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}

namespace UnityEngine.Serialization { internal class FormerlySerializedAsAttribute { } }
