using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How a sound is played: its clips (one is picked per play), volume, min/max hearing range,
/// whether it pauses with the game speed, plays for everyone, loops, and its mixer group.
/// (PSIAudioInfo.cs already holds MAudioClip, so this class lives in its own file.)
/// </summary>
[System.Serializable]
public class PSIAudioInfo
{
    public List<TAudioClip> TAudioClips = new List<TAudioClip>();
    public float Volume = 1f;
    public Vector2 Range = new Vector2(5f, 30f);
    public bool IsReactingToSpeed = true;
    public bool IsGlobal;
    public bool IsLoop;
    public AudioManager.AMG AMG = AudioManager.AMG.NULL;
}
