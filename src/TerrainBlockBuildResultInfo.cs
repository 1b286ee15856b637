using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A TerrainBlockBuildInfo placed in the world: the footprint turned by the rotation, moved to the
/// origin block and resolved into real blocks. Blocks outside the world are left out.
/// </summary>
[System.Serializable]
public class TerrainBlockBuildResultInfo
{
    public List<TerrainBlock> TerrainBlocksAffected = new List<TerrainBlock>();
    public List<TerrainBlocKNpcJobAction> TerrainBlockNpcJobActionsBuild = new List<TerrainBlocKNpcJobAction>();
    public List<TerrainBlocKNpcJobAction> TerrainBlockNpcJobActionsDo = new List<TerrainBlocKNpcJobAction>();
    public List<TerrainBlock> TerrainBlocksSpecial0 = new List<TerrainBlock>();

    #region Static
    /// <summary>
    /// The blocks of the blocked footprint for this origin and rotation, in footprint order. Blocks
    /// outside the world are skipped, so a shorter list than TerrainBlocksBlocked means part of the
    /// footprint is off the map.
    /// </summary>
    public static List<TerrainBlock> GetTerrainBlocksModified(TerrainBlockBuildInfo terrainBlockBuildInfo, TerrainBlock terrainBlockOrigin, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>(terrainBlockBuildInfo.TerrainBlocksBlocked.Count);
        if (terrainBlockOrigin == null)
        {
            return terrainBlocks;
        }

        foreach (Vector3Int index in terrainBlockBuildInfo.TerrainBlocksBlocked)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(index, rotationType) + terrainBlockOrigin.TerrainBlockIndex);
            if (terrainBlock != null)
            {
                terrainBlocks.Add(terrainBlock);
            }
        }
        return terrainBlocks;
    }

    /// <summary>
    /// Fills the job-action blocks (build and do) and the special blocks of the result. Build
    /// directions are turned as indices, job directions as positions, as for build components. The
    /// look point of a job action is the job block plus its direction, relative to the origin.
    /// </summary>
    public static void CreateTerrainBlockBuildResultInfo(TerrainBlockBuildInfo terrainBlockBuildInfo, TerrainBlockBuildResultInfo terrainBlockBuildResultInfo, TerrainBlock terrainBlockOrigin, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        terrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild.Clear();
        terrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo.Clear();
        terrainBlockBuildResultInfo.TerrainBlocksSpecial0.Clear();
        if (terrainBlockOrigin == null)
        {
            return;
        }

        for (int i = 0; i < terrainBlockBuildInfo.TerrainBlocksNpcBuild.Count && i < terrainBlockBuildInfo.TerrainDirectionNpcBuild.Count; i++)
        {
            Vector3Int offset = BuildingManager.GetRotatetTerrainBlockIndex(terrainBlockBuildInfo.TerrainBlocksNpcBuild[i], rotationType);
            Vector3 endRotation = BuildingManager.GetRotatetTerrainBlockIndex(terrainBlockBuildInfo.TerrainDirectionNpcBuild[i], rotationType);
            terrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild.Add(new TerrainBlocKNpcJobAction
            {
                TerrainBlock = TF.GetTerrainBlockAtIndex(offset + terrainBlockOrigin.TerrainBlockIndex),
                EndRotation = endRotation,
                LookPoint = (Vector3)offset + endRotation,
            });
        }

        for (int i = 0; i < terrainBlockBuildInfo.TerrainBlocksNpcJob.Count && i < terrainBlockBuildInfo.TerrainDirectionNpcJob.Count; i++)
        {
            Vector3Int offset = BuildingManager.GetRotatetTerrainBlockIndex(terrainBlockBuildInfo.TerrainBlocksNpcJob[i], rotationType);
            Vector3 endRotation = BuildingManager.GetRotatetTerrainBlockPosition(terrainBlockBuildInfo.TerrainDirectionNpcJob[i], rotationType);
            terrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo.Add(new TerrainBlocKNpcJobAction
            {
                TerrainBlock = TF.GetTerrainBlockAtIndex(offset + terrainBlockOrigin.TerrainBlockIndex),
                EndRotation = endRotation,
                LookPoint = (Vector3)offset + endRotation,
            });
        }

        foreach (Vector3Int index in terrainBlockBuildInfo.TerrainBlocksSpecial0)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(index, rotationType) + terrainBlockOrigin.TerrainBlockIndex);
            if (terrainBlock != null)
            {
                terrainBlockBuildResultInfo.TerrainBlocksSpecial0.Add(terrainBlock);
            }
        }
    }

    /// <summary>
    /// The affected blocks are the blocked footprint; a block already in the list is not added
    /// twice.
    /// </summary>
    public static void CreateTerrrainBlocksAffected(TerrainBlockBuildInfo terrainBlockBuildInfo, TerrainBlockBuildResultInfo terrainBlockBuildResultInfo, TerrainBlock terrainBlockOrigin, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        foreach (TerrainBlock terrainBlock in GetTerrainBlocksModified(terrainBlockBuildInfo, terrainBlockOrigin, rotationType))
        {
            if (!terrainBlockBuildResultInfo.TerrainBlocksAffected.Contains(terrainBlock))
            {
                terrainBlockBuildResultInfo.TerrainBlocksAffected.Add(terrainBlock);
            }
        }
    }
    #endregion Static

    /// <summary>
    /// Nearest job-action block (3D distance from the creature) that is walkable and reachable on a
    /// path; endRotationY is its facing as a Y angle in degrees.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForNpcJobActionDo(MoveController moveController, ref float endRotationY)
    {
        Vector3 endRotation = Vector3.zero;
        TerrainBlock terrainBlock = GetValidTerrainBlockForNpcJobActionDo(moveController, ref endRotation);
        if (terrainBlock != null && endRotation != Vector3.zero)
        {
            endRotationY = Quaternion.LookRotation(endRotation, Vector3.up).eulerAngles.y;
        }
        return terrainBlock;
    }

    public TerrainBlock GetValidTerrainBlockForNpcJobActionDo(MoveController moveController, ref Vector3 endRotation)
    {
        TerrainBlock terrainBlockStart = moveController.GetCurrentTerrainBlock();
        if (terrainBlockStart == null)
        {
            return null;
        }

        TDistanceSearch.Clear();
        foreach (TerrainBlocKNpcJobAction tbNpcJA in TerrainBlockNpcJobActionsDo)
        {
            if (tbNpcJA.TerrainBlock == null || tbNpcJA.TerrainBlock.TerrainNavLevel == null)
            {
                continue;
            }
            TDistanceSearch.Add(tbNpcJA, (Vector3)tbNpcJA.TerrainBlock.TerrainBlockIndex, 0f);
        }
        TDistanceSearch.SearchSL((Vector3)terrainBlockStart.TerrainBlockIndex, TDistanceSearch.MODE.SEARCH_3D, false);

        foreach (TDistanceMember member in TDistanceSearch.TDistanceMembers)
        {
            TerrainBlocKNpcJobAction tbNpcJA = (TerrainBlocKNpcJobAction)member.ReferencedObject;
            if (tbNpcJA == null || !tbNpcJA.TerrainBlock.IsWalkable)
            {
                continue;
            }
            if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, tbNpcJA.TerrainBlock, moveController.TPNL))
            {
                continue;
            }
            endRotation = tbNpcJA.EndRotation;
            return tbNpcJA.TerrainBlock;
        }
        return null;
    }

    /// <summary>
    /// A random job-action block that can be stood on (walkable, with a navigation level); null when
    /// there is none.
    /// </summary>
    public TerrainBlock GetRandomValidTerrainBlockWithBlock()
    {
        List<TerrainBlock> validTerrainBlocks = new List<TerrainBlock>(TerrainBlockNpcJobActionsDo.Count);
        foreach (TerrainBlocKNpcJobAction tbNpcJA in TerrainBlockNpcJobActionsDo)
        {
            if (IsValidStandBlock(tbNpcJA.TerrainBlock))
            {
                validTerrainBlocks.Add(tbNpcJA.TerrainBlock);
            }
        }
        if (validTerrainBlocks.Count == 0)
        {
            return null;
        }
        return validTerrainBlocks[Random.Range(0, validTerrainBlocks.Count)];
    }

    public bool IsAnyBlockAroundValidWithBlock()
    {
        foreach (TerrainBlocKNpcJobAction tbNpcJA in TerrainBlockNpcJobActionsDo)
        {
            if (IsValidStandBlock(tbNpcJA.TerrainBlock))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsValidStandBlock(TerrainBlock terrainBlock)
    {
        return terrainBlock != null && terrainBlock.IsWalkable && terrainBlock.TerrainNavLevel != null;
    }
}
