using UnityEngine;

/// <summary>
/// Plays the sounds of a weapon or tool: each Fire plays one of the sound's clips at random where
/// it happens, and the source of the last one is kept.
/// </summary>
public class TAudioController
{
    /// <summary>
    /// The source playing the last sound fired, null if it could not be played.
    /// </summary>
    public TAudioSource TAudioSourceLast;

    public void Fire(PSIAudioInfo psiAudioInfo, Vector3 position)
    {
        if (psiAudioInfo == null)
        {
            return;
        }
        TAudioSourceLast = AudioManager.PlayRandomTAudioClipAt(psiAudioInfo, position);
    }
}
