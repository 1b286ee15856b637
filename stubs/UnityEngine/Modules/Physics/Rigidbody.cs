// Stand-in for the Unity engine (UnityEngine): Rigidbody, a physics body. Keeps its settings and
// velocities; there is no simulation, so nothing moves the body by itself.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public bool isKinematic { get; set; }

        public bool detectCollisions { get; set; } = true;
    }
}
