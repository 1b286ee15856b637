using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game music, under the WeatherManager. When a game starts (StartOnGameStarts) the main menu
/// music is muted and the background music tracks (AudioManager.TBgmInfos) play one after the other
/// in random order, with a pause between two tracks. Each track fades in over its FadeStart seconds
/// and out over its last FadeEnd seconds. A switch (console command) fades the current track out on
/// the second music source while the next one fades in on the first. When the game's scene is left,
/// the in-game music stops and the main menu music plays again.
/// Volume: track volume x fade x in-game music volume (master x music in game); AudioManager calls
/// ResetFromAudioManager when a volume setting changes.
/// </summary>
public class BackroundMusicManager : MonoBehaviour
{
    [SerializeField]
    private float pauseBetweenTracks = 30.0f;

    /// <summary>
    /// The track on TAudioSourceIngameMusic0 (current) and on TAudioSourceIngameMusic1 (fading out
    /// after a switch), with their fade factors 0..1.
    /// </summary>
    private static TBgmInfo bgmInfoCurrent;
    private static TBgmInfo bgmInfoFadeOut;
    private static float fadeCurrent;
    private static float fadeOut;

    private bool isRunning;
    private float waitTimeNextTrack;
    private float lastTime;
    private string lastTrackKey;

    // Music order must not touch the game's (network-synchronised) random state.
    private readonly System.Random random = new System.Random();

    /// <summary>
    /// Called when the game's scene has been loaded (new or loaded world): mutes the main menu music
    /// and starts the first track.
    /// </summary>
    public void StartOnGameStarts()
    {
        if (!TryCreateSources())
        {
            return;
        }
        if (AudioManager.TAudioSourceBackGround != null && AudioManager.TAudioSourceBackGround.PSIAudioInfo != null)
        {
            AudioManager.SetBackGroundMusicVolume(0.0f);
        }
        isRunning = true;
        lastTime = Time.unscaledTime;
        PlayNextTrack();
    }

    /// <summary>
    /// Console command: goes to another track at once (the current one fades out).
    /// </summary>
    public void SwitchTrackByCommand()
    {
        if (!TryCreateSources())
        {
            return;
        }
        isRunning = true;
        lastTime = Time.unscaledTime;
        PlayNextTrack();
    }

    /// <summary>
    /// Applies the current volume settings to both in-game music sources.
    /// </summary>
    public static void ResetFromAudioManager()
    {
        SetVolume(AudioManager.TAudioSourceIngameMusic0, bgmInfoCurrent, fadeCurrent);
        SetVolume(AudioManager.TAudioSourceIngameMusic1, bgmInfoFadeOut, fadeOut);
    }

    private void Update()
    {
        if (!isRunning)
        {
            return;
        }

        float time = Time.unscaledTime;
        float deltaTime = time - lastTime;
        lastTime = time;

        if (!NTSettings.IS_SCENE_LOADED)
        {
            StopAndReturnToMainMenu();
            return;
        }

        UpdateCurrent(deltaTime);
        UpdateFadeOut(deltaTime);

        if (bgmInfoCurrent == null)
        {
            waitTimeNextTrack -= deltaTime;
            if (waitTimeNextTrack <= 0.0f)
            {
                PlayNextTrack();
            }
        }

        ResetFromAudioManager();
    }

    /// <summary>
    /// Fades the current track in from its start and out before its end; when it has ended the pause
    /// before the next track begins.
    /// </summary>
    private void UpdateCurrent(float deltaTime)
    {
        if (bgmInfoCurrent == null)
        {
            return;
        }
        AudioSource audioSource = AudioManager.TAudioSourceIngameMusic0.AudioSource;
        if (!audioSource.isPlaying)
        {
            AudioManager.TAudioSourceIngameMusic0.Stop();
            bgmInfoCurrent = null;
            fadeCurrent = 0.0f;
            waitTimeNextTrack = pauseBetweenTracks;
            return;
        }

        fadeCurrent = bgmInfoCurrent.FadeStart > 0.0f ? Mathf.Min(1.0f, fadeCurrent + deltaTime / bgmInfoCurrent.FadeStart) : 1.0f;

        if (bgmInfoCurrent.FadeEnd > 0.0f && audioSource.clip != null && audioSource.clip.length > 0.0f)
        {
            float remaining = audioSource.clip.length - audioSource.time;
            fadeCurrent = Mathf.Min(fadeCurrent, Mathf.Clamp01(remaining / bgmInfoCurrent.FadeEnd));
        }
    }

    private void UpdateFadeOut(float deltaTime)
    {
        if (bgmInfoFadeOut == null)
        {
            return;
        }
        float fadeTime = bgmInfoFadeOut.FadeEnd > 0.0f ? bgmInfoFadeOut.FadeEnd : 1.0f;
        fadeOut -= deltaTime / fadeTime;
        if (fadeOut <= 0.0f || !AudioManager.TAudioSourceIngameMusic1.AudioSource.isPlaying)
        {
            AudioManager.TAudioSourceIngameMusic1.Stop();
            bgmInfoFadeOut = null;
            fadeOut = 0.0f;
        }
    }

    /// <summary>
    /// A random track other than the last one (when there are more than one); a playing track moves
    /// to the second source and fades out from where it is.
    /// </summary>
    private void PlayNextTrack()
    {
        List<TBgmInfo> tracks = new List<TBgmInfo>();
        foreach (TBgmInfo t in AudioManager.TBgmInfos.Values)
        {
            if (t.TAudioClip != null && t.TAudioClip.AudioClip != null)
            {
                tracks.Add(t);
            }
        }
        if (tracks.Count == 0)
        {
            waitTimeNextTrack = pauseBetweenTracks;
            return;
        }
        if (tracks.Count > 1)
        {
            tracks.RemoveAll(t => t.Key == lastTrackKey);
        }
        TBgmInfo next = tracks[random.Next(tracks.Count)];

        if (bgmInfoCurrent != null)
        {
            MoveCurrentToFadeOut();
        }

        TAudioSource tAudioSource = AudioManager.TAudioSourceIngameMusic0;
        tAudioSource.AudioSource.clip = next.TAudioClip.AudioClip;
        tAudioSource.AudioSource.loop = false;
        tAudioSource.AudioSource.spatialBlend = 0.0f;
        tAudioSource.AudioSource.time = 0.0f;
        tAudioSource.TAudioClip = next.TAudioClip;
        tAudioSource.IsMusic = true;
        tAudioSource.IsReactingToSpeed = false;

        bgmInfoCurrent = next;
        lastTrackKey = next.Key;
        fadeCurrent = next.FadeStart > 0.0f ? 0.0f : 1.0f;
        SetVolume(tAudioSource, bgmInfoCurrent, fadeCurrent);
        tAudioSource.ReInitAndPlay();
    }

    /// <summary>
    /// Hands the playing track to the second source at the same position and volume; a track
    /// already fading out there is cut.
    /// </summary>
    private static void MoveCurrentToFadeOut()
    {
        TAudioSource from = AudioManager.TAudioSourceIngameMusic0;
        TAudioSource to = AudioManager.TAudioSourceIngameMusic1;
        float position = from.AudioSource.time;
        from.Stop();

        to.Stop();
        to.AudioSource.clip = from.AudioSource.clip;
        to.AudioSource.loop = false;
        to.AudioSource.spatialBlend = 0.0f;
        to.TAudioClip = from.TAudioClip;
        to.IsMusic = true;
        to.IsReactingToSpeed = false;
        to.AudioSource.time = position;

        bgmInfoFadeOut = bgmInfoCurrent;
        fadeOut = fadeCurrent;
        SetVolume(to, bgmInfoFadeOut, fadeOut);
        to.ReInitAndPlay();

        bgmInfoCurrent = null;
        fadeCurrent = 0.0f;
    }

    /// <summary>
    /// Out of the game: both in-game sources stop and the main menu music plays at full volume again.
    /// </summary>
    private void StopAndReturnToMainMenu()
    {
        isRunning = false;
        if (AudioManager.TAudioSourceIngameMusic0 != null)
        {
            AudioManager.TAudioSourceIngameMusic0.Stop();
        }
        if (AudioManager.TAudioSourceIngameMusic1 != null)
        {
            AudioManager.TAudioSourceIngameMusic1.Stop();
        }
        bgmInfoCurrent = null;
        bgmInfoFadeOut = null;
        fadeCurrent = 0.0f;
        fadeOut = 0.0f;

        TAudioSource backGround = AudioManager.TAudioSourceBackGround;
        if (backGround != null && backGround.PSIAudioInfo != null)
        {
            AudioManager.SetBackGroundMusicVolume(1.0f);
            backGround.Play();
        }
    }

    /// <summary>
    /// The two in-game music sources are made once, as static sources of the AudioManager (so they
    /// are not taken by the effect pool). False when they cannot be made.
    /// </summary>
    private static bool TryCreateSources()
    {
        if (AudioManager.TAudioSourceIngameMusic0 == null && MainManager.AudioManager != null)
        {
            AudioManager.TAudioSourceIngameMusic0 = MainManager.AudioManager.CreateStaticTAudioSource("IngameMusic0");
        }
        if (AudioManager.TAudioSourceIngameMusic1 == null && MainManager.AudioManager != null)
        {
            AudioManager.TAudioSourceIngameMusic1 = MainManager.AudioManager.CreateStaticTAudioSource("IngameMusic1");
        }
        return IsUsable(AudioManager.TAudioSourceIngameMusic0) && IsUsable(AudioManager.TAudioSourceIngameMusic1);
    }

    private static bool IsUsable(TAudioSource tAudioSource)
    {
        return tAudioSource != null && tAudioSource.AudioSource != null;
    }

    private static void SetVolume(TAudioSource tAudioSource, TBgmInfo bgmInfo, float fade)
    {
        if (!IsUsable(tAudioSource) || bgmInfo == null)
        {
            return;
        }
        tAudioSource.AudioSource.volume = bgmInfo.Volume * fade * AudioManager.GetMusicInGameVolume();
    }
}
