// Stand-in for the Unity engine (UnityEngine): Ray, a start point and a unit direction.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin => m_Origin;

        /// <summary>Unit length (normalized when the ray is made).</summary>
        public Vector3 direction => m_Direction;

        public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
    }
}
