// Stand-in for the Unity engine (UnityEngine): Collider, the base of all collision shapes.
// Keeps enabled and isTrigger, and registers itself with the Physics stand-in so that ray and
// overlap queries test it. The base shape is a box in the object's own space (empty here; the
// kinds of collider give the real shapes).
namespace UnityEngine
{
    public class Collider : Component
    {
        public Collider()
        {
            Physics.Register(this);
        }

        public bool enabled { get; set; } = true;

        /// <summary>The shape as a box in the object's own space (used by the base tests).</summary>
        internal virtual Bounds LocalBox() => new Bounds(Vector3.zero, Vector3.zero);

        /// <summary>First hit of the ray on this shape, from outside, within maxDistance.</summary>
        internal virtual bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
        {
            return ShapeMath.RaycastLocalBox(ray, maxDistance, LocalBox(), transform, out hit);
        }

        /// <summary>The point of the shape nearest to a world point (the point itself when inside).</summary>
        internal virtual Vector3 ClosestPointWorld(Vector3 point)
        {
            return ShapeMath.ClosestPointLocalBox(point, LocalBox(), transform);
        }
    }
}
