// Stand-in for the Unity engine (UnityEngine): ParticleCollisionEvent, one particle hitting a
// collider. A plain record; nothing simulates particles, so only code that builds these fills them.
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public Component colliderComponent { get; internal set; }

        public Vector3 normal { get; internal set; }

        public Vector3 velocity { get; internal set; }
    }
}
