// Stand-in for the Unity engine (UnityEngine): Vector2, a 2D vector. Does the real math.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 up => new Vector2(0f, 1f);

        public float sqrMagnitude => x * x + y * y;

        public static float SqrMagnitude(Vector2 v) => v.sqrMagnitude;
        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        /// <summary>Straight blend from a to b; t is clamped to 0..1.</summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        /// <summary>Unsigned angle in degrees (0..180) between two directions.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            // Computed in double, unlike Unity's float math, so the last bits can differ from
            // Unity's result.
            double denominator = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < 1e-15)
            {
                return 0f;
            }
            double cos = Math.Clamp(Dot(from, to) / denominator, -1.0, 1.0);
            return (float)(Math.Acos(cos) * (180.0 / Math.PI));
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        /// <summary>Equal when closer than 1e-5 (the engine's tolerance), not bit for bit.</summary>
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            return dx * dx + dy * dy < 0.00001f * 0.00001f;
        }
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public bool Equals(Vector2 other) => x.Equals(other.x) && y.Equals(other.y);
        public override bool Equals(object other) => other is Vector2 v && Equals(v);
        /// <summary>
        /// HashCode.Combine is randomly seeded per process, so these hashes change between runs,
        /// unlike Unity's fixed formula over the components.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(x, y);

        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(" + x.ToString("F2", c) + ", " + y.ToString("F2", c) + ")";
        }
    }
}
