// Stand-in for UnityEngine's Resources, TextAsset and JsonUtility (the Unity engine can't be had here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true))
                    return reader.ReadToEnd();
            }
        }
    }

    // Assets the host registered by path, and TextAssets read from files under Engine.ResourcesFolder.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        static Object Load(string path, Type type)
        {
            foreach (KeyValuePair<string, Object> entry in Engine.resources)
                if (entry.Key == path && type.IsInstanceOfType(entry.Value) && !Object.IsNull(entry.Value)) return entry.Value;
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string dir = Path.Combine(Engine.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Path.GetFileName(path);
            // Any non-.meta file with the name becomes a new TextAsset on each call, whatever its
            // extension. Unity returns one cached asset and loads only text-type files as
            // TextAsset.
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == file && Path.GetExtension(f) != ".meta") return ReadText(f);
            return null;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] found = LoadAll(path, typeof(T));
            T[] result = new T[found.Length];
            for (int i = 0; i < found.Length; i++) result[i] = (T)found[i];
            return result;
        }

        static Object[] LoadAll(string path, Type type)
        {
            string folder = path.TrimEnd('/');
            List<Object> found = new List<Object>();
            foreach (KeyValuePair<string, Object> entry in Engine.resources)
            {
                string dir = entry.Key.Contains("/") ? entry.Key.Substring(0, entry.Key.LastIndexOf('/')) : "";
                if (dir == folder && type.IsInstanceOfType(entry.Value) && !Object.IsNull(entry.Value)) found.Add(entry.Value);
            }
            string full = Path.Combine(Engine.ResourcesFolder, folder);
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(full))
            {
                string[] files = Directory.GetFiles(full);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                    if (Path.GetExtension(f) != ".meta") found.Add(ReadText(f));
            }
            return found.ToArray();
        }

        static TextAsset ReadText(string file)
        {
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    // Public fields (and the fields of nested plain classes) through System.Text.Json.
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also fills public properties and skips private [SerializeField] fields;
        /// Unity's JsonUtility reads serialized fields only, private [SerializeField] ones
        /// included.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
