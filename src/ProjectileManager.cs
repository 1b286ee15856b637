/*
 * Effect definitions are registered once through the Load methods and later looked up by the
 * GetPoolObject methods. A lookup that fails logs an error and returns null, so callers must check
 * for null before setting up the object. A successful lookup goes through TakeFrom, which creates
 * the effect's pool only on first use and stores it in a field of the effect itself. Later
 * requests for the same effect then draw from that one pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows every kind of projectile, explosion and other effect loaded from the effect files, by key
/// (explosions by id), and hands out their pooled objects: each kind gets its pool in
/// PoolObjectManager the first time one of its objects is needed. A pool object handed out is
/// taken from the pool's inactive objects; the caller sets it up and activates it.
/// </summary>
public static class ProjectileManager
{
    /// <summary>
    /// The string dictionaries are keyed by each effect's Key. Explosions are keyed by their int
    /// ID, so two different kinds can share a key text without clashing.
    /// </summary>
    public static Dictionary<string, EffectProjectileArrow> EffectsProjectileArrow = new Dictionary<string, EffectProjectileArrow>();
    public static Dictionary<string, EffectProjectileBullet> EffectsProjectileBullet = new Dictionary<string, EffectProjectileBullet>();
    public static Dictionary<string, EffectProjectileShell> EffectsProjectileShell = new Dictionary<string, EffectProjectileShell>();
    public static Dictionary<string, EffectProjectileRocket> EffectsProjectileRocket = new Dictionary<string, EffectProjectileRocket>();
    public static Dictionary<string, EffectProjectileArtilleryProjectile> EffectsProjectileArtilleryProjectile = new Dictionary<string, EffectProjectileArtilleryProjectile>();
    public static Dictionary<string, EffectProjectileStay> EffectsProjectileStay = new Dictionary<string, EffectProjectileStay>();
    public static Dictionary<int, EffectExplosion> EffectsExplosion = new Dictionary<int, EffectExplosion>();
    public static Dictionary<string, EffectDefault> EffectsDefault = new Dictionary<string, EffectDefault>();

    #region Load

    public static void LoadEffectProjectileArrow(EffectProjectileArrow effect)
    {
        // The indexer overwrites, so loading a second effect with the same Key replaces the first
        // instead of throwing. A null Key still throws, because Dictionary rejects null keys.
        EffectsProjectileArrow[effect.Key] = effect;
    }

    public static void LoadEffectProjectileBullet(EffectProjectileBullet effect)
    {
        EffectsProjectileBullet[effect.Key] = effect;
    }

    public static void LoadEffectProjectileShell(EffectProjectileShell effect)
    {
        EffectsProjectileShell[effect.Key] = effect;
    }

    public static void LoadEffectProjectileRocket(EffectProjectileRocket effect)
    {
        EffectsProjectileRocket[effect.Key] = effect;
    }

    public static void LoadEffectProjectileArtilleryProjectile(EffectProjectileArtilleryProjectile effect)
    {
        EffectsProjectileArtilleryProjectile[effect.Key] = effect;
    }

    public static void LoadEffectProjectileStay(EffectProjectileStay effect)
    {
        EffectsProjectileStay[effect.Key] = effect;
    }

    public static void LoadEffectExplosion(EffectExplosion effect)
    {
        // An int key can never be null, so explosion lookups can only fail by the ID being absent.
        EffectsExplosion[effect.ID] = effect;
    }

    public static void LoadEffectDefault(EffectDefault effect)
    {
        EffectsDefault[effect.Key] = effect;
    }

    #endregion Load

    #region Pool objects

    public static PoolObject GetPoolObjectArrow(string key, EffectProjectileArrow.TYPE type)
    {
        EffectProjectileArrow effect = Get(EffectsProjectileArrow, key, "arrow");
        if (effect == null)
        {
            return null;
        }
        // One arrow effect owns three separate pools, one each for the flying, the stuck and the
        // blocked object. Any TYPE other than STICK or BLOCKED falls through to the flying
        // projectile pool.
        switch (type)
        {
            case EffectProjectileArrow.TYPE.STICK:
                // The pool field is passed by ref so that a pool created here is written back onto
                // the effect and reused on the next call.
                return TakeFrom(ref effect.ObjectPoolStick, effect.PrefabStick, effect);
            case EffectProjectileArrow.TYPE.BLOCKED:
                return TakeFrom(ref effect.ObjectPoolBlocked, effect.PrefabBlocked, effect);
            default:
                return TakeFrom(ref effect.ObjectPoolProjectile, effect.PrefabProjectile, effect);
        }
    }

    public static PoolObject GetPoolObjectBullet(string key)
    {
        EffectProjectileBullet effect = Get(EffectsProjectileBullet, key, "bullet");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    public static PoolObject GetPoolObjectShell(string key)
    {
        EffectProjectileShell effect = Get(EffectsProjectileShell, key, "shell");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    public static PoolObject GetPoolObjectRocket(string key)
    {
        EffectProjectileRocket effect = Get(EffectsProjectileRocket, key, "rocket");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    public static PoolObject GetPoolObjectArtilleryProjectile(string key)
    {
        EffectProjectileArtilleryProjectile effect = Get(EffectsProjectileArtilleryProjectile, key, "artillery projectile");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    public static PoolObject GetPoolObjectStay(string key)
    {
        EffectProjectileStay effect = Get(EffectsProjectileStay, key, "stay");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    public static PoolObject GetPoolObjectExplosion(int id)
    {
        EffectExplosion effect = Get(EffectsExplosion, id, "explosion");
        return effect == null ? null : TakeFrom(ref effect.ObjectPool, effect.Prefab, effect);
    }

    /// <summary>
    /// A new active explosion object for one restored from a save (the pool keeps its size).
    /// </summary>
    public static PoolObject GetPoolObjectExplosionFromLoad(int id)
    {
        EffectExplosion effect = Get(EffectsExplosion, id, "explosion");
        if (effect == null)
        {
            return null;
        }
        // CreatePool is called instead of TakeFrom, so no inactive object is drawn. The pool only
        // has to exist before the load-specific instance is created in it.
        CreatePool(ref effect.ObjectPool, effect.Prefab, effect);
        return MainManager.PoolObjectManager.CreateInstantActivePoolObjectInObjectPoolFromLoad(effect.ObjectPool);
    }

    private static T Get<K, T>(Dictionary<K, T> effects, K key, string kind) where T : class
    {
        T effect;
        // For string keys a null key is rejected here before TryGetValue, which would throw on it.
        // For the int explosion IDs the null test is always false. Example:
        // GetPoolObjectBullet(null) logs "ProjectileManager: no bullet effect " and returns null.
        if (key == null || !effects.TryGetValue(key, out effect))
        {
            Log.Writeln(Log.ERROR, "ProjectileManager: no " + kind + " effect " + key);
            return null;
        }
        return effect;
    }

    private static void CreatePool(ref PoolObjectManager.ObjectPool objectPool, GameObject prefab, object effect)
    {
        // The pool is added to PoolObjectManager only when the field is still null. Each effect
        // and pool slot therefore gets at most one pool, built from the prefab passed on that
        // first call.
        if (objectPool == null)
        {
            objectPool = MainManager.PoolObjectManager.AddObjectPool(prefab, effect);
        }
    }

    private static PoolObject TakeFrom(ref PoolObjectManager.ObjectPool objectPool, GameObject prefab, object effect)
    {
        // The pool must exist before an inactive object is requested, which is why CreatePool
        // always runs first.
        CreatePool(ref objectPool, prefab, effect);
        return MainManager.PoolObjectManager.GetInActivePoolObjectFromObjectPool(objectPool);
    }

    #endregion Pool objects
}
