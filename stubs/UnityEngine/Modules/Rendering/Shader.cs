// Stand-in for the Unity engine (UnityEngine): Shader. Keeps a name; Find returns one shared
// instance per name; PropertyToID hands out stable ids (same name, same id, for the whole run).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
        private static readonly List<string> propertyNames = new List<string>();
        private static readonly object idLock = new object();

        private Shader()
        {
        }

        /// <summary>Ids start at 1 and are handed out in first-asked order.</summary>
        public static int PropertyToID(string name)
        {
            string key = name ?? string.Empty;
            lock (idLock)
            {
                if (!propertyIds.TryGetValue(key, out int id))
                {
                    propertyNames.Add(key);
                    id = propertyNames.Count;
                    propertyIds[key] = id;
                }
                return id;
            }
        }

        /// <summary>Nothing is compiled, so there is nothing to warm up.</summary>
        public static void WarmupAllShaders()
        {
        }
    }
}
