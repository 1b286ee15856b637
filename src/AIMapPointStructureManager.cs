using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start points of the map (AIMapPointStart): every SPACING blocks along the border ring of
/// AIMapManager one point, facing the middle of the map. Trees and rocks may not be placed within
/// KEEP_FREE_RANGE of a point. When a tree or rock comes or goes at a block, the points near it are
/// marked, and ExecuteUpdate checks them again. The points are made on first use once the world
/// exists (and again while there are none), and again for each new world.
/// </summary>
public static class AIMapPointStructureManager
{
    public const int SPACING = 8;

    public const float KEEP_FREE_RANGE = 2.5f;

    private static Dictionary<TerrainBlock, AIMapPointStart> aiMapPointsStart;

    private static List<AIMapPointStart> pointsToRecheck = new List<AIMapPointStart>();

    private static TerrainMap terrainMapPoints;

    /// <summary>
    /// The start points by their block.
    /// </summary>
    public static Dictionary<TerrainBlock, AIMapPointStart> AIMapPointsStart
    {
        get
        {
            if (aiMapPointsStart == null || aiMapPointsStart.Count == 0 || terrainMapPoints != TerrainMap.Current)
            {
                CreatePoints();
            }
            return aiMapPointsStart;
        }
    }

    private static void CreatePoints()
    {
        aiMapPointsStart = new Dictionary<TerrainBlock, AIMapPointStart>();
        pointsToRecheck.Clear();
        terrainMapPoints = TerrainMap.Current;
        if (terrainMapPoints == null)
        {
            return;
        }

        Vector3 middle = new Vector3(terrainMapPoints.Width * 0.5f, 0f, terrainMapPoints.Height * 0.5f);
        List<TerrainBlock> border = AIMapManager.GetTerrainBlocksBorder();
        for (int i = 0; i < border.Count; i += SPACING)
        {
            TerrainBlock terrainBlock = border[i];
            Vector3 position = (Vector3)terrainBlock.TerrainBlockIndex;
            Vector3 lookDirection = new Vector3(middle.x - position.x, 0f, middle.z - position.z).normalized;

            aiMapPointsStart[terrainBlock] = new AIMapPointStart
            {
                TerrainBlock = terrainBlock,
                LookDirection = lookDirection,
                IsValid = terrainBlock.IsWalkable
            };
        }
    }

    /// <summary>
    /// The start points that can be walked at the moment.
    /// </summary>
    public static List<AIMapPointStart> GetValidAIMapPointsStart()
    {
        List<AIMapPointStart> list = new List<AIMapPointStart>();
        foreach (KeyValuePair<TerrainBlock, AIMapPointStart> kvp in AIMapPointsStart)
        {
            if (kvp.Value.IsValid)
            {
                list.Add(kvp.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// True within KEEP_FREE_RANGE of a start point (only the horizontal distance counts).
    /// </summary>
    public static bool IsBlockedByAIMapPoint(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return false;
        }

        foreach (KeyValuePair<TerrainBlock, AIMapPointStart> kvp in AIMapPointsStart)
        {
            if (GetDistanceXZ(kvp.Key, terrainBlock) <= KEEP_FREE_RANGE)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Something came or went at the block: the points near it are checked at the next
    /// ExecuteUpdate.
    /// </summary>
    public static void RecalculateOnTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return;
        }

        foreach (KeyValuePair<TerrainBlock, AIMapPointStart> kvp in AIMapPointsStart)
        {
            if (GetDistanceXZ(kvp.Key, terrainBlock) <= KEEP_FREE_RANGE && !pointsToRecheck.Contains(kvp.Value))
            {
                pointsToRecheck.Add(kvp.Value);
            }
        }
    }

    /// <summary>
    /// The marked points are valid again when their block can be walked.
    /// </summary>
    public static void ExecuteUpdate()
    {
        foreach (AIMapPointStart point in pointsToRecheck)
        {
            point.IsValid = point.TerrainBlock != null && point.TerrainBlock.IsWalkable && point.TerrainBlock.TerrainNavLevel != null;
        }
        pointsToRecheck.Clear();
    }

    private static float GetDistanceXZ(TerrainBlock a, TerrainBlock b)
    {
        Vector3Int ia = a.TerrainBlockIndex;
        Vector3Int ib = b.TerrainBlockIndex;
        float dx = ia.x - ib.x;
        float dz = ia.z - ib.z;
        return Mathf.Sqrt(dx * dx + dz * dz);
    }
}
