using UnityEngine;

/// <summary>
/// A kind of object a hit leaves in place for a while (e.g. a radiation cloud of a rocket): its key and prefab.
/// </summary>
public class EffectProjectileStay
{
    public string Key;

    public GameObject Prefab;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
