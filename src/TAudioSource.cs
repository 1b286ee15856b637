/*
 * Wraps one Unity audio source for AudioManager's pool. IsInUse marks it busy from ReInitAndPlay
 * until UpdateTAudioSource finds playback over, and IsFinished reports the opposite.
 */
using UnityEngine;

public class TAudioSource : MonoBehaviour
{
    [SerializeField]
    public AudioSource AudioSource;

    public int ID;

    public bool IsInUse;

    public bool IsReactingToSpeed;

    public TAudioClip TAudioClip;

    public PSIAudioInfo PSIAudioInfo;

    public bool IsMusic;

    public bool IsStopped;

    public void Clear()
    {
        
    }

    public void UpdateTAudioSource()
    {
        if (!IsInUse)
            return;
        bool newUses = CheckFinished();
        IsInUse = !newUses;
    }

    private bool CheckFinished()
    {
        if (IsReactingToSpeed)
        {
            // A paused speed-reacting source is not playing while the game is stopped, yet it
            // still counts as unfinished, so it is not handed out again.
            return !AudioSource.isPlaying && !(NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.STOP);
        }
        else
        {
            return !AudioSource.isPlaying;
        }
    }

    public void ReInitAndPlay()
    {
        Play();

        IsInUse = true;
        IsStopped = false;
    }

    public void Play()
    {
        AudioSource.Play();
    }

    public void Pause()
    {
        AudioSource.Pause();
    }

    public void Stop()
    {
        AudioSource.Stop();
        // IsStopped lets SetAllSpeeds leave deliberately stopped sources silent.
        IsStopped = true;
    }

    public bool IsFinished()
    {
        return !IsInUse;
    }
}
