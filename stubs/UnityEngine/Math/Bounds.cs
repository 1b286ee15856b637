// Stand-in for the Unity engine (UnityEngine): Bounds, an axis-aligned box given by its centre and size.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center
        {
            get => m_Center;
            set => m_Center = value;
        }

        /// <summary>Full edge lengths (twice the extents).</summary>
        public Vector3 size
        {
            get => m_Extents * 2f;
            set => m_Extents = value * 0.5f;
        }

        /// <summary>Half the size.</summary>
        public Vector3 extents
        {
            get => m_Extents;
            set => m_Extents = value;
        }

        public Vector3 min => m_Center - m_Extents;
        public Vector3 max => m_Center + m_Extents;

        /// <summary>
        /// This stub defines no == or !=, unlike Unity, whose == compares centre and extents with
        /// Vector3's approximate ==.
        /// </summary>
        public bool Equals(Bounds other) => m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);

        public override string ToString() => "Center: " + m_Center + ", Extents: " + m_Extents;
    }
}
