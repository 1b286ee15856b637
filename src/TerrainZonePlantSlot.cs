/*
 * A single plant cell of a plant zone: it links the zone, its terrain block and the plant growing
 * there, if any, and tracks an NPC work lock and preparation progress. A slot counts as locked
 * when either its own lock or the plant's zone-slot request lock is held.
 */
using UnityEngine;

public class TerrainZonePlantSlot : TerrainZoneSlot
{
    public TerrainZonePlants TerrainZonePlants = null;
    public TerrainBlock TerrainBlock = null;
    public TerrainPlant TerrainPlant = null;
    public TProgressLock ProgressLockInNpcProgress = new TProgressLock();
    public NTProgressController NTProgressController = new NTProgressController();

    /// <summary>
    /// A slot can be prepared only while no plant stands on it.
    /// </summary>
    public bool IsPrepareValid()
    {
        if (TerrainPlant == null)
        {
            return true;
        }

        return false;
    }

    public void DestroyTerrainZonePlantSlot()
    {
        IsDestroyed = true;
    }

    public void SetLockedNT(object referencedObject, bool isLocked, int ownerID)
    {
        ProgressLockInNpcProgress.SetLockedNT(referencedObject, isLocked, ownerID);
    }

    public bool IsLockedTerrainPlantRequest()
    {
        return ProgressLockInNpcProgress.IsLocked();
    }

    public object GetLockObjectTerrainPlantRequest()
    {
        return ProgressLockInNpcProgress.GetReferencedObject();
    }

    /// <summary>
    /// Returns the plant's lock holder before the slot's own, while IsLocked checks the slot's lock
    /// first. Both methods give the same locked answer either way.
    /// </summary>
    public object GetLockedObject()
    {
        if (TerrainPlant != null && TerrainPlant.IsLockedTerrainZoneSlotRequest())
        {
            return TerrainPlant.GetLockObjectTerrainZoneSlotRequest();
        }

        if (ProgressLockInNpcProgress.IsLocked())
        {
            return ProgressLockInNpcProgress.GetReferencedObject();
        }

        return null;
    }

    public bool IsLocked()
    {
        if (ProgressLockInNpcProgress.IsLocked())
        {
            return true;
        }

        if (TerrainPlant != null && TerrainPlant.IsLockedTerrainZoneSlotRequest())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A slot with no zone accepts any owner ID, while GetTerrainZoneOwnerID returns -1 for it.
    /// </summary>
    public bool CheckOwnerIDValid(int ownerID)
    {
        if (TerrainZonePlants == null)
        {
            return true;
        }

        return TerrainZonePlants.NTIdentity.OwnerID == ownerID;
    }

    public int GetTerrainZoneOwnerID()
    {
        if (TerrainZonePlants == null)
        {
            return -1;
        }

        return TerrainZonePlants.NTIdentity.OwnerID;
    }
}
