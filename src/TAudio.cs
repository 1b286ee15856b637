/*
 * Plain data records: a keyed clip, a keyed effect entry with playback settings, and a music entry
 * with fades and volume.
 */
using UnityEngine;

public class TAudioClip
{
    public string Key;
    public AudioClip AudioClip;
}

public class TSfxInfo
{
    public string Key;
    public PSIAudioInfo PSIAudioInfo = new PSIAudioInfo();
}

public class TBgmInfo
{
    public string Key;
    public string SFXKey;
    public TAudioClip TAudioClip;
    public float FadeStart;
    public float FadeEnd;
    public float Volume = 1.0f;
}
