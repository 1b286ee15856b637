/*
 * Spawns, tracks and destroys terrain trees. The server builds a spawn message with random object,
 * rotation and scale, spawns it locally, sends it out and rechecks NPC paths. Clients run the same
 * SpawnTree from the received message. The static TerrainTreesToUpdate list holds growing trees
 * until their timers finish. Destruction cleans up in a fixed order, and the server path first
 * records the tree with the vegetation placer. MakeTerrainDataBaseAction registers every block a
 * tree occupies.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainTreeManager : MonoBehaviour
{
    public const int TREE_HEIGHT = 8;

    #region UnitySetter
    [SerializeField]
    public GameObject PrefabTerrainTree = null;
    #endregion UnitySetter

    /// <summary>
    /// Static and shared by every manager instance; DestroyAll empties it.
    /// </summary>
    public static List<TerrainTree> TerrainTreesToUpdate = new List<TerrainTree>();

    #region Calls

    #region Calls_Load_Save
    public static void Load(SaveTerrainTreeManager save)
    {
    }
    public static SaveTerrainTreeManager Save()
    {
        SaveTerrainTreeManager sttm = new SaveTerrainTreeManager();

        return sttm;
    }
    /// <summary>
    /// After RemoveAt the index steps back, so the tree that shifts into slot i is still checked.
    /// For example, removing index 2 of 5 sets i to 1, and the loop then visits the former index 3.
    /// </summary>
    public static void UpdateTerrainTreeManager()
    {
        for (int i = 0; i < TerrainTreesToUpdate.Count; i++)
        {
            if (TerrainTreesToUpdate[i].UpdateTerrainTree())
            {
                TerrainTreesToUpdate.RemoveAt(i--);
            }
        }
    }
    public static void DestroyAll()
    {
        TerrainTreesToUpdate.Clear();

    }
    #endregion Calls_Load_Save

    #region Calls_Func
    public void SpawnTreeServer(TerrainBlock terrainBlock)
    {
        //Creating NTSpawn
        ItemTerrainTree itemTerrainTree = (ItemTerrainTree)ItemDataBase.GetItemByID(2200);

        int objectIndex = TRandom.Range(0, itemTerrainTree.PSITerrainTree.PSITerrainTreeObjects.Count);
        int growStage = 0;
        // The timestamp is the current game time, so growth is measured from the spawn, and
        // clients receive the same start time.
        NTS_TerrainTreeSpawn nts = new NTS_TerrainTreeSpawn()
        {
            NTIdentityTerrainBlock = NTIdentityManager.GetTerrainBlockNTID(terrainBlock),
            ItemID = 2200,
            ObjectIndex = objectIndex,
            GrowStage = growStage,
            Rotation = TRandom.Range(0, 360),
            Scale = TRandom.Range(0.93f, 1.07f),
            TimeStamp = NTTimeManager.NTTimeGame
        };
        // SpawnTree runs before the send because it writes the created identity id into nts
        // through the ref, so the message carries the server's id.
        SpawnTree(ref nts);
        NetworkTerrainVegetationManager.SendTerrainTreeSpawnServer(nts);
        NpcJobManager.CheckPathsAfterBuildValidServer();
    }
    public void SpawnTreeClient(NTS_TerrainTreeSpawn nts)
    {
        SpawnTree(ref nts);
    }

    /// <summary>
    /// The tree is placed at the block's top middle under the chunk's tree parent. Its identity is
    /// created before Init, since Init already registers its blocks in the database. Chunk meshes
    /// and AI map points are updated afterwards.
    /// </summary>
    private void SpawnTree(ref NTS_TerrainTreeSpawn nts)
    {

        //Getting Components
        TerrainBlock tb = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTIdentityTerrainBlock);
        TerrainChunk3Y tc = tb.TerrainChunk3Y;
        ItemTerrainTree itemTerrainTree = (ItemTerrainTree)ItemDataBase.GetItemByID(nts.ItemID);

        //Instantiating
        GameObject go = Instantiate(PrefabTerrainTree, tc.GOTreeControllerParent.transform);
        go.transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(tb);
        TerrainTree terrainTree = go.GetComponent<TerrainTree>();
        NTIdentityManager.CreateNTId_SC(ref terrainTree.NTIdentity, terrainTree, -1, ref nts.NTIdentidyID);

        //Getting Properties
        int ObjectIndex = nts.ObjectIndex;
        int GrowStage = nts.GrowStage;
        float rot = nts.Rotation;
        float scaling = nts.Scale;
        Vector3 scaleFactor = new Vector3(scaling, scaling, scaling);
        terrainTree.Init(itemTerrainTree, tb, scaleFactor, rot, ObjectIndex, GrowStage, nts.TimeStamp);

        //Adding Properties
        tc.AddTerrainTree(terrainTree, itemTerrainTree);
        tc.RecreateTerrainTreesOnly();
        // Every spawned tree is queued; one that has already finished growing is dropped on its
        // first update.
        AddTerrainTreeToUpdate(terrainTree);
        AIMapPointStructureManager.RecalculateOnTerrainBlock(tb);
        AIMapPointStructureManager.ExecuteUpdate();
    }
    public void AddTerrainTreeToUpdate(TerrainTree t)
    {
        TerrainTreesToUpdate.Add(t);
    }
    public void RemoveTerrainTreeToUpdate(TerrainTree t)
    {
        TerrainTreesToUpdate.Remove(t);
    }


    public void DestroyTerrainTreeServer(TerrainTree terrainTree)
    {
        // The tree is recorded with the current game time before teardown, while its data is still
        // intact.
        TerrainVegetationManager.TerrainVegetationPlacer.AddTreeEntry(terrainTree, NTTimeManager.NTTimeGame);
        DestroyTerrainTree(terrainTree);
    }

    public void DestroyTerrainTreeClient(TerrainTree terrainTree)
    {
        DestroyTerrainTree(terrainTree);
    }
    /// <summary>
    /// Removal from the update list keeps UpdateTerrainTreeManager from touching a destroyed tree.
    /// The chunk tree meshes are rebuilt last so they exclude it.
    /// </summary>
    public void DestroyTerrainTree(TerrainTree terrainTree)
    {
        RemoveTerrainTreeFromTerrainChunk(terrainTree);
        MakeTerrainDataBaseAction(terrainTree, false, false);
        NTIdentityManager.DestroyNTIdentity(terrainTree.NTIdentity.ID);
        RemoveTerrainTreeToUpdate(terrainTree);
        AIMapPointStructureManager.RecalculateOnTerrainBlock(terrainTree.TerrainBlock);
        GameObject.DestroyImmediate(terrainTree.gameObject);
        terrainTree.TerrainBlock.TerrainChunk3Y.RecreateTerrainTreesOnly();
    }
    public void ReCreateAllTerrainChunkTreesMeshes(TerrainChunk3Y terrainChunk)
    {
        foreach (KeyValuePair<ItemTerrainTree, TerrainChunkItemTerrainTrees> kvp in terrainChunk.TerrainChunkTreesDict)
        {
            TerrainChunkItemTerrainTrees tibt = kvp.Value;
            TerrainMeshCreator.ReCreateTerrainChunkTerrainTrees(ref tibt, tibt.TerrainMeshInfoTrees, tibt.TransparentIndex);
        }
    }
    /// <summary>
    /// The block is removed from every tree group in the chunk, without looking up its item. The
    /// return value is always null.
    /// </summary>
    public ItemTerrainTree RemoveTerrainTreeFromTerrainChunk(TerrainTree terrainTree)
    {
        foreach (KeyValuePair<ItemTerrainTree, TerrainChunkItemTerrainTrees> kvp in terrainTree.TerrainBlock.TerrainChunk3Y.TerrainChunkTreesDict)
        {
            TerrainChunkItemTerrainTrees tibt = kvp.Value;

            tibt.TerrainTrees.Remove(terrainTree.TerrainBlock);
        }
        return null;
    }

    /// <summary>
    /// All occupied blocks are keyed to the tree, not just one. Removing entries leaves the blocked
    /// flags alone, and the walkable reset covers the whole list unless loading.
    /// </summary>
    public static void MakeTerrainDataBaseAction(TerrainTree terrainTree, bool add, bool isLoad)
    {
        foreach (TerrainBlock tb in terrainTree.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            if (add)
            {
                MainManager.TerrainBlockInfoDataBase.AddEntry(tb, terrainTree);
                MainManager.TerrainBlockInfoDataBase.SetIsBlockedTerrainBlock(tb, true);
            }
            else
            {
                MainManager.TerrainBlockInfoDataBase.RemoveEntry(tb, terrainTree);
            }
        }
        if (!isLoad)
        {
            BuildingManager.ResetWalkablesFromList(terrainTree.TerrainBlockBuildResultInfo.TerrainBlocksAffected, add);
        }
    }
    #endregion Calls_Func

    #endregion Calls
}
