// Stand-in for UnityEngine.Resources (Unity engine, not available here): a GameObject is read from the
// prefab Resources/<path>.json next to the program (null when there is none, as Unity's); art is a
// blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            bool prefab = systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
            string key = (prefab ? "prefab:" : systemTypeInstance.FullName + ":") + path;
            if (!s_Cache.TryGetValue(key, out var asset))
            {
                if (prefab)
                {
                    var file = Path.Combine(Root, path + ".json");
                    asset = File.Exists(file) ? PrefabLoader.Load(file) : null;
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    asset.name = Path.GetFileName(path);
                }
                s_Cache[key] = asset;
            }
            var go = asset as GameObject;
            if (go != null && systemTypeInstance != typeof(GameObject)) return go.GetComponent(systemTypeInstance);
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }

        internal static void ClearCache() { s_Cache.Clear(); }
    }
}
