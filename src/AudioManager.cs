/*
 * Plays sound effects and background music through a fixed pool of Unity audio sources, driven by
 * string-keyed clip and effect tables filled by the Load methods. Init must run first to build the
 * pool and the looping background source. A play request goes from a key to a clip (random when
 * there are several), through a short per-clip spacer that blocks repeated global plays, to the
 * first idle pool source, which is then configured from the effect settings. UpdateAudioManager,
 * called each frame, ages the spacers and returns finished sources to the pool, while volume and
 * game-speed changes are pushed out to the tracked sources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

public partial class AudioManager : MonoBehaviour
{
    /// <summary>
    /// These static tables are shared by all instances; the Load methods use Dictionary.Add, so
    /// loading a second entry with the same key throws instead of replacing the first.
    /// </summary>
    public static Dictionary<string, TAudioClip> TAudioClips = new Dictionary<string, TAudioClip>();
    public static Dictionary<string, TSfxInfo> TSfxInfos = new Dictionary<string, TSfxInfo>();
    public static Dictionary<string, TBgmInfo> TBgmInfos = new Dictionary<string, TBgmInfo>();

    [SerializeField]
    private TAudioClip TAUdioClipBackGroundMusic;

    [SerializeField]
    private GameObject mAudioSourcePrefab;
    [SerializeField]
    private AudioMixerGroup amgNull;
    [SerializeField]
    private AudioMixerGroup amgComponents;
    [SerializeField]
    private AudioMixerGroup amgSingleEffects;

    /// <summary>
    /// GetAMGTypeOfKey maps names to these values; only SINGLE_EFFECT routes to its own mixer
    /// group, and everything else goes to the null group.
    /// </summary>
    public enum AMG { NULL, SINGLE_EFFECT }

    private partial class AudioClipSpacer
    {
        public TAudioClip AudioClip;
        public float DeadTime;
        public bool IsGlobal;
        public Vector3 Position;

        /// <summary>
        /// Each spacer lives for 0.05 seconds of frame time, and while it exists another global
        /// play of the same clip is refused.
        /// </summary>
        public AudioClipSpacer(TAudioClip audioClip, bool isGlobal, Vector3 position)
        {
            DeadTime = 0.05f;
            AudioClip = audioClip;
            IsGlobal = isGlobal;
            Position = position;
        }
    }

    private static List<AudioClipSpacer> audioClipSpacers = new List<AudioClipSpacer>();

    /// <summary>
    /// These hold the pool sources handed out by PlayTAudioClip, sources registered from elsewhere,
    /// and fixed sources from CreateStaticTAudioSource. Only the pool is picked for playback and
    /// updated each frame, but ClearAll and SetAllSpeeds reach all three.
    /// </summary>
    private static List<TAudioSource> tAudioSources = new List<TAudioSource>();
    private static List<TAudioSource> tAudioSourcesR = new List<TAudioSource>();
    private static List<TAudioSource> tAudioSourcesS = new List<TAudioSource>();

    public static TAudioSource TAudioSourceBackGround;
    public static TAudioSource TAudioSourceAmbient0;
    public static TAudioSource TAudioSourceAmbient1;
    public static TAudioSource TAudioSourceIngameMusic0;
    public static TAudioSource TAudioSourceIngameMusic1;

    /// <summary>
    /// This is the pool size; when every pooled source is busy, new effect requests return null and
    /// the sound is dropped.
    /// </summary>
    [SerializeField]
    private int maxAudioSources = 55;

    public static AMG GetAMGTypeOfKey(string key)
    {
        try
        {
            // Matching is case-insensitive through upper-casing, so "single_effect" gives
            // SINGLE_EFFECT; an unknown name or a null key throws inside the try and falls back to
            // NULL.
            return (AMG)Enum.Parse(typeof(AMG), key.ToUpper());
        }
        catch(Exception)
        {
            return AMG.NULL;
        }
    }

    private static AudioMixerGroup GetAMG(AMG amg)
    {
        // The mixer groups are read from the instance held by MainManager, so that instance must
        // be set before any sound plays.
        if(amg == AMG.SINGLE_EFFECT)
        {
            return MainManager.AudioManager.amgSingleEffects;
        }
        return MainManager.AudioManager.amgNull;
    }

    public static void LoadTAudioClip(TAudioClip t)
    {
        TAudioClips.Add(t.Key, t);
    }

    public static void LoadTSfxInfo(TSfxInfo t)
    {
        TSfxInfos.Add(t.Key, t);
    }

    public static void LoadTBgmInfo(TBgmInfo t)
    {
        TBgmInfos.Add(t.Key, t);
    }

    public static TAudioClip GetTAudioClipByKey(string key)
    {
        if (TAudioClips.ContainsKey(key))
        {
            return TAudioClips[key];
        }
        return null;
    }

    public void Init()
    {
        // Pool sources get IDs 0 to maxAudioSources - 1 in creation order; because the lists are
        // static, a second Init call would add another full set.
        for (int x = 0; x < maxAudioSources; x++)
        {
            GameObject go = Instantiate(this.mAudioSourcePrefab, Vector3.zero, Quaternion.identity, this.transform);

            go.GetComponent<TAudioSource>().ID = x;

            tAudioSources.Add(go.GetComponent<TAudioSource>());
        }

        // The background source is kept outside the pool so effect playback can never take it
        // over, and it loops.
        TAudioSourceBackGround = Instantiate(this.mAudioSourcePrefab, Vector3.zero, Quaternion.identity, this.transform).GetComponent<TAudioSource>();
        TAudioSourceBackGround.AudioSource.loop = true;
    }

    public TAudioSource CreateStaticTAudioSource(string name)
    {
        GameObject go = Instantiate(this.mAudioSourcePrefab, Vector3.zero, Quaternion.identity, this.transform);
        go.gameObject.name = "TAudioSourceFix" + name;

        TAudioSource newTAudioSource = go.GetComponent<TAudioSource>();

        // The new source goes only into the fixed list, so it is paused, resumed and cleared with
        // the others but never chosen for pooled playback.
        tAudioSourcesS.Add(newTAudioSource);

        return newTAudioSource;
    }

    public static void StartBGMusicMainMenu()
    {
        SetBackGroundMusic("aui_ui_mainmenu_music00");
    }

    private static void SetBackGroundMusic(string key)
    {
        // Indexing throws KeyNotFoundException if the key was never loaded, and the entry's first
        // clip is always the one used.
        TSfxInfo t_BGInfo = TSfxInfos[key];
        PlayTAudioClipOnTAudioSource(TAudioSourceBackGround, t_BGInfo.PSIAudioInfo.TAudioClips[0], t_BGInfo.PSIAudioInfo, Vector3.zero);
        TAudioSourceBackGround.Play();
        // Volume is set after the shared setup call because that call applied the effect volume,
        // and the music category must replace it.
        TAudioSourceBackGround.AudioSource.volume = TAudioSourceBackGround.PSIAudioInfo.Volume * GetMusicVolume();
    }

    public static void RegisterTAudioSource(TAudioSource t)
    {
        Log.Writeln(Log.INFO, "REGISTER R AUDIO SOURCE");
        tAudioSourcesR.Add(t);
    }

    public static void UnRegisterTAudioSource(TAudioSource t)
    {
        tAudioSourcesR.Remove(t);
    }

    public static void ClearAll()
    {
        foreach (TAudioSource tAudioSource in tAudioSources)
        {
            tAudioSource.Clear();
        }

        foreach (TAudioSource tAudioSourceRemote in tAudioSourcesR)
        {
            tAudioSourceRemote.Clear();
        }

        foreach (TAudioSource tAudioSourceFix in tAudioSourcesS)
        {
            tAudioSourceFix.Clear();
        }

        // Only the registered list is emptied; pool and fixed sources stay tracked for reuse.
        tAudioSourcesR.Clear();
    }

    public static void DestroyConstantMAudioSource(TAudioSource tAudioSource)
    {
        Destroy(tAudioSource.gameObject);
    }

    public static void SetAllSpeeds(float speed, bool isStopPlayChange)
    {
        // When isStopPlayChange is false, no source is touched.
        if (!isStopPlayChange)
            return;

        foreach (TAudioSource tAudioSource in tAudioSources)
        {
            if (tAudioSource.IsFinished())
                continue;

            if (!tAudioSource.IsReactingToSpeed)
                continue;

            // A speed of 0 pauses and any other speed resumes; sources that are finished or don't
            // react to speed are skipped.
            if (speed == 0)
                tAudioSource.Pause();
            else
                tAudioSource.Play();
        }


        foreach (TAudioSource tAudioSourceRemote in tAudioSourcesR)
        {
            if (tAudioSourceRemote.IsFinished())
                continue;

            if (!tAudioSourceRemote.IsReactingToSpeed)
                continue;

            // Sources stopped on purpose stay silent here, whereas pool sources are not checked
            // for IsStopped.
            if (tAudioSourceRemote.IsStopped)
                continue;

            if (speed == 0)
                tAudioSourceRemote.Pause();
            else
                tAudioSourceRemote.Play();
        }

        foreach (TAudioSource tAudioSourceFix in tAudioSourcesS)
        {
            if (tAudioSourceFix.IsFinished())
                continue;

            if (!tAudioSourceFix.IsReactingToSpeed)
                continue;

            if (tAudioSourceFix.IsStopped)
                continue;

            if (speed == 0)
                tAudioSourceFix.Pause();
            else
                tAudioSourceFix.Play();
        }
    }

    public static void UpdateAudioManager()
    {
        for (int i = 0; i < audioClipSpacers.Count; i++)
        {
            AudioClipSpacer acs = audioClipSpacers[i];

            acs.DeadTime -= Time.deltaTime;

            if (acs.DeadTime < 0)
            {
                // Decrementing i after RemoveAt keeps the next spacer from being skipped. For
                // example, with a steady 0.02-second frame time, 0.05 drops to 0.03, then 0.01,
                // then -0.01, and the spacer is removed on the third update.
                audioClipSpacers.RemoveAt(i--);
            }
        }

        foreach (TAudioSource tAudioSource in tAudioSources)
        {
            tAudioSource.UpdateTAudioSource();

            // A source whose update found playback over is now idle and can be picked by
            // PlayTAudioClip.
            if (tAudioSource.IsFinished())
            {
                tAudioSource.Clear();
            }
        }
    }

    private static bool CheckIfAudioClipSpacerIsActive(TAudioClip audioClip, bool isGlobal, Vector3 position)
    {
        bool v = false;

        foreach (AudioClipSpacer acs in audioClipSpacers)
        {
            // Only global requests can be blocked, and clips are matched by reference; a
            // positional request never matches and just adds its own spacer.
            if (isGlobal)
            {
                if (acs.AudioClip == audioClip && acs.IsGlobal)
                {
                    v = true;
                    break;
                }
            }
        }

        // The check also arms the spacer, so the first call of a burst plays and later identical
        // global calls within 0.05 seconds return true.
        if (!v)
        {
            audioClipSpacers.Add(new AudioClipSpacer(audioClip, isGlobal, position));
        }

        return v;
    }

    public static void PlayTSfxInfoWithOutRandom(string key, Vector3 position)
    {
        // Unknown keys and entries without clips are ignored silently; otherwise the first clip
        // always plays.
        if (!TSfxInfos.ContainsKey(key) || TSfxInfos[key].PSIAudioInfo.TAudioClips.Count == 0)
            return;
        TSfxInfo sfxInfo = TSfxInfos[key];
        PlayTAudioClipAt(sfxInfo.PSIAudioInfo.TAudioClips[0], sfxInfo.PSIAudioInfo, position);
    }

    public static void PlayTSfxInfo(string key, Vector3 position)
    {
        if (key == null || !TSfxInfos.ContainsKey(key) || TSfxInfos[key].PSIAudioInfo.TAudioClips.Count == 0)
            return;

        TSfxInfo sfxInfo = TSfxInfos[key];

        AudioManager.PlayRandomTAudioClipAt(sfxInfo.PSIAudioInfo, position);
    }

    public static TAudioSource PlayRandomTAudioClipAt(PSIAudioInfo psi, Vector3 position)
    {
        if (psi.TAudioClips.Count == 0)
            return null;

        TAudioClip tAudioClip = null;

        if(psi.TAudioClips.Count == 1)
        {
            tAudioClip = psi.TAudioClips[0];
        }
        else if (psi.TAudioClips.Count > 1)
        {
            tAudioClip = TRandom.GetRandomValueOfList(psi.TAudioClips);
        }

        return PlayTAudioClipAt(tAudioClip, psi, position);
    }

    public static TAudioSource PlayTAudioClipAt(TAudioClip tAudioClip, PSIAudioInfo psi, Vector3 position)
    {
        // A null result means a missing clip or audio, a blocking spacer, or a pool with no idle
        // source.
        if (tAudioClip == null || tAudioClip.AudioClip == null)
            return null;

        //DO NOT REMOVE IT'S NEEDED
        if (CheckIfAudioClipSpacerIsActive(tAudioClip, psi.IsGlobal, position))
            return null;

        TAudioSource returnTAudioSource = PlayTAudioClip(tAudioClip, psi, position);

        return returnTAudioSource;
    }

    public static TAudioSource PlayRandomTAudioClipGlobal(PSIAudioInfo psi)
    {
        if (psi.TAudioClips.Count == 0)
            return null;

        TAudioClip tAudioClip = TRandom.GetRandomValueOfList(psi.TAudioClips);

        return PlayTAudioClipGlobal(tAudioClip, psi);
    }

    public static TAudioSource PlayTAudioClipGlobal(TAudioClip tAudioClip, PSIAudioInfo psi)
    {
        if (tAudioClip == null || tAudioClip.AudioClip == null)
            return null;

        //DO NOT REMOVE IT'S NEEDED
        if (CheckIfAudioClipSpacerIsActive(tAudioClip, psi.IsGlobal, Vector3.zero))
            return null;

        TAudioSource returnTAudioSource = PlayTAudioClip(tAudioClip, psi);

        return returnTAudioSource;
    }

    private static TAudioSource PlayTAudioClip(TAudioClip tAudioClip, PSIAudioInfo psi, Vector3 position = default(Vector3))
    {
        // Sources are scanned in creation order, so the idle source with the lowest ID is reused
        // first.
        foreach (TAudioSource tAudioSource in tAudioSources)
        {
            if (!tAudioSource.IsFinished())
                continue;

            PlayTAudioClipOnTAudioSource(tAudioSource, tAudioClip, psi, position);
            return tAudioSource;
        }

        return null;
    }

    public static void PlayTAudioClipOnTAudioSource(TAudioSource tAudioSource, TAudioClip tAudioClip, PSIAudioInfo psi, Vector3 position, float time = 0.0f)
    {
        if(DebugSettings.IS_DEBUG_SOUND)
        {
            Log.Writeln(Log.INFO, "AUDIO PLAYED: " + tAudioClip.Key);
        }

        // The settings below replace those left over from the source's previous clip.
        tAudioSource.IsReactingToSpeed = psi.IsReactingToSpeed;

        tAudioSource.transform.position = position;

        tAudioSource.AudioSource.volume = psi.Volume * GetEffectVolume();
        // Range.x becomes the Unity minimum distance and Range.y the maximum distance for 3D
        // attenuation.
        tAudioSource.AudioSource.minDistance = psi.Range.x;
        tAudioSource.AudioSource.maxDistance = psi.Range.y;
        tAudioSource.AudioSource.clip = tAudioClip.AudioClip;
        tAudioSource.AudioSource.time = time;
        // Global sounds are fully 2D (blend 0) and ignore position; all others are fully 3D (blend
        // 1).
        tAudioSource.AudioSource.spatialBlend = psi.IsGlobal ? 0 : 1;
        tAudioSource.AudioSource.loop = psi.IsLoop;
        tAudioSource.TAudioClip = tAudioClip;
        tAudioSource.PSIAudioInfo = psi;
        tAudioSource.AudioSource.outputAudioMixerGroup = GetAMG(psi.AMG);

        tAudioSource.ReInitAndPlay();

        // A speed-reacting sound started while the game is in STOP mode is paused at once, so it
        // waits for SetAllSpeeds to resume it.
        if (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.STOP && tAudioSource.IsReactingToSpeed)
        {
            tAudioSource.Pause();
        }
    }

    public static void StopMAudioSource(TAudioSource tAudioSource)
    {
        if (tAudioSource != null)
        {
            tAudioSource.AudioSource.Stop();
        }
    }

    public static float GetMusicVolume()
    {
        // Category volumes multiply with master volume, so master 0.5 and music 0.8 give 0.4,
        // which each clip's own Volume then scales further.
        return Settings.AUDIO_MASTER * Settings.AUDIO_MUSIC;
    }

    public static float GetEffectVolume()
    {
        return Settings.AUDIO_MASTER * Settings.AUDIO_EFFECTS;
    }

    public static float GetAmbientVolume()
    {
        return Settings.AUDIO_MASTER * Settings.AUDIO_AMBIENT;
    }

    public static float GetMusicInGameVolume()
    {
        return Settings.AUDIO_MASTER * Settings.AUDIO_MUSIC_INGAME;
    }

    /// <summary>
    /// Each setter stores the new level and immediately reapplies volumes to the tracked sources.
    /// </summary>
    public static void SetVolumeMaster(float value) { Settings.AUDIO_MASTER = value; ResetAllVolumes(); }
    public static void SetVolumeMusic(float value) { Settings.AUDIO_MUSIC = value; ResetAllVolumes(); }
    public static void SetVolumeEffects(float value) { Settings.AUDIO_EFFECTS = value; ResetAllVolumes(); }
    public static void SetVolumeAmbient(float value) { Settings.AUDIO_AMBIENT = value; ResetAllVolumes(); }
    public static void SetVolumeMusicInGame(float value) { Settings.AUDIO_MUSIC_INGAME = value; ResetAllVolumes(); }

    public static void SetBackGroundMusicVolume(float volume)
    {
        // The argument is an extra factor on top of clip and music volume; at 0 a playing track is
        // also paused, but a later nonzero value does not resume it.
        TAudioSourceBackGround.AudioSource.volume = TAudioSourceBackGround.PSIAudioInfo.Volume * GetMusicVolume() * volume;

        if (volume == 0)
        {
            if (TAudioSourceBackGround.AudioSource.isPlaying)
            {

                TAudioSourceBackGround.Pause();
            }
        }
    }

    public static void ResetAllVolumes()
    {
        foreach (TAudioSource t in tAudioSources)
        {
            // Sources that were never used have no settings and are skipped; only pool sources and
            // the background source are updated here, not registered or fixed ones.
            if (t.PSIAudioInfo == null)
                continue;

            if (t.IsMusic)
                t.AudioSource.volume = t.PSIAudioInfo.Volume * GetMusicVolume();
            else
                t.AudioSource.volume = t.PSIAudioInfo.Volume * GetEffectVolume();
        }

        if (TAudioSourceBackGround != null)
        {
            TAudioSourceBackGround.AudioSource.volume = TAudioSourceBackGround.PSIAudioInfo.Volume * GetMusicVolume();
        }

        AmbientAudioManager.ResetFromAudioManager();
        BackroundMusicManager.ResetFromAudioManager();
    }
}
