/*
 * Keeps a set of object pools, each pairing a prefab and a referenced object with lists of active
 * and inactive instances, and moves instances between those lists. AddObjectPool builds a pool,
 * gives it a parent GameObject under this manager and fills it with StartObjectsCount inactive
 * instances. GetInActivePoolObjectFromObjectPool hands out the first inactive instance, growing
 * the pool or recycling the oldest active one when it must. Save walks every pool and stores each
 * active instance under the key of the pool's referenced object, choosing the list by that
 * object's runtime type. Load asks ProjectileManager for a pool object per saved key, activates it
 * and restores its state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class PoolObjectManager : MonoBehaviour
{
    /// <summary>
    /// Every pool created through AddObjectPool ends up here, and Save, ClearAll, ResetTransparency
    /// and SetAllSpeeds each loop over this list.
    /// </summary>
    public List<ObjectPool> AllObjectPools = new List<ObjectPool>();



    /// <summary>
    /// Each saved entry's Key picks the pool through ProjectileManager. ActivateObject runs before
    /// Load because activation resets state, such as the despawn timer that projectiles restart on
    /// activation. Load then overwrites it with the saved values, and reversing the two calls would
    /// lose those values.
    /// </summary>
    public void Load(SavePoolObjectManager save)
    {
        foreach (SavePOProjectile sBProjectile in save.SavePOProjectilesBullet)
        {
            PoolObjectProjectile poolObject = (PoolObjectProjectile)ProjectileManager.GetPoolObjectBullet(sBProjectile.Key);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }
        foreach (SavePOProjectile sBProjectile in save.SavePOProjectilesArrow)
        {
            PoolObjectProjectile poolObject = (PoolObjectProjectile)ProjectileManager.GetPoolObjectArrow(sBProjectile.Key, EffectProjectileArrow.TYPE.PROJECTILE);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }
        foreach (SavePOProjectileStay sBProjectile in save.SavePOProjectilesStay)
        {
            POProjectileStay poolObject = (POProjectileStay)ProjectileManager.GetPoolObjectStay(sBProjectile.Key);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }
        foreach (SavePORocket sBProjectile in save.SavePORockets)
        {
            PORocket poolObject = (PORocket)ProjectileManager.GetPoolObjectRocket(sBProjectile.Key);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }

        foreach (SavePOArtilleryProjectile sBProjectile in save.SavePOArtilleryProjectiles)
        {
            PoolObjectProjectileCurve poolObject = (PoolObjectProjectileCurve)ProjectileManager.GetPoolObjectArtilleryProjectile(sBProjectile.Key);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }

        foreach (SavePOShell sBProjectile in save.SavePOShells)
        {
            PoolObjectShell poolObject = (PoolObjectShell)ProjectileManager.GetPoolObjectShell(sBProjectile.Key);
            poolObject.ActivateObject();
            poolObject.Load(sBProjectile);
        }

        foreach (SavePOExplosion sBProjectile in save.SavePOExplosions)
        {
            POExplosion poolObject = (POExplosion)ProjectileManager.GetPoolObjectExplosionFromLoad(sBProjectile.Key);
            poolObject.ActivateObjectFromLoad();
            poolObject.Load(sBProjectile);
        }
    }


    /// <summary>
    /// Only objects in ActiveObjects are written, so inactive instances leave no trace in the save.
    /// </summary>
    public SavePoolObjectManager Save()
    {



        SavePoolObjectManager newSave = new SavePoolObjectManager();
        foreach(ObjectPool pool in AllObjectPools)
        {
            // The type checks are independent of each other, so the runtime type of
            // ReferencedObject alone decides which save list a pool feeds. The key is copied from
            // the referenced object because the pooled instance's own Save leaves Key unset.
            if (pool.ReferencedObject is EffectProjectileBullet)
            {
                // The foreach casts every active object to PoolObjectProjectile; only the arrow
                // branch below tests the type first.
                foreach (PoolObjectProjectile itemPooled in pool.ActiveObjects)
                {
                    SavePOProjectile newSaveProjectil = itemPooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileBullet)pool.ReferencedObject).Key;
                    newSave.SavePOProjectilesBullet.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectProjectileArrow)
            {
                foreach (PoolObject itemPooled in pool.ActiveObjects)
                {
                    // Active objects in an arrow pool that are not PoolObjectProjectile are
                    // skipped and are not saved.
                    PoolObjectProjectile projectilePooled = itemPooled as PoolObjectProjectile;
                    if (projectilePooled == null)
                    {
                        continue;
                    }
                    SavePOProjectile newSaveProjectil = projectilePooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileArrow)pool.ReferencedObject).Key;
                    newSave.SavePOProjectilesArrow.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectProjectileStay)
            {
                foreach (POProjectileStay itemPooled in pool.ActiveObjects)
                {
                    SavePOProjectileStay newSaveProjectil = itemPooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileStay)pool.ReferencedObject).Key;
                    newSave.SavePOProjectilesStay.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectProjectileRocket)
            {
                foreach (PORocket itemPooled in pool.ActiveObjects)
                {
                    SavePORocket newSaveProjectil = itemPooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileRocket)pool.ReferencedObject).Key;
                    newSave.SavePORockets.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectProjectileArtilleryProjectile)
            {
                foreach (PoolObjectProjectileCurve itemPooled in pool.ActiveObjects)
                {
                    SavePOArtilleryProjectile newSaveProjectil = itemPooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileArtilleryProjectile)pool.ReferencedObject).Key;
                    newSave.SavePOArtilleryProjectiles.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectProjectileShell)
            {
                foreach (PoolObjectShell itemPooled in pool.ActiveObjects)
                {
                    SavePOShell newSaveProjectil = itemPooled.Save();
                    newSaveProjectil.Key = ((EffectProjectileShell)pool.ReferencedObject).Key;
                    newSave.SavePOShells.Add(newSaveProjectil);
                }
            }

            if (pool.ReferencedObject is EffectExplosion)
            {
                foreach (POExplosion itemPooled in pool.ActiveObjects)
                {
                    SavePOExplosion newSaveProjectil = itemPooled.Save();
                    // Explosions are keyed by the effect's ID, not by a Key field like the
                    // projectile kinds.
                    newSaveProjectil.Key = ((EffectExplosion)pool.ReferencedObject).ID;
                    newSave.SavePOExplosions.Add(newSaveProjectil);
                }
            }
        }
        

        return newSave;
    }


    public PoolObjectManager()
    {

    }


    public void Init()
    {

    }


    /// <summary>
    /// With no prefab the pool is left without a Parent and without instances, but AddObjectPool
    /// still adds it to AllObjectPools.
    /// </summary>
    private void InitObjectPool(ObjectPool objectPool)
    {
        if (objectPool.Prefab == null)
        {
            return;
        }

        GameObject poolParent = new GameObject();
        objectPool.Parent = poolParent;
        objectPool.Parent.transform.SetParent(transform);
        objectPool.Parent.name = objectPool.Prefab.name + "Pool";

        // With the default StartObjectsCount of 10, ten instances are created and deactivated up
        // front.
        for (int index = 0; index < objectPool.StartObjectsCount; index++)
        {
            CreateInActivePoolObject(objectPool);
        }
    }

    /// <summary>
    /// This only moves the entry between the two lists and does not touch the GameObject.
    /// SetMaxCountOfObjectPool calls it just before DeActivateObject.
    /// </summary>
    public void SetActiveObjectFromObjectPoolInactive(PoolObject poolObject, ObjectPool objectPool)
    {
        objectPool.ActiveObjects.Remove(poolObject);
        objectPool.InActiveObjects.Add(poolObject);
    }

    /// <summary>
    /// With MaxObjectsCount 50, 50 active objects and IsDeactivateAfterMaxLimit set, the oldest
    /// active object is deactivated and then handed out again. Without the flag a new instance is
    /// created even past the limit, so ActiveObjects reaches 51. This happens even if inactive
    /// instances exist, because isLimitReached alone triggers the branch. A MaxObjectsCount of 0
    /// returns null.
    /// </summary>
    public PoolObject GetInActivePoolObjectFromObjectPool(ObjectPool objectPool)
    {
        bool isLimitReached = objectPool.ActiveObjects.Count >= objectPool.MaxObjectsCount;
        if (objectPool.InActiveObjects.Count == 0 || isLimitReached)
        {
            if (objectPool.MaxObjectsCount == 0)
            {
                return null;
            }

            if (objectPool.IsDeactivateAfterMaxLimit && isLimitReached)
            {
                // Index 0 is the oldest active object, because handed-out objects are appended at
                // the end below.
                PoolObject oldestObject = objectPool.ActiveObjects[0];
                oldestObject.DeActivateObject();
            }
            else
            {
                // The read of InActiveObjects[0] below depends on the deactivation inside
                // CreateInActivePoolObject putting the new instance into that list.
                CreateInActivePoolObject(objectPool);
            }
        }

        PoolObject poolObject = objectPool.InActiveObjects[0];
        objectPool.InActiveObjects.RemoveAt(0);
        objectPool.ActiveObjects.Add(poolObject);
        return poolObject;
    }

    /// <summary>
    /// The fresh instance goes straight into ActiveObjects without being deactivated first. One
    /// inactive instance, if any exists, is destroyed immediately, so the pool's total instance
    /// count stays the same.
    /// </summary>
    public PoolObject CreateInstantActivePoolObjectInObjectPoolFromLoad(ObjectPool objectPool)
    {
        GameObject newGameObject = Instantiate(objectPool.Prefab);
        PoolObject poolObject = newGameObject.GetComponent<PoolObject>();
        poolObject.transform.SetParent(objectPool.Parent.transform);
        poolObject.InitPoolObject(objectPool);

        if (objectPool.InActiveObjects.Count != 0)
        {
            DestroyImmediate(objectPool.InActiveObjects[0].gameObject);
            objectPool.InActiveObjects.RemoveAt(0);
        }

        objectPool.ActiveObjects.Add(poolObject);
        return poolObject;
    }

    /// <summary>
    /// This instantiates under the pool's Parent and runs InitPoolObject. It then deactivates the
    /// instance and does not add it to either list itself.
    /// </summary>
    private void CreateInActivePoolObject(ObjectPool objectPool)
    {
        GameObject newGameObject = Instantiate(objectPool.Prefab);
        PoolObject poolObject = newGameObject.GetComponent<PoolObject>();
        poolObject.transform.SetParent(objectPool.Parent.transform);
        poolObject.InitPoolObject(objectPool);
        poolObject.DeActivateObject();
    }

    public void ClearAll()
    {
        foreach (ObjectPool objectPool in AllObjectPools)
        {
            DeactivateObjectPool(objectPool);
        }
    }

    /// <summary>
    /// Each pass deactivates the first active object. The loop only ends if DeActivateObject
    /// removes that object from ActiveObjects.
    /// </summary>
    public void DeactivateObjectPool(ObjectPool objectPool)
    {
        while (objectPool.ActiveObjects.Count != 0)
        {
            objectPool.ActiveObjects[0].DeActivateObject();
        }
    }

    /// <summary>
    /// Trimming starts with the oldest objects: with 8 active and count 5, the first three are
    /// moved to InActiveObjects and deactivated. The Count check stops the loop once the list is
    /// empty when count is negative.
    /// </summary>
    public void SetMaxCountOfObjectPool(ObjectPool objectPool, int count)
    {
        objectPool.MaxObjectsCount = count;
        while (objectPool.MaxObjectsCount < objectPool.ActiveObjects.Count && objectPool.ActiveObjects.Count != 0)
        {
            PoolObject poolObject = objectPool.ActiveObjects[0];
            SetActiveObjectFromObjectPoolInactive(poolObject, objectPool);
            poolObject.DeActivateObject();
        }
    }

    /// <summary>
    /// Only Prefab and ReferencedObject are set, so StartObjectsCount and MaxObjectsCount keep
    /// their defaults of 10 and 50 when InitObjectPool runs.
    /// </summary>
    public ObjectPool AddObjectPool(GameObject prefab, object referencedObject)
    {
        ObjectPool objectPool = new ObjectPool
        {
            Prefab = prefab,
            ReferencedObject = referencedObject
        };
        InitObjectPool(objectPool);
        AllObjectPools.Add(objectPool);
        return objectPool;
    }

    /// <summary>
    /// Only active instances are refreshed; inactive ones are not touched.
    /// </summary>
    public void ResetTransparency()
    {
        foreach (ObjectPool objectPool in AllObjectPools)
        {
            foreach (PoolObject poolObject in objectPool.ActiveObjects)
            {
                poolObject.ResetTransparency();
            }
        }
    }

    public void SetAllSpeeds(float speed)
    {
        foreach (ObjectPool objectPool in AllObjectPools)
        {
            objectPool.SetAllSpeeds(speed);
        }
    }



    /// <summary>
    /// Holds one prefab's instances in two lists, where ActiveObjects is kept oldest first.
    /// </summary>
    [Serializable]
    public class ObjectPool
    {


        [SerializeField]
        public GameObject Prefab;

        [SerializeField]
        public int StartObjectsCount = 10;
        [SerializeField]
        public int MaxObjectsCount = 50;
        /// <summary>
        /// When set, reaching MaxObjectsCount recycles the oldest active object instead of creating
        /// a new instance.
        /// </summary>
        public bool IsDeactivateAfterMaxLimit = false;
        public GameObject Parent;
        /// <summary>
        /// Typed as object; the manager's Save branches on its runtime type and reads its Key or
        /// ID.
        /// </summary>
        public object ReferencedObject;
        public List<PoolObject> ActiveObjects = new List<PoolObject>();
        public List<PoolObject> InActiveObjects = new List<PoolObject>();



        /// <summary>
        /// Inactive instances are updated too, so they already run at the current speed when handed
        /// out again.
        /// </summary>
        public void SetAllSpeeds(float speed)
        {
            foreach (PoolObject activePool in ActiveObjects)
            {
                activePool.SetAllSpeeds(speed);
            }

            foreach (PoolObject activePool in InActiveObjects)
            {
                activePool.SetAllSpeeds(speed);
            }
        }

        /// <summary>
        /// This for example is used to prewarm smoke pools. To prevent performance lag in a certain cave
        /// </summary>
        public void PreWarm()
        {
            // Activates instances until the inactive list is empty, capped at 100 iterations. With
            // 150 inactive instances only 100 are activated, and the pool never grows because the
            // loop stops once nothing is inactive.
            int Failcount = 0;
            while (InActiveObjects.Count != 0 && Failcount != 100)
            {
                Failcount += 1;
                PoolObject poolObject = MainManager.PoolObjectManager.GetInActivePoolObjectFromObjectPool(this);
                poolObject.ActivateObject();

            }


        }


    }
}
