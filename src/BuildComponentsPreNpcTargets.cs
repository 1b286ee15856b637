/*
 * Holds an NPC's queue of build-component jobs and the terrain blocks it travels to. Each job is a
 * group of BuildComponentPre objects, each with one slot index. Jobs come from a network message,
 * from a save, or one at a time through AddBuildComponentPre. The front group is the current job,
 * and SetNext unlocks its slots and drops it. Groups can be locked in bulk, checked for destroyed
 * components, and written out as a network message or save record. Path point lists are built in
 * one reused list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentsPreNpcTargets
{
    public List<BuildComponentPre> bcPresFound = new List<BuildComponentPre>();
    /// <summary>
    /// Index 0 is the current group. In each group BuildComponentsPre[j] pairs with SlotIndices[j],
    /// so both lists must stay the same length.
    /// </summary>
    public List<BCMultiInfo> BCMultiInfos = new List<BCMultiInfo>();
    public List<TerrainBlock> TerrainBlocksTarget = new List<TerrainBlock>();
    /// <summary>
    /// Reused buffer returned by both GetPathPointsWithPreTarget overloads; each call clears it, so
    /// a kept result changes on the next call.
    /// </summary>
    List<TerrainBlock> terrainBlocksPathPoints = new List<TerrainBlock>(16);

    public class BCMultiInfo
    {
        public List<BuildComponentPre> BuildComponentsPre = new List<BuildComponentPre>();
        public List<int> SlotIndices = new List<int>();
    }


    public BuildComponentsPreNpcTargets()
    {

    }

    /// <summary>
    /// Resolves each identity ID into a group entry. SlotIndices is read at the same positions as
    /// NTIdentidyIDs, so it needs at least as many entries. TerrainBlocksTarget stays empty.
    /// </summary>
    public BuildComponentsPreNpcTargets(NTS_BuildComponentsPreNpcTargets nts)
    {
        for (int i = 0; i < nts.NTS_BCMultiInfos.Length; i++)
        {
            BCMultiInfo bcmi = new BCMultiInfo();
            for (int j = 0; j < nts.NTS_BCMultiInfos[i].NTIdentidyIDs.Length; j++)
            {
                bcmi.BuildComponentsPre.Add(NTIdentityManager.GetObjectAs<BuildComponentPre>(nts.NTS_BCMultiInfos[i].NTIdentidyIDs[j]));
                bcmi.SlotIndices.Add(nts.NTS_BCMultiInfos[i].SlotIndices[j]);
            }
            BCMultiInfos.Add(bcmi);
        }
    }

    /// <summary>
    /// Also fills TerrainBlocksTarget from nts1.TerrainBlocksEnd, skipping the first icCount
    /// entries. For example, with 5 end blocks and icCount 2, blocks 2, 3 and 4 become targets; an
    /// icCount at or past the length adds none.
    /// </summary>
    public BuildComponentsPreNpcTargets(NTS_BuildComponentsPreNpcTargets nts, NTS_PathNavigatorInit nts1, int icCount)
    {
        for (int i = 0; i < nts.NTS_BCMultiInfos.Length; i++)
        {
            BCMultiInfo bcmi = new BCMultiInfo();
            for (int j = 0; j < nts.NTS_BCMultiInfos[i].NTIdentidyIDs.Length; j++)
            {
                bcmi.BuildComponentsPre.Add(NTIdentityManager.GetObjectAs<BuildComponentPre>(nts.NTS_BCMultiInfos[i].NTIdentidyIDs[j]));
                bcmi.SlotIndices.Add(nts.NTS_BCMultiInfos[i].SlotIndices[j]);
            }
            BCMultiInfos.Add(bcmi);
        }

        for (int i = icCount; i < nts1.TerrainBlocksEnd.Length; i++)
        {
            TerrainBlocksTarget.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(nts1.TerrainBlocksEnd[i]));
        }
    }
    
    /// <summary>
    /// Needs at least one target; on an empty list the index is -1 and the indexer throws.
    /// </summary>
    public TerrainBlock GetLastTerrainBlock()
    {
        return TerrainBlocksTarget[TerrainBlocksTarget.Count - 1];
    }

    public void Print()
    {
Log.Writeln("PRINT TPT");
        foreach (BCMultiInfo bmi in BCMultiInfos)
        {
        }
    }

    /// <summary>
    /// Adds a one-component group and its block together, so entries added only this way keep group
    /// i and target i aligned.
    /// </summary>
    public void AddBuildComponentPre(BuildComponentPre buildComponentPre, TerrainBlock terrainBlock, int slotIndex)
    {
        BCMultiInfo bcmi = new BCMultiInfo();
        bcmi.BuildComponentsPre.Add(buildComponentPre);
        bcmi.SlotIndices.Add(slotIndex);
        BCMultiInfos.Add(bcmi);

        TerrainBlocksTarget.Add(terrainBlock);
    }

    /// <summary>
    /// Releases the current group's locks for ownerID, then removes it. Returns false both when
    /// nothing was queued and when the removed group was the last. TerrainBlocksTarget is left
    /// unchanged.
    /// </summary>
    public bool SetNext(object referencedobject, int ownerID)
    {
        if (BCMultiInfos.Count == 0)
        {
            return false;
        }
        SetProgressLockLockedNTAtSlot(GetCurrentBCMultiInfo(), referencedobject, false, ownerID);
        BCMultiInfos.RemoveAt(0);
        return (BCMultiInfos.Count != 0);
    }

    public BCMultiInfo GetCurrentBCMultiInfo()
    {
        if (BCMultiInfos.Count == 0)
        {
            return null;
        }
        return BCMultiInfos[0];
    }

    /// <summary>
    /// Uses the first component's item title and adds the group size when there are several; a
    /// group of 3 gives "Title (x3)".
    /// </summary>
    public string GetCurrentDoingMgs()
    {
        BCMultiInfo bcmiCurrent = GetCurrentBCMultiInfo();
        if (bcmiCurrent == null)
        {
            return "unknown";
        }
        if (bcmiCurrent.BuildComponentsPre.Count <= 1)
        {
            return bcmiCurrent.BuildComponentsPre[0].ItemBuildComponent.PSIItem.Title;
        }
        else
        {
            return bcmiCurrent.BuildComponentsPre[0].ItemBuildComponent.PSIItem.Title + " (x" + bcmiCurrent.BuildComponentsPre.Count + ")";
        }
    }

    /// <summary>
    /// Applies the lock state to every queued group, not only the current one.
    /// </summary>
    public void SetLockedNT(object referencedobject, bool isLocked, int ownerID)
    {
        for (int i = 0; i < BCMultiInfos.Count; i++)
        {
            SetProgressLockLockedNTAtSlot(BCMultiInfos[i], referencedobject, isLocked, ownerID);
        }
    }

    /// <summary>
    /// Destroyed components are skipped; SlotIndices[j] picks which slot on component j changes.
    /// </summary>
    void SetProgressLockLockedNTAtSlot(BCMultiInfo bmi, object referencedobject, bool isLocked, int ownerID)
    {
        for (int j = 0; j < bmi.BuildComponentsPre.Count; j++)
        { 
            if (BMF.IsBCDestroyed(bmi.BuildComponentsPre[j]))
            {
                continue;
            }
            bmi.BuildComponentsPre[j].BCIB.SetLockedAtSlot(bmi.SlotIndices[j], referencedobject, isLocked, ownerID);
        }
    }

    /// <summary>
    /// True as soon as any queued component is destroyed; an empty queue counts as valid.
    /// </summary>
    public bool CheckClientInvalid()
    {
        foreach (BCMultiInfo bmi in BCMultiInfos)
        {
            foreach (BuildComponentPre bcp in bmi.BuildComponentsPre)
            {
                if (BMF.IsBCDestroyed(bcp))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool CheckServerInvalid()
    {
        foreach (BCMultiInfo bmi in BCMultiInfos)
        {
            foreach (BuildComponentPre bcp in bmi.BuildComponentsPre)
            {
                if (BMF.IsBCDestroyed(bcp))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The given start block comes first, then every target in queue order.
    /// </summary>
    public List<TerrainBlock> GetPathPointsWithPreTarget(TerrainBlock terrainBlockTarget)
    {
        terrainBlocksPathPoints.Clear();
        terrainBlocksPathPoints.Add(terrainBlockTarget);
        foreach (TerrainBlock tb in TerrainBlocksTarget)
        {
            terrainBlocksPathPoints.Add(tb);
        }
        return terrainBlocksPathPoints;
    }

    /// <summary>
    /// Container blocks come first in list order, then the targets; an empty container list leaves
    /// only the targets.
    /// </summary>
    public List<TerrainBlock> GetPathPointsWithPreTarget(List<ItemContainer> itemcontainers)
    {
        terrainBlocksPathPoints.Clear();
        foreach (ItemContainer itemcontainer in itemcontainers)
        {
            terrainBlocksPathPoints.Add(itemcontainer.TerrainBlock);
        }
        foreach (TerrainBlock tb in TerrainBlocksTarget)
        {
            terrainBlocksPathPoints.Add(tb);
        }
        return terrainBlocksPathPoints;
    }

    /// <summary>
    /// Slot indices are cast to byte, which keeps only the low 8 bits. They must lie in 0..255 to
    /// survive the round trip; 300 would arrive as 44. Targets are not included.
    /// </summary>
    public NTS_BuildComponentsPreNpcTargets CreateNTS()
    {
        NTS_BuildComponentsPreNpcTargets nts = new NTS_BuildComponentsPreNpcTargets();
        nts.NTS_BCMultiInfos = new NTS_BuildComponentsPreNpcTargets.NTS_BCMultiInfo[BCMultiInfos.Count];
        for (int i = 0; i < BCMultiInfos.Count; i++)
        {
            nts.NTS_BCMultiInfos[i] = new NTS_BuildComponentsPreNpcTargets.NTS_BCMultiInfo();
            nts.NTS_BCMultiInfos[i].NTIdentidyIDs = new int[BCMultiInfos[i].BuildComponentsPre.Count];
            nts.NTS_BCMultiInfos[i].SlotIndices = new byte[BCMultiInfos[i].SlotIndices.Count];

            for (int j = 0; j < BCMultiInfos[i].BuildComponentsPre.Count; j++)
            {
                nts.NTS_BCMultiInfos[i].NTIdentidyIDs[j] = BCMultiInfos[i].BuildComponentsPre[j].NTIdentity.ID;
                nts.NTS_BCMultiInfos[i].SlotIndices[j] = (byte)BCMultiInfos[i].SlotIndices[j];
            }
        }
        return nts;
    }

    /// <summary>
    /// Appends to any existing groups instead of replacing them. IDs and slots are copied in
    /// separate loops, so their saved lengths must match. Targets are not restored.
    /// </summary>
    public void Load(SaveBuildComponentsPreNpcTargets save)
    {
        foreach (SaveBuildComponentsPreNpcTargets.SaveBCMultiInfo svbmi in save.BCMultiInfos)
        {
            BCMultiInfo bcmi = new BCMultiInfo();
            foreach (int itid in svbmi.NTIdentityIDs)
            {
                bcmi.BuildComponentsPre.Add(NTIdentityManager.GetObjectAs<BuildComponentPre>(itid));
            }
            foreach (int slotindex in svbmi.SlotIndices)
            {
                bcmi.SlotIndices.Add(slotindex);
            }
            BCMultiInfos.Add(bcmi);
        }
    }

    /// <summary>
    /// Writes only the groups; TerrainBlocksTarget is not saved.
    /// </summary>
    public SaveBuildComponentsPreNpcTargets Save()
    {
        SaveBuildComponentsPreNpcTargets save = new SaveBuildComponentsPreNpcTargets();

        foreach (BCMultiInfo bcmi in BCMultiInfos)
        {
            SaveBuildComponentsPreNpcTargets.SaveBCMultiInfo svbcmi = new SaveBuildComponentsPreNpcTargets.SaveBCMultiInfo();
            foreach (BuildComponentPre bcp in bcmi.BuildComponentsPre)
            {
                svbcmi.NTIdentityIDs.Add(bcp.NTIdentity.ID);
            }
            foreach (int slotindex in bcmi.SlotIndices)
            {
                svbcmi.SlotIndices.Add(slotindex);
            }
            save.BCMultiInfos.Add(svbcmi);
        }

        return save;
    }
}
