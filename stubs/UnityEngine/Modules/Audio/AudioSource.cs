// Stand-in for the Unity engine (UnityEngine): AudioSource. Nothing is heard; the source keeps its
// settings and a play position. Play/Pause/UnPause/Stop drive the position along unscaled game
// time (Time.unscaledTime, times |pitch|); a clip that does not loop stops by itself once the
// position passes its length, so isPlaying turns false then as in Unity.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float volumeValue = 1f;
        private float spatialBlendValue;
        private float position;
        private float syncedAt;
        private bool playing;
        private bool paused;
        private float oneShotsEndAt = float.NegativeInfinity;

        public AudioClip clip { get; set; }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Clamp01(value);
        }

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        /// <summary>0 = 2D (not placed in the world), 1 = fully 3D.</summary>
        public float spatialBlend
        {
            get => spatialBlendValue;
            set => spatialBlendValue = Clamp01(value);
        }

        public float minDistance { get; set; } = 1f;

        public float maxDistance { get; set; } = 500f;

        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>True while the clip plays (not while paused), or while a one-shot is still sounding.</summary>
        public bool isPlaying
        {
            get
            {
                Advance();
                return playing || Now() < oneShotsEndAt;
            }
        }

        /// <summary>Play position in seconds; setting it moves the position (clamped to the clip).</summary>
        public float time
        {
            get
            {
                Advance();
                return position;
            }
            set
            {
                Advance();
                float length = clip != null ? clip.length : 0f;
                position = value < 0f ? 0f : (value > length ? length : value);
                syncedAt = Now();
            }
        }

        /// <summary>Starts the clip: from the start if it was already playing, otherwise from the kept
        /// position (0 after Stop or after it ended; where it was after Pause). No clip, no play.</summary>
        public void Play()
        {
            if (clip == null) return;
            Advance();
            if (playing) position = 0f;
            playing = true;
            paused = false;
            syncedAt = Now();
        }

        public void Pause()
        {
            Advance();
            if (!playing) return;
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
            oneShotsEndAt = float.NegativeInfinity;
        }

        /// <summary>Brings the position up to now; ends a non-looping clip that has run out.</summary>
        private void Advance()
        {
            float now = Now();
            if (!playing)
            {
                syncedAt = now;
                return;
            }
            position += (now - syncedAt) * System.Math.Abs(pitch);
            syncedAt = now;
            float length = clip != null ? clip.length : 0f;
            if (loop)
            {
                position = length > 0f ? position % length : 0f;
            }
            else if (position > length || (length > 0f && position >= length))
            {
                playing = false;
                position = 0f;
            }
        }

        private static float Now() => Time.unscaledTime;

        private static float Clamp01(float f) => f < 0f ? 0f : (f > 1f ? 1f : f);
    }
}
