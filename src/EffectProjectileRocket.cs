using UnityEngine;

/// <summary>
/// A kind of rocket: its key (a weapon's projectile type) and the prefab of the flying rocket.
/// </summary>
public class EffectProjectileRocket
{
    public string Key;

    public GameObject Prefab;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
