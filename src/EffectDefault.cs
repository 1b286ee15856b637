using UnityEngine;

/// <summary>
/// Any other effect, by id and key: its prefab and the sound it makes.
/// </summary>
public class EffectDefault
{
    public int ID;
    public string Key;
    public GameObject Prefab;
    public PSIAudioInfo PSIAudioInfo;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
