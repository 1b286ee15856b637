/*
 * A serializable audio settings base with volume and distance range, defaulting to volume 1 and
 * range 10 to 20; a subclass adds clips.
 */
using UnityEngine;
using System;

[Serializable]
public abstract partial class MAudioClip
{
    [SerializeField]
    public float Volume;
    [SerializeField]
    public Vector2 Range;

    protected MAudioClip()
    {
        Volume = 1;
        Range = new Vector2(10, 20);
    }
}

[Serializable]
public class MAudioClipMulti : MAudioClip
{
    [SerializeField]
    public AudioClip[] AudioClips;
}
