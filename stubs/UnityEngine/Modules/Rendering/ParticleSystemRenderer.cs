// Stand-in for the Unity engine (UnityEngine): ParticleSystemRenderer, draws a particle system.
// Keeps what the Renderer base keeps (enabled, materials); nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
