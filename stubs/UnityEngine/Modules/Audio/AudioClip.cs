// Stand-in for the Unity engine (UnityEngine): AudioClip, a sound asset. There are no samples;
// a clip is a name and a length in seconds (0 unless set), which AudioSource uses to know when a
// clip has finished playing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
