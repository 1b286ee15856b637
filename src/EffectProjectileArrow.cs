using UnityEngine;

/// <summary>
/// A kind of arrow (or bolt): its key and three prefabs - the arrow in flight, the arrow stuck in
/// what it hit, and the arrow falling off a block - each with its own pool.
/// </summary>
public class EffectProjectileArrow
{
    public enum TYPE
    {
        PROJECTILE,
        STICK,
        BLOCKED,
    }

    public string Key;
    public GameObject PrefabProjectile;
    public GameObject PrefabStick;
    public GameObject PrefabBlocked;

    /// <summary>
    /// The pools of the three kinds, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPoolProjectile;
    public PoolObjectManager.ObjectPool ObjectPoolStick;
    public PoolObjectManager.ObjectPool ObjectPoolBlocked;
}
