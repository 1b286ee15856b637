/*
 * Wraps the plant slot that an NPC task aims at. It converts to and from network and save forms by
 * resolving a terrain block's identity to the slot on that block through the terrain zone manager.
 * The checks report whether the slot reference is gone or destroyed, or whether its zone has no
 * allowed plant. GetPathPointsWithPreTarget gives the two path points for moving to the slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantTerrainZoneTarget
{
    public TerrainZonePlantSlot TerrainZonePlantSlot;
    /// <summary>
    /// The same list is reused by every GetPathPointsWithPreTarget call on this instance, so a
    /// returned list is overwritten by the next call.
    /// </summary>
    private List<TerrainBlock> terrainBlocksPathPoints = new(16);

    public PlantTerrainZoneTarget()
    {
    }

    public PlantTerrainZoneTarget(TerrainZonePlantSlot terrainZonePlantSlot)
    {
        TerrainZonePlantSlot = terrainZonePlantSlot;
    }

    public PlantTerrainZoneTarget(NTS_PlantTerrainZoneTarget nts)
    {
        TerrainZonePlantSlot = MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(
            NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTIdentityTerrainBlock));
    }

    public void SetLockedNT(Npc npc, bool isLocked, int ownerID)
    {
        if (TerrainZonePlantSlot != null)
        {
            TerrainZonePlantSlot.SetLockedNT(npc, isLocked, ownerID);
        }
    }

    /// <summary>
    /// Like CheckClientInvalid and CheckServerInvalid, returns true when the slot is null or
    /// destroyed.
    /// </summary>
    public bool NPC_CheckAlreadyValidServer()
    {
        if (TerrainZonePlantSlot == null || TerrainZonePlantSlot.IsDestroyed)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when the slot and its zone exist and the zone has no allowed plant, which is the
    /// state NTClearPlant produces.
    /// </summary>
    public bool NPC_CheckAlreadyValidItemNullServer()
    {
        if (TerrainZonePlantSlot != null && TerrainZonePlantSlot.TerrainZonePlants != null &&
            TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed == null)
        {
            return true;
        }

        return false;
    }

    public bool CheckClientInvalid()
    {
        if (TerrainZonePlantSlot == null || TerrainZonePlantSlot.IsDestroyed)
        {
            return true;
        }

        return false;
    }

    public bool CheckServerInvalid()
    {
        if (TerrainZonePlantSlot == null || TerrainZonePlantSlot.IsDestroyed)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The list holds the given target block first and the slot's own block second.
    /// </summary>
    public List<TerrainBlock> GetPathPointsWithPreTarget(TerrainBlock terrainBlockTarget)
    {
        terrainBlocksPathPoints.Clear();
        terrainBlocksPathPoints.Add(terrainBlockTarget);
        terrainBlocksPathPoints.Add(TerrainZonePlantSlot.TerrainBlock);

        return terrainBlocksPathPoints;
    }


    /// <summary>
    /// Requires TerrainZonePlantSlot to be set, as Save does, since both read its TerrainBlock.
    /// </summary>
    public NTS_PlantTerrainZoneTarget ConvertToNTS()
    {
        return new NTS_PlantTerrainZoneTarget()
        {
            NTIdentityTerrainBlock = NTIdentityManager.GetTerrainBlockNTID(TerrainZonePlantSlot.TerrainBlock)

        };
    }

    public void Load(SavePlantTerrainZoneTarget save)
    {
        TerrainZonePlantSlot =
            MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(
                NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlock));
    }

    public SavePlantTerrainZoneTarget Save()
    {
        return new SavePlantTerrainZoneTarget()
        {
            TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(TerrainZonePlantSlot.TerrainBlock),
        };
    }
}
