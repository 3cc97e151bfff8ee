// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (the toolkit can't be had here): the keys are kept
// in plain JSON in ObscuredPrefs.json under Application.persistentDataPath (GAME_DATA_PATH).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Saved keys. The file is read at first use and again whenever persistentDataPath points
    /// elsewhere; every change rewrites it, so the keys outlive the program.
    /// </summary>
    public static class ObscuredPrefs
    {
        private static Dictionary<string, string> keys;
        private static string loadedPath;

        private static Dictionary<string, string> Keys
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "ObscuredPrefs.json");
                if (path != loadedPath)
                {
                    loadedPath = path;
                    keys = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return keys;
            }
        }

        private static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(keys));
        }

        private static void Set(string key, string value)
        {
            Keys[key] = value;
            Write();
        }

        public static bool HasKey(string key)
        {
            return Keys.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Keys.Remove(key))
                Write();
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Keys.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            string value;
            return Keys.TryGetValue(key, out value) ? value == "1" : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, value ? "1" : "0");
        }

        /// <summary>The saved text, or "" when the key is absent.</summary>
        public static string GetString(string key)
        {
            string value;
            return Keys.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }
}
