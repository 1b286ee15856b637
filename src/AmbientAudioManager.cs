using UnityEngine;

/// <summary>
/// The ambient sound layer: the two looping ambient sources AudioManager keeps
/// (TAudioSourceAmbient0/1). Their volume follows the ambient volume setting; AudioManager calls
/// ResetFromAudioManager whenever a volume setting changes.
/// </summary>
public static class AmbientAudioManager
{
    /// <summary>
    /// Sets each ambient source that has a sound to its sound's volume times the ambient volume
    /// (master x ambient). Sources not made yet or never played are skipped.
    /// </summary>
    public static void ResetFromAudioManager()
    {
        ResetVolume(AudioManager.TAudioSourceAmbient0);
        ResetVolume(AudioManager.TAudioSourceAmbient1);
    }

    private static void ResetVolume(TAudioSource tAudioSource)
    {
        if (tAudioSource == null || tAudioSource.AudioSource == null || tAudioSource.PSIAudioInfo == null)
        {
            return;
        }
        tAudioSource.AudioSource.volume = tAudioSource.PSIAudioInfo.Volume * AudioManager.GetAmbientVolume();
    }
}
