// Stand-in for the Unity engine (UnityEngine.Audio): AudioMixerGroup, a mixer channel an
// AudioSource can be routed to. Only a named reference; nothing is mixed.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
