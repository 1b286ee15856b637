// Stand-in for the Unity engine (UnityEngine): RaycastHit, what a Physics ray query found.
// Filled by the Physics stand-in: point, normal, distance and the collider hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; internal set; }

        public Transform transform => collider != null ? collider.transform : null;
    }
}
