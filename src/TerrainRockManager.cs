/*
 * Registers terrain rocks in the shared terrain block database, checks whether a block column
 * holds a mineable rock, and tears rocks down. A rock is always recorded against the block above
 * its own block, and adding one also marks that block as blocked. Outside of loading, that block's
 * walkable state is reset after each add or remove. Destruction cleans up in a fixed order: it
 * removes the rock from its chunk lists and the database, drops its network identity, recalculates
 * AI map points, clears player references, destroys the object and rebuilds the chunk's rock
 * meshes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainRockManager : MonoBehaviour
{
    #region UnitySeter
    [SerializeField]
    public GameObject PrefabTerrainRock = null;
    #endregion UnitySeter
    #region Calls

    #region Static
    /// <summary>
    /// When add is true, the rock is registered and the key block is flagged as blocked. When add
    /// is false, only the entry is removed and the blocked flag is not touched here. isLoad true
    /// skips the walkable reset.
    /// </summary>
    public static void MakeTerrainDataBaseAction(TerrainRock terrainRock, bool add, bool isLoad)
    {
        // Both branches key the database by this top block, so an add and a later remove for the
        // same rock hit the same entry.
        TerrainBlock tb = TF.TerrainBlockTopBlock(terrainRock.TerrainBlock);

        if (add)
        {

            MainManager.TerrainBlockInfoDataBase.AddEntry(tb, terrainRock);
            MainManager.TerrainBlockInfoDataBase.SetIsBlockedTerrainBlock(tb, true);
        }
        else
        {
            MainManager.TerrainBlockInfoDataBase.RemoveEntry(tb, terrainRock);
        }

        if (!isLoad)
        {
            BuildingManager.ResetWalkablesFromList(tb, add);
        }
    }
    /// <summary>
    /// Returns the block that carries a rock entry within the given block's cave layer column, with
    /// isValid set true. Otherwise it returns null with isValid false, including for null or
    /// out-of-border input. Layer L covers y indices L*3 to L*3+2 at the same x and z. For example,
    /// layer 2 checks y 6, 7 and 8, and the lowest block holding a rock wins.
    /// </summary>
    public static TerrainBlock IsTerrainRockMineValid(TerrainBlock terrainBlock, ref bool isValid)
    {
        isValid = false;
        if (terrainBlock == null || TF.IsOutSideBorder(terrainBlock.TerrainBlockIndex))
        {
            isValid = false;
            return null;
        }

        int caveTLayer = terrainBlock.CaveTransparentLayer;
        // A stored layer of zero or less is not used directly; a layer computed from the block
        // replaces it.
        if (terrainBlock.CaveTransparentLayer <= 0)
        {
            caveTLayer = TransparentLayerManager.GetCaveTransparentLayerOfBlockWithOutOut(terrainBlock);
        }
        for (int h = 0; h < 3; h++)
        {
            TerrainBlock tb = TF.GetTerrainBlockAtIndex(new Vector3Int(terrainBlock.TerrainBlockIndex.x, caveTLayer * 3 + h, terrainBlock.TerrainBlockIndex.z));
            // Missing blocks in the column are skipped rather than ending the search, so a gap at
            // y 6 still lets y 7 and 8 be checked.
            if (tb == null)
            {
                continue;
            }
            if (MainManager.TerrainBlockInfoDataBase.GetEntryAsType<TerrainRock>(tb) != null)
            {
                isValid = true;
                return tb;
            }
        }

        if (terrainBlock.CaveTransparentLayer <= 0)
        {
            isValid = false;
        }

        return null;
    }
    /// <summary>
    /// Runs the same teardown as DestroyTerrainRock, with no extra step.
    /// </summary>
    public static void DestroyTerrainRockServer(TerrainRock terrainRock)
    {

        DestroyTerrainRock(terrainRock);
    }
    public static void DestroyTerrainTreeRock(TerrainRock terrainRock)
    {
        DestroyTerrainRock(terrainRock);
    }
    /// <summary>
    /// The chunk lists and the database are cleaned before the object is destroyed, and the chunk
    /// rock mesh rebuild runs last, so the rebuilt meshes no longer include this rock's block.
    /// </summary>
    public static void DestroyTerrainRock(TerrainRock terrainRock)
    {
        RemoveTerrainRockFromTerrainChunk(terrainRock);
        MakeTerrainDataBaseAction(terrainRock, false, false);
        NTIdentityManager.DestroyNTIdentity(terrainRock.NTIdentity.ID);
        AIMapPointStructureManager.RecalculateOnTerrainBlock(terrainRock.TerrainBlock);
        Player.TrySetTerrainRockNull(terrainRock);
        GameObject.DestroyImmediate(terrainRock.gameObject);
        terrainRock.TerrainBlock.TerrainChunk3Y.ReCreateTerrainRocksOnly();
    }
    /// <summary>
    /// Which rock group holds the block is not looked up; the block is removed from every group in
    /// the chunk. The return value is always null.
    /// </summary>
    public static ItemTerrainRock RemoveTerrainRockFromTerrainChunk(TerrainRock terrainRock)
    {
        foreach (KeyValuePair<ItemTerrainRock, TerrainChunkItemTerrainRocks> kvp in terrainRock.TerrainBlock.TerrainChunk3Y.TerrainChunkRocksDict)
        {
            TerrainChunkItemTerrainRocks tibt1 = kvp.Value;
            tibt1.TerrainRocks.Remove(terrainRock.TerrainBlock);
        }
        return null;
    }
    #endregion Static
    #endregion Calls
}
