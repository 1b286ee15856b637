using UnityEngine;

/// <summary>
/// A kind of explosion: its id, the prefab of the explosion effect and the sound it makes.
/// </summary>
public class EffectExplosion
{
    public int ID;
    public GameObject Prefab;
    public PSIAudioInfo PSIAudioInfo;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
