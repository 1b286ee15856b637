using UnityEngine;

/// <summary>
/// A kind of bullet: its key (a weapon's projectile type) and the prefab of the flying bullet.
/// </summary>
public class EffectProjectileBullet
{
    public string Key;

    public GameObject Prefab;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
