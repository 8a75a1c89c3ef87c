// Part of the stand-in of the Unity engine: Resources, assets read from Resources/<path>.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>The asset at the path: a prefab's root GameObject or a ScriptableObject; null if there is none.</summary>
        public static Object Load(string path)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (cache.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(Folder, path + ".json");
            if (!File.Exists(file)) return null;
            try { return JsonAssets.Read(file, path, a => cache[path] = a); }
            catch (Exception e)
            {
                cache.Remove(path);
                Debug.LogError("Resources/" + path + ".json: " + e.Message);
                return null;
            }
        }

        /// <summary>The asset as T: the prefab root for GameObject, the prefab root's component for a component type.</summary>
        public static T Load<T>(string path) where T : Object { return As(Load(path), typeof(T)) as T; }

        /// <summary>Every asset in the folder (and below) that gives a T, in path order.</summary>
        public static T[] LoadAll<T>(string folder) where T : Object
        {
            var found = new List<T>();
            string dir = Path.Combine(Folder, folder.Replace('\\', '/').Trim('/'));
            if (!Directory.Exists(dir)) return found.ToArray();
            var files = new List<string>(Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                string path = Path.GetRelativePath(Folder, file).Replace('\\', '/');
                if (As(Load(path.Substring(0, path.Length - 5)), typeof(T)) is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public static void UnloadUnusedAssets() { }

        internal static Object As(Object asset, Type type)
        {
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
