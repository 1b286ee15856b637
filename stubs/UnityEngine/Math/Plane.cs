// Stand-in for the Unity engine (UnityEngine): Plane, an infinite plane given by a unit normal and the
// distance from the origin.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        /// <summary>Plane with the given normal through inPoint.</summary>
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }
    }
}
