// Stand-in for the Unity engine (UnityEngine): the geometry behind the Physics stand-in's queries
// (ray against box, ball, capsule and triangle; nearest point on a box or segment). Internal only.
namespace UnityEngine
{
    internal static class ShapeMath
    {
        private const float Tiny = 1e-8f;

        /// <summary>The ray in the object's own space. The direction is not renormalized, so a
        /// distance t along the world ray is the same t along the local one.</summary>
        public static void ToLocal(Ray ray, Transform t, out Vector3 origin, out Vector3 direction)
        {
            if (t == null)
            {
                origin = ray.origin;
                direction = ray.direction;
                return;
            }
            Quaternion inverse = Quaternion.Inverse(t.rotation);
            Vector3 s = SafeScale(t.lossyScale);
            origin = Divide(inverse * (ray.origin - t.position), s);
            direction = Divide(inverse * ray.direction, s);
        }

        /// <summary>A surface normal of the object's own space as a unit world-space normal.</summary>
        public static Vector3 NormalToWorld(Vector3 localNormal, Transform t)
        {
            if (t == null) return localNormal.normalized;
            return (t.rotation * Divide(localNormal, SafeScale(t.lossyScale))).normalized;
        }

        /// <summary>Where a line enters and leaves a box (slab method); axis is the entering face's axis.</summary>
        public static bool SlabRange(Vector3 o, Vector3 d, Bounds box, out float enter, out float exit, out int axis)
        {
            enter = float.NegativeInfinity;
            exit = float.PositiveInfinity;
            axis = -1;
            Vector3 min = box.min, max = box.max;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(d[i]) < Tiny)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                }
                if (t2 < exit) exit = t2;
                if (enter > exit) return false;
            }
            return true;
        }

        /// <summary>Ray against a box of the object's own space; a ray starting inside does not hit.</summary>
        public static bool RaycastLocalBox(Ray ray, float maxDistance, Bounds box, Transform t, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            ToLocal(ray, t, out Vector3 o, out Vector3 d);
            if (!SlabRange(o, d, box, out float enter, out _, out int axis) || axis < 0) return false;
            if (enter < 0f || enter > maxDistance) return false;
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = d[axis] > 0f ? -1f : 1f;
            hit = new RaycastHit
            {
                point = ray.origin + ray.direction * enter,
                normal = NormalToWorld(localNormal, t),
                distance = enter,
            };
            return true;
        }

        /// <summary>Nearest point of a box of the object's own space to a world point.</summary>
        public static Vector3 ClosestPointLocalBox(Vector3 point, Bounds box, Transform t)
        {
            if (t == null) return Clamp(point, box.min, box.max);
            Vector3 s = t.lossyScale;
            Vector3 local = Quaternion.Inverse(t.rotation) * (point - t.position);
            // Work in the scaled (rotation-free) space so the distance stays a world distance.
            Vector3 c = Vector3.Scale(box.center, s);
            Vector3 e = new Vector3(System.Math.Abs(box.extents.x * s.x), System.Math.Abs(box.extents.y * s.y), System.Math.Abs(box.extents.z * s.z));
            Vector3 nearest = Clamp(local, c - e, c + e);
            return t.position + t.rotation * nearest;
        }

        /// <summary>Ray against the front face of a triangle (front = the side Cross(b-a, c-a) points to).</summary>
        public static bool RayTriangleFront(Vector3 o, Vector3 d, Vector3 a, Vector3 b, Vector3 c, out float t, out Vector3 faceNormal)
        {
            t = 0f;
            Vector3 e1 = b - a;
            Vector3 e2 = c - a;
            faceNormal = Vector3.Cross(e1, e2);
            if (Vector3.Dot(d, faceNormal) >= 0f) return false;
            Vector3 p = Vector3.Cross(d, e2);
            float det = Vector3.Dot(e1, p);
            if (System.Math.Abs(det) < Tiny * Tiny) return false;
            float inv = 1f / det;
            Vector3 s = o - a;
            float u = Vector3.Dot(s, p) * inv;
            if (u < 0f || u > 1f) return false;
            Vector3 q = Vector3.Cross(s, e1);
            float v = Vector3.Dot(d, q) * inv;
            if (v < 0f || u + v > 1f) return false;
            t = Vector3.Dot(e2, q) * inv;
            return t >= 0f;
        }

        private static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max) =>
            new Vector3(System.Math.Clamp(p.x, min.x, max.x), System.Math.Clamp(p.y, min.y, max.y), System.Math.Clamp(p.z, min.z, max.z));

        private static Vector3 SafeScale(Vector3 s) =>
            new Vector3(NonZero(s.x), NonZero(s.y), NonZero(s.z));

        private static float NonZero(float f) => System.Math.Abs(f) < Tiny ? (f < 0f ? -Tiny : Tiny) : f;

        private static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }
}
