/*
 * Holds one terrain-zone item slot as a target. The slot is found from a terrain block through the
 * zone manager when rebuilt from a network snapshot or a save record, and is written back out as
 * that block's identity ID. The checks, locking and message text all handle a missing slot, but
 * the path, snapshot and save methods read its terrain block directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
#pragma warning disable 1591

public class ItemContainerTerrainZoneTarget
{
    public TerrainZoneItemSlot TerrainZoneItemSlot;
    /// <summary>
    /// Shared buffer cleared on every path call, so a list returned earlier changes with it.
    /// </summary>
    private List<TerrainBlock> terrainBlocksPathPoints = new List<TerrainBlock>(16);

    public ItemContainerTerrainZoneTarget()
    {
    }

    public ItemContainerTerrainZoneTarget(NTS_ItemContainerTerrainZoneTarget nts)
    {
        TerrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTIdentityTerrainBlock));
    }
    public void SetLockedNT(Npc npc, bool isLocked, int ownerID)
    {
        if (TerrainZoneItemSlot != null)
        {
            TerrainZoneItemSlot.SetLockedNT(npc, isLocked, ownerID);
        }
    }

    /// <summary>
    /// The three checks below share one rule: a missing or destroyed slot counts as invalid and
    /// gives true.
    /// </summary>
    public bool NPC_CheckAlreadyValidServer()
    {
        if (TerrainZoneItemSlot == null || TerrainZoneItemSlot.IsDestroyed)
        {
            return true;
        }
        return false;
    }

    public bool CheckClientInvalid()
    {
        if (TerrainZoneItemSlot == null || TerrainZoneItemSlot.IsDestroyed)
        {
            return true;
        }
        return false;
    }

    public bool CheckServerInvalid()
    {
        if (TerrainZoneItemSlot == null || TerrainZoneItemSlot.IsDestroyed)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always two points: the given block first, then the slot's block, so the path ends at the
    /// zone slot.
    /// </summary>
    public List<TerrainBlock> GetPathPointsWithPreTarget(TerrainBlock terrainBlockTarget)
    {
        terrainBlocksPathPoints.Clear();
        terrainBlocksPathPoints.Add(terrainBlockTarget);
        terrainBlocksPathPoints.Add(TerrainZoneItemSlot.TerrainBlock);
        return terrainBlocksPathPoints;
    }
    public NTS_ItemContainerTerrainZoneTarget ConvertToNTS()
    {
        return new NTS_ItemContainerTerrainZoneTarget { NTIdentityTerrainBlock = NTIdentityManager.GetTerrainBlockNTID(TerrainZoneItemSlot.TerrainBlock) };
    }

    public void Load(SaveItemContainerTerrainZoneTarget save)
    {
        TerrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock( NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlock));
    }

    public SaveItemContainerTerrainZoneTarget Save()
    {
        return new SaveItemContainerTerrainZoneTarget { TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(TerrainZoneItemSlot.TerrainBlock) };
    }

    public string GetMsgString()
    {
        if (TerrainZoneItemSlot == null)
        {
            // Returns the literal "error" rather than throwing when no slot was resolved.
            return "error";
        }
        return TerrainZoneItemSlot.TerrainZoneItem.Name;
    }
}
