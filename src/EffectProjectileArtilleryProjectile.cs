using UnityEngine;

/// <summary>
/// A kind of artillery shell flying on a curve: its key and prefab.
/// </summary>
public class EffectProjectileArtilleryProjectile
{
    public string Key;

    public GameObject Prefab;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
