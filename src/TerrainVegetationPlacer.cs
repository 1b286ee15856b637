/*
 * Holds the terrain blocks of trees and plants passed to AddTreeEntry and AddPlantEntry, plus two
 * game-time timers that set when a regrowth attempt is due. CheckTerrainTree and CheckTerrainPlant
 * report an expiry and restart the timer. TryGetTreeBlock and TryGetPlantBlock then pick a random
 * block that still passes the growth checks, and the caller removes the block it used. Save and
 * Load turn the blocks into and back from network ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainVegetationPlacer
{
    /// <summary>
    /// HashSets hold each block once, however many entries add it.
    /// </summary>
    public HashSet<TerrainBlock> TerrainBlocksTrees = new HashSet<TerrainBlock>();
    public HashSet<TerrainBlock> TerrainBlocksPlants = new HashSet<TerrainBlock>();
    public NTTimerExpire NTTimerTrees = new NTTimerExpire();
    public NTTimerExpire NTTimerPlants = new NTTimerExpire();
    public void InitNewGame()
    {
        // The random spawn-rate value is scaled by 1000 and truncated to long (2.5 becomes 2500),
        // and the timer starts at the current game time.
        NTTimerTrees.ReInit(NTTimeManager.NTTimeGame, (long)(TRandom.Range(AIDifficultyManager.TREE_SPAWN_RATE) * 1000));
        NTTimerPlants.ReInit(NTTimeManager.NTTimeGame, (long)(TRandom.Range(AIDifficultyManager.PLANT_SPAWN_RATE) * 1000));
    }
    public void DestroyAll()
    {
        TerrainBlocksTrees.Clear();
        TerrainBlocksPlants.Clear();
    }
    public void Load(SaveTerrainVegetationPlacer save)
    {
        NTTimerTrees.Load(save.NTTimerTrees);
        NTTimerPlants.Load(save.NTTimerPlants);
        foreach (int ntid in save.TerrainBlocksTrees)
        {
            TerrainBlocksTrees.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(ntid));
        }
        foreach (int ntid in save.TerrainBlocksPlants)
        {
            TerrainBlocksPlants.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(ntid));
        }
    }
    public SaveTerrainVegetationPlacer Save()
    {
        SaveTerrainVegetationPlacer save = new SaveTerrainVegetationPlacer();
        save.NTTimerTrees = NTTimerTrees.Save();
        save.NTTimerPlants = NTTimerPlants.Save();
        foreach (TerrainBlock terrainBlock in TerrainBlocksTrees)
        {
            save.TerrainBlocksTrees.Add(NTIdentityManager.GetTerrainBlockNTID(terrainBlock));
        }
        foreach (TerrainBlock terrainBlock in TerrainBlocksPlants)
        {
            save.TerrainBlocksPlants.Add(NTIdentityManager.GetTerrainBlockNTID(terrainBlock));
        }
        return save;
    }


    public void AddTreeEntry(TerrainTree terrainTree, long timeStamp)
    {
        // The timer restarts only when the set is empty, so adding to a non-empty set does not
        // push the pending attempt back.
        if (TerrainBlocksTrees.Count == 0)
        {
            NTTimerTrees.ReInit(NTTimeManager.NTTimeGame, (long)(TRandom.Range(AIDifficultyManager.TREE_SPAWN_RATE) * 1000));
        }
        TerrainBlocksTrees.Add(terrainTree.TerrainBlock);
    }
    public void RemoveTreeEntry(TerrainBlock t)
    {
        TerrainBlocksTrees.Remove(t);
    }
    public void AddPlantEntry(TerrainPlant terrainPlant, long timeStamp)
    {
        // Plants seeded by the player are never recorded for regrowth.
        if (terrainPlant.IsSeededByPlayer)
        {
            return;
        }
        if (TerrainBlocksPlants.Count == 0)
        {
            NTTimerPlants.ReInit(NTTimeManager.NTTimeGame, (long)(TRandom.Range(AIDifficultyManager.PLANT_SPAWN_RATE) * 1000));
        }
        TerrainBlocksPlants.Add(terrainPlant.TerrainBlock);
    }
    public void RemovePlantEntry(TerrainBlock t)
    {
        TerrainBlocksPlants.Remove(t);
    }
    /// <summary>
    /// Scratch list shared by both Try methods and cleared at the start of each one.
    /// </summary>
    private List<TerrainBlock> terrainBlocksValid = new List<TerrainBlock>();
    public TerrainBlock TryGetTreeBlock()
    {
        terrainBlocksValid.Clear();
        foreach (TerrainBlock terrainBlock in TerrainBlocksTrees)
        {
            if (!IsTerrainTreeValidOnBlock(terrainBlock))
            {
                continue;
            }
            terrainBlocksValid.Add(terrainBlock);
        }
        if (terrainBlocksValid.Count == 0)
        {
            return null;
        }
        // Uniform random pick among the blocks that passed the checks.
        TerrainBlock t = TRandom.GetRandomValueOfList(terrainBlocksValid);
        return t;
    }
    /// <summary>
    /// A tree block must be active, walkable and a grow block. It must have no item container, zone
    /// slot or construction tile. ContainsTerrainBlockAnything must be false for t and for seven
    /// successive results of TF.TerrainBlockTopBlock, eight checks in all.
    /// </summary>
    private bool IsTerrainTreeValidOnBlock(TerrainBlock t)
    {
        if (!t.IsActive || !t.IsWalkable || !t.TerrainBlockTypeInfo.IsGrowBlock)
        {
            return false;
        }
        if(MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(t) != null)
        {
            return false;
        }
        if(MainManager.TerrainZoneManager.GetAnyTerrainZoneSlotOnTerrainBlock(t) != null)
        {
            return false;
        }
        if(MainManager.BuildingManager.BuildConstructionManager.GetConstructionZoneTileOfDict(t) != null)
        {
            return false;
        }
        TerrainBlock tarGrowBlock = t;
        for (int i = 0; i < 8; i++)
        {
            if (MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(tarGrowBlock))
            {
                return false;
            }
            tarGrowBlock = TF.TerrainBlockTopBlock(tarGrowBlock);
        }
        return true;
    }

    public TerrainBlock TryGetPlantBlock()
    {
        terrainBlocksValid.Clear();
        foreach (TerrainBlock terrainBlock in TerrainBlocksPlants)
        {
            if (!IsTerrainPlantValidOnBlock(terrainBlock))
            {
                continue;
            }
            terrainBlocksValid.Add(terrainBlock);
        }
        if (terrainBlocksValid.Count == 0)
        {
            return null;
        }
        TerrainBlock t = TRandom.GetRandomValueOfList(terrainBlocksValid);
        return t;
    }
    private bool IsTerrainPlantValidOnBlock(TerrainBlock t)
    {
        if (!t.IsActive || !t.IsWalkable || !t.TerrainBlockTypeInfo.IsGrowBlock)
        {
            return false;
        }
        if (MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(t) != null)
        {
            return false;
        }
        if (MainManager.TerrainZoneManager.GetAnyTerrainZoneSlotOnTerrainBlock(t) != null)
        {
            return false;
        }
        // Unlike trees, plants are rejected when a plant already sits on the block, and
        // construction tiles are not checked.
        if(t.TerrainChunk3Y.GetTerrainPlantAtTerrainBlock(t) != null)
        {
            return false;
        }
        TerrainBlock tarGrowBlock = t;
        // Plants need only two clear checks: t and one result of TF.TerrainBlockTopBlock.
        for (int i = 0; i < 2; i++)
        {
            if (MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(tarGrowBlock))
            {
                return false;
            }
            tarGrowBlock = TF.TerrainBlockTopBlock(tarGrowBlock);
        }
        return true;
    }

    public bool CheckTerrainTree()
    {
        if (NTTimerTrees.IsFinished())
        {
            // The new start is the old expiry time (start + MaxTime), not the time of the check:
            // start 1000 with max 5000 restarts at 6000. The interval therefore keeps its cadence.
            NTTimerTrees.ReInit(NTTimerTrees.StartTimeStamp + NTTimerTrees.MaxTime, (long)(TRandom.Range(AIDifficultyManager.TREE_SPAWN_RATE) * 1000));
            return true;
        }
        return false;
    }
    public bool CheckTerrainPlant()
    {
        if (NTTimerPlants.IsFinished())
        {
            NTTimerPlants.ReInit(NTTimerPlants.StartTimeStamp + NTTimerPlants.MaxTime, (long)(TRandom.Range(AIDifficultyManager.PLANT_SPAWN_RATE) * 1000));
            return true;
        }
        return false;
    }
}
