// Stand-in for the Unity engine (UnityEngine): Physics scene queries. Every collider registers
// itself here when made; ray and sphere queries test the live ones (not destroyed, enabled, on an
// active object, on a layer in the mask; triggers too, as Unity does by default) against their
// real shapes. With no colliders nothing is hit. There is no simulation: bodies do not move.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static readonly List<Collider> colliders = new List<Collider>();
        private static readonly object registryLock = new object();

        internal static void Register(Collider collider)
        {
            lock (registryLock)
            {
                colliders.Add(collider);
            }
        }

        // ---- rays ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            // (the shape is tested before the object's state, which walks up the hierarchy: of the
            // thousands of colliders in a world, a ray misses nearly all)
            foreach (Collider c in Registered())
            {
                if (c.enabled && c.RaycastShape(ray, maxDistance, out RaycastHit hit) && (!found || hit.distance < hitInfo.distance) && IsLive(c, layerMask))
                {
                    hit.collider = c;
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>All hits along the ray, nearest first, as many as fit in results; returns how many.</summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            if (results == null) return 0;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Registered())
            {
                if (c.enabled && c.RaycastShape(ray, maxDistance, out RaycastHit hit) && IsLive(c, layerMask))
                {
                    hit.collider = c;
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = System.Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = hits[i];
            return count;
        }

        // ---- overlaps ----

        /// <summary>Colliders touching the ball, as many as fit in results; returns how many.</summary>
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            if (results == null) return 0;
            int count = 0;
            foreach (Collider c in LiveColliders(layerMask))
            {
                if (count >= results.Length) break;
                if ((c.ClosestPointWorld(position) - position).magnitude <= radius)
                {
                    results[count++] = c;
                }
            }
            return count;
        }

        // ---- registry ----

        /// <summary>A snapshot of the registered colliders; destroyed ones are dropped for good.</summary>
        private static List<Collider> Registered()
        {
            lock (registryLock)
            {
                colliders.RemoveAll(c => !Object.IsAlive(c));
                return new List<Collider>(colliders);
            }
        }

        /// <summary>Whether queries test the collider: enabled, on an active object, on a layer in the mask.</summary>
        private static bool IsLive(Collider c, int layerMask)
        {
            if (!c.enabled) return false;
            GameObject go = c.gameObject;
            return go != null && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0;
        }

        /// <summary>A snapshot of the colliders queries should test.</summary>
        private static List<Collider> LiveColliders(int layerMask)
        {
            return Registered().FindAll(c => IsLive(c, layerMask));
        }
    }
}
