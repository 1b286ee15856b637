using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shape helpers of fences and fence gates: filling their shape info from the component, working
/// out on which sides they join a neighbour (a fence plank closes towards a fence, stays open
/// towards a gate), rebuilding the neighbours when a piece comes or goes, and finding where a
/// worker stands to build one.
/// </summary>
public static class BuildModeFence
{
    /// <summary>
    /// Front, right, back and left of a piece turned by 0 degrees.
    /// </summary>
    private static readonly Vector3Int DIRECTION_F = new Vector3Int(0, 0, 1);
    private static readonly Vector3Int DIRECTION_R = new Vector3Int(1, 0, 0);
    private static readonly Vector3Int DIRECTION_B = new Vector3Int(0, 0, -1);
    private static readonly Vector3Int DIRECTION_L = new Vector3Int(-1, 0, 0);

    private static readonly Vector3Int[] NEIGHBOURS4 = { DIRECTION_F, DIRECTION_R, DIRECTION_B, DIRECTION_L };

    public static void SetUpBuildModeInfoFenceSingle(ref BuildFenceInfoSingle info, BuildComponentBase buildComponentBase)
    {
        info.TerrainBlock = buildComponentBase.TerrainBlock;
        info.RotationType = buildComponentBase.RotationType;
        info.IsPre = buildComponentBase is BuildComponentPre;
    }

    public static void SetUpBuildModeInfoFenceDoorSingle(ref BuildFenceDoorInfoSingle info, BuildComponentBase buildComponentBase)
    {
        info.TerrainBlock = buildComponentBase.TerrainBlock;
        info.RotationType = buildComponentBase.RotationType;
        info.IsPre = buildComponentBase is BuildComponentPre;
    }

    /// <summary>
    /// The four sides of a fence, in its own frame: CLOSED towards a fence, OPEN towards a fence
    /// gate, NULL towards anything else.
    /// </summary>
    public static void RecaluclateBuildFenceInfoSingle(ref BuildFenceInfoSingle info, ItemBuildComponent itemBuildComponent)
    {
        FenceConnectorInfo connectors = new FenceConnectorInfo();
        if (info.TerrainBlock != null)
        {
            connectors.ConnectorF = (BuildComponentFence.F_CONNECTOR_TYPE)(int)GetConnectorType(info.TerrainBlock, DIRECTION_F, info.RotationType);
            connectors.ConnectorR = (BuildComponentFence.F_CONNECTOR_TYPE)(int)GetConnectorType(info.TerrainBlock, DIRECTION_R, info.RotationType);
            connectors.ConnectorB = (BuildComponentFence.F_CONNECTOR_TYPE)(int)GetConnectorType(info.TerrainBlock, DIRECTION_B, info.RotationType);
            connectors.ConnectorL = (BuildComponentFence.F_CONNECTOR_TYPE)(int)GetConnectorType(info.TerrainBlock, DIRECTION_L, info.RotationType);
        }
        info.FenceConnectorInfo = connectors;
    }

    /// <summary>
    /// The left and right side sections of a gate, in its own frame, joined as a fence's sides
    /// are.
    /// </summary>
    public static void RecaluclateFenceDoor(ref BuildFenceDoorInfoSingle info)
    {
        if (info.TerrainBlock == null)
        {
            info.ConnectorL = BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL;
            info.ConnectorR = BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL;
            return;
        }
        info.ConnectorL = GetConnectorType(info.TerrainBlock, DIRECTION_L, info.RotationType);
        info.ConnectorR = GetConnectorType(info.TerrainBlock, DIRECTION_R, info.RotationType);
    }

    private static BuildComponentFenceDoor.F_CONNECTOR_TYPE GetConnectorType(TerrainBlock terrainBlock, Vector3Int localDirection, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        Vector3Int direction = BuildingManager.GetRotatetTerrainBlockIndex(localDirection, rotationType);
        TerrainBlock neighbour = TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + direction);
        if (neighbour == null || MainManager.TerrainBlockInfoDataBase == null)
        {
            return BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL;
        }
        if (MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentFenceDoor>(neighbour) != null)
        {
            return BuildComponentFenceDoor.F_CONNECTOR_TYPE.OPEN;
        }
        if (MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentFence>(neighbour) != null)
        {
            return BuildComponentFenceDoor.F_CONNECTOR_TYPE.CLOSED;
        }
        return BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL;
    }

    /// <summary>
    /// The fences and gates beside the block rebuild their shape (a piece came or went).
    /// </summary>
    public static void RecalculateNeighbourFenceMeshes(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || MainManager.TerrainBlockInfoDataBase == null)
        {
            return;
        }
        foreach (Vector3Int direction in NEIGHBOURS4)
        {
            TerrainBlock neighbour = TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + direction);
            if (neighbour == null)
            {
                continue;
            }
            BuildComponentFenceDoor fenceDoor = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentFenceDoor>(neighbour);
            if (fenceDoor != null && !BMF.IsBCDestroyed(fenceDoor))
            {
                fenceDoor.RecalculateMesh();
                continue;
            }
            BuildComponentFence fence = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentFence>(neighbour);
            if (fence != null && !BMF.IsBCDestroyed(fence))
            {
                fence.RecalculateMesh();
            }
        }
    }

    /// <summary>
    /// Where a worker stands to build the fence: a walkable block beside it (or the one below that,
    /// on a slope), reachable from the start; the nearest one wins. endRotation points from there
    /// to the fence.
    /// </summary>
    public static TerrainBlock TryGetTerrainBlockSourounding(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockFence, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
    {
        if (terrainBlockStart == null || terrainBlockFence == null)
        {
            return null;
        }
        TerrainBlock best = null;
        int bestDistance = int.MaxValue;
        Vector3Int origin = terrainBlockFence.TerrainBlockIndex;
        foreach (Vector3Int direction in NEIGHBOURS4)
        {
            for (int down = 0; down <= 1; down++)
            {
                TerrainBlock ground = TF.GetTerrainBlockAtIndex(new Vector3Int(origin.x + direction.x, origin.y - down, origin.z + direction.z));
                if (ground == null || !ground.IsWalkable)
                {
                    continue;
                }
                if (invalidTerrainNavLevels != null && ground.TerrainNavLevel != null)
                {
                    TerrainNavLevel highest = TerrainNavigationManager.GetHighestTerrainNavLevel(ground.TerrainNavLevel);
                    if (highest != null && invalidTerrainNavLevels.Contains(highest))
                    {
                        continue;
                    }
                }
                Vector3Int d = ground.TerrainBlockIndex - terrainBlockStart.TerrainBlockIndex;
                int distance = d.x * d.x + d.y * d.y + d.z * d.z;
                if (distance >= bestDistance)
                {
                    continue;
                }
                if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, ground, tpnl))
                {
                    if (invalidTerrainNavLevels != null && ground.TerrainNavLevel != null)
                    {
                        TerrainNavLevel highest = TerrainNavigationManager.GetHighestTerrainNavLevel(ground.TerrainNavLevel);
                        if (highest != null)
                        {
                            invalidTerrainNavLevels.Add(highest);
                        }
                    }
                    continue;
                }
                best = ground;
                bestDistance = distance;
                break;
            }
        }
        if (best != null)
        {
            Vector3 towards = new Vector3(origin.x - best.TerrainBlockIndex.x, 0f, origin.z - best.TerrainBlockIndex.z);
            endRotation = towards == Vector3.zero ? Vector3.forward : towards.normalized;
        }
        return best;
    }
}
