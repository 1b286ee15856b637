// Stand-in for the Unity engine (UnityEngine): BoxCollider, a box collision shape given by its
// center and size in the object's own space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBox() => new Bounds(center, size);
    }
}
