using UnityEngine;

/// <summary>
/// A kind of cartridge case ejected by a gun: its key and prefab.
/// </summary>
public class EffectProjectileShell
{
    public string Key;

    public GameObject Prefab;

    /// <summary>
    /// The pool of its objects, made by ProjectileManager when the first one is needed.
    /// </summary>
    public PoolObjectManager.ObjectPool ObjectPool;
}
