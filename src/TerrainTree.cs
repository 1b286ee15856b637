/*
 * Holds one placed tree on a terrain block: its grow stage driven by an expiring timer, the
 * collider meshes and cut effort for the current stage, and the blocks it occupies in the terrain
 * database. NORMAL trees occupy a vertical column of up to eight blocks, while the other types
 * take a footprint from the fallen build info, turned by YRotation. Init and Load follow the same
 * order: status controller, fields and timers, occupied blocks, database registration, then grow
 * stage. Static checks decide whether a block can host a standing or fallen tree, and instance
 * helpers pick NPC or animal positions by branching on Type.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TerrainTree : MonoBehaviour
{
    /// <summary>
    /// Type is saved with the tree and parsed from upper-cased keys by GetTreeTypeOfKey, so
    /// renaming or renumbering members changes both loading and parsing.
    /// </summary>
    public enum TREE_TYPE
    {
        NORMAL = 0,
        FALLEN = 1,
        LEGACY = 2,
    }

    #region UnitySetter
    [SerializeField]
    public MeshCollider MeshColliderTrunk = null;
    [SerializeField]
    public MeshCollider MeshColliderLeafs = null;
    [SerializeField]
    public TerrainTreeStatusController TerrainTreeStatusController = null;

    #region BuildSetter_Fallen
    [SerializeField]
    public TerrainBlockBuildInfo TerrainBlockBuildInfoFallen = new TerrainBlockBuildInfo();
    [SerializeField]
    public TerrainBlockBuildResultInfo TerrainBlockBuildResultInfo = new TerrainBlockBuildResultInfo();
    #endregion BuildSetter_Fallen
    #endregion UnitySetter

    public TerrainBlock TerrainBlock;
    /// <summary>
    /// Used as an Euler Y angle in degrees for the transform. For non-NORMAL trees it is also
    /// floored and cast to ROATATION_TYPE when the footprint is built.
    /// </summary>
    public float YRotation;
    public Vector3 ScaleFactor;
    public int TreeObjectIndex;
    public TREE_TYPE Type;

    public int CurrentMeshIndex { get; private set; }
    public int CurrentGrowStageIndex { get; private set; }
    public ItemTerrainTree ItemTerrainTree { get; private set; }

    /// <summary>
    /// Static scratch list that every fallen-tree check clears, refills and shuffles, so each call
    /// overwrites the previous order.
    /// </summary>
    private static List<BuildComponentBase.ROATATION_TYPE> rotationTypes = new List<BuildComponentBase.ROATATION_TYPE>();

    #region NetworkProperties
    public NTIdentity NTIdentity = new NTIdentity();
    public NTProgressController NTProgressController = new NTProgressController();
    public NTTimerExpire NTTimerExpire = new NTTimerExpire();
    #endregion NetworkProperties

    #region Calls

    #region Global
    /// <summary>
    /// Matching ignores case through ToUpper, so "fallen" gives FALLEN. Enum.Parse also accepts
    /// numeric text, so "2" gives LEGACY. Any key that throws, including null, falls back to
    /// NORMAL.
    /// </summary>
    public static TREE_TYPE GetTreeTypeOfKey(string key)
    {
        try
        {
            return (TREE_TYPE)System.Enum.Parse(typeof(TREE_TYPE), key.ToUpper());
        }
        catch
        {
            return TREE_TYPE.NORMAL;
        }
    }
    #endregion Global

    #region Calls_Init
    public void Init(ItemTerrainTree itemTerrainTree, TerrainBlock terrainBlock, Vector3 scaleFactor, float yRotation, int treeObjectIndex, int startGrowStage, long timeStamp)
    {
        TerrainTreeStatusController.Init(this, 0);
        ItemTerrainTree = itemTerrainTree;
        TerrainBlock = terrainBlock;
        ScaleFactor = scaleFactor;
        YRotation = yRotation;
        transform.localScale = ScaleFactor;
        transform.rotation = Quaternion.Euler(0, yRotation, 0);
        TreeObjectIndex = treeObjectIndex;
        Type = itemTerrainTree.PSITerrainTree.Type;
        NTProgressController.ReInit(0);
        // The grow duration is GrowTime converted from seconds to milliseconds and started at
        // timeStamp. For example, a GrowTime of 120 gives a 120000 ms timer.
        NTTimerExpire.ReInit(timeStamp, (long)(ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].GrowTime * 1000));
        // The occupied blocks must exist before the database action, which iterates them.
        // ChangeGrowStage comes last because it reads ItemTerrainTree and TreeObjectIndex.
        CreateAffectedTerrainBlocks();
        TerrainTreeManager.MakeTerrainDataBaseAction(this, true, false);
        ChangeGrowStage(startGrowStage);
    }
    public void Load(SaveTerrainTree save)
    {
        TerrainTreeStatusController.Init(this, 0);
        NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, this);
        ItemTerrainTree = (ItemTerrainTree)ItemDataBase.GetItemByID(save.ItemID);
        TerrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(save.NTIdentityIDTerrainBlock);
        ScaleFactor = save.Scale;
        YRotation = save.YRotation;
        transform.localScale = ScaleFactor;
        transform.rotation = Quaternion.Euler(0, save.YRotation, 0);
        TreeObjectIndex = save.TreeObjectIndex;
        Type = save.Type;
        NTProgressController.Load(save.SaveNTProgressController);
        NTTimerExpire.Load(save.SaveNTTimerExpire);
        CreateAffectedTerrainBlocks();
        // isLoad true registers the blocks without resetting walkables.
        TerrainTreeManager.MakeTerrainDataBaseAction(this, true, true);
        ChangeGrowStage(save.CurrentGrowStageIndex);

        // Only trees still growing are queued here; freshly spawned trees are queued by SpawnTree
        // instead.
        if (!NTTimerExpire.IsFinished())
        {
            MainManager.TerrainManager.TerrainTreeManager.AddTerrainTreeToUpdate(this);
        }
    }

    /// <summary>
    /// The terrain block is stored by network id and the item by its ID; Load resolves both back
    /// through NTIdentityManager and ItemDataBase.
    /// </summary>
    public SaveTerrainTree Save()
    {
        return new SaveTerrainTree()
        {
            SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(NTIdentity),
            SaveNTProgressController = NTProgressController.Save(),
            NTIdentityIDTerrainBlock = NTIdentityManager.GetTerrainBlockNTID(TerrainBlock),
            ItemID = ItemTerrainTree.PSIItem.ID,
            TreeObjectIndex = TreeObjectIndex,
            YRotation = YRotation,
            SaveNTTimerExpire = NTTimerExpire.Save(),
            Scale = ScaleFactor,
            CurrentGrowStageIndex = CurrentGrowStageIndex,
            Type = Type
        };
    }
    #endregion Calls_Init
    /// <summary>
    /// Returns true once the timer has finished, which makes UpdateTerrainTreeManager drop the
    /// tree. While growing, the stage is the timer fraction times (stage count - 1), truncated. For
    /// example, with 5 stages at 0.6 the value is 2.4, giving stage 2, so the last stage is reached
    /// only when the timer finishes. The chunk tree meshes are rebuilt only when the stage actually
    /// changes.
    /// </summary>
    public bool UpdateTerrainTree()
    {
        if (NTTimerExpire.IsFinished())
        {
            ChangeGrowStage(ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].PSITerrainTreeObjectObjectGrowStages.Count - 1);
            TerrainBlock.TerrainChunk3Y.RecreateTerrainTreesOnly();
            return true;
        }
        else
        {
            float value01 = NTTimerExpire.GetValue01();

            float value625 = value01 * (ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].PSITerrainTreeObjectObjectGrowStages.Count - 1);

            if ((int)value625 != CurrentGrowStageIndex)
            {
                ChangeGrowStage((int)value625);
                TerrainBlock.TerrainChunk3Y.RecreateTerrainTreesOnly();
            }
            return false;
        }
    }

    public PSITerrainTreeObjectObjectGrowStage GetPSITerrainTreeObjectObjectGrowStage()
    {
        return ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].PSITerrainTreeObjectObjectGrowStages[CurrentGrowStageIndex];
    }


    #region Calls_Static
    public static TerrainTree IsHitTerrainTree(RaycastHit hit)
    {
        return IsHitTerrainTree(hit.collider);
    }
    /// <summary>
    /// The collider's direct parent must carry the TerrainTreeStatusController. A null collider, a
    /// missing parent or a missing controller each return null.
    /// </summary>
    public static TerrainTree IsHitTerrainTree(Collider collider)
    {
        if (collider == null)
        {
            return null;
        }
        if (collider.transform.parent == null)
        {
            return null;
        }
        TerrainTreeStatusController ttsc = collider.transform.parent.GetComponent<TerrainTreeStatusController>();
        if (ttsc == null)
        {
            return null;
        }
        return ttsc.TerrainTree;
    }
    #endregion Calls_Static
    #region Calls_Funct
    /// <summary>
    /// Each call sets the stage's mesh index, swaps both collider meshes to that mesh, resets
    /// health to 10 and sets the cut effort to the stage's CutTime, so damage from the previous
    /// stage does not carry over.
    /// </summary>
    public void ChangeGrowStage(int newGrowStage)
    {
        CurrentGrowStageIndex = newGrowStage;
        CurrentMeshIndex = ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].PSITerrainTreeObjectObjectGrowStages[CurrentGrowStageIndex].MeshIndex;



        MeshColliderTrunk.sharedMesh = ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes[CurrentMeshIndex].MeshCTrunk;
        MeshColliderLeafs.sharedMesh = ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes[CurrentMeshIndex].MeshCLeafs;

        TerrainTreeStatusController.MaxHealth = 10;
        TerrainTreeStatusController.CurrentHealth = 10;
        NTProgressController.ChangeRequiredUnits(ItemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[TreeObjectIndex].PSITerrainTreeObjectObjectGrowStages[CurrentGrowStageIndex].CutTime);


    }
    private void CreateAffectedTerrainBlocks()
    {
        // The walk starts at the tree's own block and follows top blocks for at most 8 entries,
        // stopping at the first missing block. For example, if the fourth block up is missing,
        // only three blocks are occupied.
        if (Type == TREE_TYPE.NORMAL)
        {
            TerrainBlock tb = TerrainBlock;
            for (int i = 0; i < 8; i++)
            {
                if (tb == null)
                {
                    break;
                }
                TerrainBlockBuildResultInfo.TerrainBlocksAffected.Add(tb);
                tb = TF.TerrainBlockTopBlock(tb);
            }
        }
        else
        {
            // Non-NORMAL footprints are built from the block above the tree's block. The rotation
            // is the floored YRotation taken as a ROATATION_TYPE value, and both calls write into
            // TerrainBlockBuildResultInfo.
            global::TerrainBlockBuildResultInfo.CreateTerrainBlockBuildResultInfo(TerrainBlockBuildInfoFallen, TerrainBlockBuildResultInfo, TF.TerrainBlockTopBlock(TerrainBlock), (BuildComponentBase.ROATATION_TYPE)Mathf.FloorToInt(YRotation));

            global::TerrainBlockBuildResultInfo.CreateTerrrainBlocksAffected(TerrainBlockBuildInfoFallen, TerrainBlockBuildResultInfo, TF.TerrainBlockTopBlock(TerrainBlock), (BuildComponentBase.ROATATION_TYPE)Mathf.FloorToInt(YRotation));
        }
    }


    #endregion Calls_Funct
    #endregion Calls
    #region Calls_TerrainBlock
    /// <summary>
    /// The block must be active, walkable and a grow block. Then, starting three y indices higher,
    /// five successive top blocks must each have no active block within Y radius 1. A missing block
    /// ends the scan early and counts as clear.
    /// </summary>
    public static bool IsTerrainTreeValidOnTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || !terrainBlock.IsActive || !terrainBlock.IsWalkable || !terrainBlock.TerrainBlockTypeInfo.IsGrowBlock)
        {
            return false;
        }
        TerrainBlock tb = TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + new Vector3Int(0, 3, 0));
        for (int i = 0; i < 5; i++)
        {
            if (tb == null)
            {
                break;
            }
            List<TerrainBlock> terrainBlocksAround = TF.GetTerrainBlocksInYRadius(tb, 1);
            foreach (TerrainBlock itb in terrainBlocksAround)
            {
                if (itb.IsActive)
                {
                    return false;
                }
            }
            tb = TF.TerrainBlockTopBlock(tb);
        }

        return true;
    }
    /// <summary>
    /// Tries all four rotations in random order and stops at the first valid one. rotationType is
    /// left at the accepted rotation, or at the last one tried when none passes. The prefab's
    /// footprint is tested twice. Above the ground block, every blocked cell must resolve and be
    /// inactive and free in the database. At the ground block, every cell must be active, walkable,
    /// in the same cave layer and not blocked by an AI map point.
    /// </summary>
    public static bool IsTerrainTreeFallenValidOnTerrainBlock(TerrainBlock terrainBlock, ref BuildComponentBase.ROATATION_TYPE rotationType)
    {
        if (terrainBlock == null || !terrainBlock.IsActive || !terrainBlock.IsWalkable || !terrainBlock.TerrainBlockTypeInfo.IsGrowBlock)
        {
            return false;
        }

        rotationTypes.Clear();
        rotationTypes.Add(BuildComponentBase.ROATATION_TYPE.DEG_0);
        rotationTypes.Add(BuildComponentBase.ROATATION_TYPE.DEG_90);
        rotationTypes.Add(BuildComponentBase.ROATATION_TYPE.DEG_180);
        rotationTypes.Add(BuildComponentBase.ROATATION_TYPE.DEG_270);

        TRandom.ShuffleListRandom(rotationTypes);


        int caveTLayer = terrainBlock.CaveTransparentLayer;

        bool isValid = false;
        foreach (BuildComponentBase.ROATATION_TYPE rt in rotationTypes)
        {
            rotationType = rt;
            isValid = true;
            List<TerrainBlock> modifiedTBsBlocked = global::TerrainBlockBuildResultInfo.GetTerrainBlocksModified(MainManager.TerrainManager.TerrainTreeManager.PrefabTerrainTree.GetComponent<TerrainTree>().TerrainBlockBuildInfoFallen, TF.TerrainBlockTopBlock(terrainBlock), rt);
            // The rotation is rejected when the resolved block count differs from the prefab's
            // blocked list count.
            if (MainManager.TerrainManager.TerrainTreeManager.PrefabTerrainTree.GetComponent<TerrainTree>().TerrainBlockBuildInfoFallen.TerrainBlocksBlocked.Count != modifiedTBsBlocked.Count)
            {
                isValid = false;
            }
            foreach (TerrainBlock tb in modifiedTBsBlocked)
            {
                if (tb == null || tb.IsActive || MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(tb))
                {
                    isValid = false;
                }
            }
            List<TerrainBlock> modifiedTBsOrigin = global::TerrainBlockBuildResultInfo.GetTerrainBlocksModified(MainManager.TerrainManager.TerrainTreeManager.PrefabTerrainTree.GetComponent<TerrainTree>().TerrainBlockBuildInfoFallen, terrainBlock, rt);

            foreach (TerrainBlock tb in modifiedTBsOrigin)
            {
                if (tb == null || !tb.IsActive ||  !tb.IsWalkable || tb.CaveTransparentLayer != caveTLayer || AIMapPointStructureManager.IsBlockedByAIMapPoint(tb))
                {
                    isValid = false;
                }
            }
            if (isValid)
            {
                break;
            }
        }

        return isValid;
    }

    /// <summary>
    /// The offset is taken from the job action whose block matches the argument, but it is added to
    /// the top middle of the tree's own block. Vector3.zero is returned when no action matches.
    /// </summary>
    public Vector3 GetLookPosition(TerrainBlock terrainBlock)
    {
        foreach (TerrainBlocKNpcJobAction tbnja in TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo)
        {
            if (tbnja.TerrainBlock == terrainBlock)
            {
                Log.Writeln(tbnja.TerrainBlock.TerrainBlockIndex + " " + Tools.GetVectorString(tbnja.LookPoint) + " " + Tools.GetVectorString(TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainBlock) + tbnja.LookPoint));
                return TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainBlock) + tbnja.LookPoint;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// NORMAL trees search the blocks around their own block; other types delegate to the build
    /// result info. The overloads differ only in how the end rotation is returned.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForNpcJobActionCut(MoveController moveController)
    {
        float endRotationY = 0;
        if (Type == TREE_TYPE.NORMAL)
        {
            return GetValidTerrainBlockForNpcJobActionCut(moveController, ref endRotationY);
        }
        else
        {
            return TerrainBlockBuildResultInfo.GetValidTerrainBlockForNpcJobActionDo(moveController, ref endRotationY);
        }
    }
    public TerrainBlock GetValidTerrainBlockForNpcJobActionCut(MoveController moveController, ref float endRotationY)
    {

        if (Type == TREE_TYPE.NORMAL)
        {
            Vector3 endRotation = Vector3.zero;
            TerrainBlock tb = GetValidTerrainBlockForNpcJobActionCut(moveController, ref endRotation);
            if (tb != null)
            {
                // The found direction is turned into a yaw angle; for example, a direction of
                // (1,0,0) gives 90 degrees.
                endRotationY = Quaternion.LookRotation(endRotation, Vector3.up).eulerAngles.y;
                return tb;
            }

        }
        else
        {
            return TerrainBlockBuildResultInfo.GetValidTerrainBlockForNpcJobActionDo(moveController, ref endRotationY);
        }
        return null;
    }
    public TerrainBlock GetValidTerrainBlockForNpcJobActionCut(MoveController moveController, ref Vector3 endrotation)
    {
        if (Type == TREE_TYPE.NORMAL)
        {
            return TF.SearchTerrainBlocksAroundTerrainBlockForMoveController(moveController, TerrainBlock, ref endrotation);
        }
        else
        {
            return TerrainBlockBuildResultInfo.GetValidTerrainBlockForNpcJobActionDo(moveController, ref endrotation);
        }
    }
    /// <summary>
    /// NORMAL trees pick around their block through TF; other types use the blocks recorded in the
    /// build result info.
    /// </summary>
    public TerrainBlock GetRandomValidTerrainBlockAnimalDefend()
    {
        if (Type == TREE_TYPE.NORMAL)
        {
            return TF.GetRandomValidTerrainBlockTreeAnimalDefend(TerrainBlock);
        }
        else
        {
            return TerrainBlockBuildResultInfo.GetRandomValidTerrainBlockWithBlock();
        }
    }
    public bool IsAnyBlockAroundValidAnimalDefend()
    {
        if (Type == TREE_TYPE.NORMAL)
        {

            return TF.IsAnyValidTerrainBlockTreeAnimalDefend(TerrainBlock);
        }
        else
        {
            return TerrainBlockBuildResultInfo.IsAnyBlockAroundValidWithBlock();
        }
    }
    #endregion Calls_TerrainBlock
}
