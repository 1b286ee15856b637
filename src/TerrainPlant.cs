using UnityEngine;

/// <summary>
/// A plant growing on a terrain block, wild or seeded in a plant zone. Its timer runs for the
/// plant's TimeGrow; once it has run out the plant can be harvested. A burned plant is a rotting
/// remain whose timer counts until it is gone, and is never harvested.
/// </summary>
public class TerrainPlant : MonoBehaviour, IDamagable
{
    #region UnitySetter
    [SerializeField]
    public TerrainPlantStatusController TerrainPlantStatusController = null;
    #endregion UnitySetter

    public TerrainBlock TerrainBlock;
    public ItemTerrainPlant ItemTerrainPlant;

    /// <summary>
    /// The zone slot the plant stands on; null for wild plants.
    /// </summary>
    public TerrainZonePlantSlot TerrainZonePlantSlot;

    /// <summary>
    /// Seeded by colonists; such plants are not regrown by the vegetation placer when removed.
    /// </summary>
    public bool IsSeededByPlayer;

    /// <summary>
    /// Taken by a creature that works on the plant for its zone slot.
    /// </summary>
    public TProgressLock ProgressLockTerrainZoneSlotRequest = new TProgressLock();

    #region NetworkProperties
    public NTIdentity NTIdentity = new NTIdentity();
    public NTTimerExpire NTTimerExpire = new NTTimerExpire();

    /// <summary>
    /// Runs while the plant is fertilized; finished means not fertilized.
    /// </summary>
    public NTTimerExpire NTTimerExpireFertilized = new NTTimerExpire();
    #endregion NetworkProperties

    public bool IsToHarvest
    {
        get { return !ItemTerrainPlant.PSITerrainPlant.IsBurned && NTTimerExpire.IsFinished(); }
    }

    /// <summary>
    /// Starts growing (or rotting) at timeStamp, unfertilized. TimeGrow is in seconds, the timer in
    /// milliseconds.
    /// </summary>
    public void Init(ItemTerrainPlant itemTerrainPlant, TerrainBlock terrainBlock, bool isSeededByPlayer, long timeStamp)
    {
        TerrainPlantStatusController.Init(this, timeStamp);
        ItemTerrainPlant = itemTerrainPlant;
        TerrainBlock = terrainBlock;
        IsSeededByPlayer = isSeededByPlayer;
        transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
        NTTimerExpire.ReInit(timeStamp, (long)(itemTerrainPlant.PSITerrainPlant.TimeGrow * 1000));
        NTTimerExpireFertilized.ReInit(timeStamp, 0);
    }

    public bool IsLockedTerrainZoneSlotRequest()
    {
        return ProgressLockTerrainZoneSlotRequest.IsLocked();
    }

    public object GetLockObjectTerrainZoneSlotRequest()
    {
        return ProgressLockTerrainZoneSlotRequest.GetReferencedObject();
    }
}
