// Stand-in for the Unity engine (UnityEngine): Resources, assets loaded by path. Keeps a registry
// the start program fills (Register), asks Provider for paths it does not know, and can read text
// files from TextFolder for Resources.Load<TextAsset>. An unknown path gives null, as in Unity.
// A GameObject registered here becomes a prefab asset (out of the scene, see PlayerLoopStandIn).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> s_Assets = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".yaml", ".html", ".htm", ".fnt" };

        /// <summary>Optional: called for a path (without extension) that is not registered; may return null.</summary>
        public static Func<string, Type, Object> Provider { get; set; }

        /// <summary>Optional: a folder holding the game's Resources files; Load of "a/b" as TextAsset reads a/b.json, a/b.txt, ...</summary>
        public static string TextFolder { get; set; }

        /// <summary>Registers an asset under a path like Unity's ("Prefabs/Npc", no extension).</summary>
        public static void Register(string path, Object asset)
        {
            if (asset == null) return;
            path = Normalize(path);
            if (!s_Assets.TryGetValue(path, out List<Object> list)) s_Assets[path] = list = new List<Object>();
            if (!list.Contains(asset)) list.Add(asset);
            if (asset is GameObject go) PlayerLoopStandIn.MarkAsPrefab(go);
        }

        /// <summary>Forgets every registered asset.</summary>
        public static void Clear() => s_Assets.Clear();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = Normalize(path);
            if (s_Assets.TryGetValue(path, out List<Object> list))
            {
                foreach (Object o in list)
                {
                    if (Object.IsAlive(o) && systemTypeInstance.IsInstanceOfType(o)) return o;
                }
            }
            Object loaded = Provider?.Invoke(path, systemTypeInstance);
            if (loaded == null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) loaded = ReadText(path);
            if (loaded == null || !systemTypeInstance.IsInstanceOfType(loaded)) return null;
            Register(path, loaded);
            return loaded;
        }

        static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

        static TextAsset ReadText(string path)
        {
            if (string.IsNullOrEmpty(TextFolder)) return null;
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(TextFolder, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
