using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the navigation grid over the terrain and searches paths on it. A block gets a lowest
/// level node when it is walkable and has HUMANWALKHEIGHT free blocks above it. Nodes link to the
/// eight neighbour columns when the neighbour is at most one block higher or lower and a creature
/// fits through; diagonal steps need both side steps to be free, so corners are not cut. Connected
/// nodes share one level 1 node.
/// </summary>
public static class TerrainNavigationManager
{
    public enum TERRAINPATHSEARCHTYPE
    {
        DEFAULT,
    }

    /// <summary>
    /// The result of the last successful TryCreateValidTerrainPath. It is shared, so a caller must
    /// read it before the next search.
    /// </summary>
    public class TerrainNavPath
    {
        public List<TerrainNavLevel> TerrainNavLevelsPath = new List<TerrainNavLevel>(256);
    }

    public static TerrainNavPath TerrainPath = new TerrainNavPath();

    /// <summary>
    /// False until the grid is built for the world (world creation places trees and rocks before).
    /// </summary>
    public static bool IsCreated => terrainNavLevels.Count > 0;

    private static List<TerrainNavLevel> terrainNavLevels = new List<TerrainNavLevel>();
    private static List<TerrainNavLevel> terrainNavLevelsHigh = new List<TerrainNavLevel>();

    private static readonly Vector2Int[] DIRECTIONS = new Vector2Int[]
    {
        new Vector2Int(0, 1), new Vector2Int(1, 0), new Vector2Int(0, -1), new Vector2Int(-1, 0),
        new Vector2Int(1, 1), new Vector2Int(1, -1), new Vector2Int(-1, -1), new Vector2Int(-1, 1),
    };

    #region Create
    /// <summary>
    /// Throws away any old grid and builds it again for the whole world: nodes, links, then the
    /// connected areas.
    /// </summary>
    public static void CreateFullTerrainBlockLevels()
    {
        DestroyAll();
        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        if (terrainBlocks == null)
        {
            return;
        }

        foreach (TerrainBlock terrainBlock in terrainBlocks)
        {
            if (IsStandable(terrainBlock))
            {
                TerrainNavLevel terrainNavLevel = new TerrainNavLevel(0, terrainBlock);
                terrainBlock.TerrainNavLevel = terrainNavLevel;
                terrainNavLevels.Add(terrainNavLevel);
            }
        }

        foreach (TerrainNavLevel terrainNavLevel in terrainNavLevels)
        {
            CreateLinks(terrainNavLevel);
        }
        foreach (BuildComponentDoor buildComponentDoor in MainManager.BuildingManager.BuildComponentsDoor)
        {
            buildComponentDoor.ApplyTPNLToTerrainNavLevels(buildComponentDoor.TPNL);
        }

        CreateHighLevels();
    }

    /// <summary>
    /// Walkable, and the blocks a creature's body fills above it are air and not blocked.
    /// </summary>
    private static bool IsStandable(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || !terrainBlock.IsWalkable)
        {
            return false;
        }
        return IsFree(terrainBlock.TerrainBlockIndex, 1, Settings.HUMANWALKHEIGHT);
    }

    /// <summary>
    /// True when the blocks from yFrom to yTo above the index (both inclusive) are air or above
    /// the top of the world, and none is blocked for walking.
    /// </summary>
    private static bool IsFree(Vector3Int index, int yFrom, int yTo)
    {
        for (int y = yFrom; y <= yTo; y++)
        {
            // Above the top of the world there is no block, which counts as air.
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(new Vector3Int(index.x, index.y + y, index.z));
            if (terrainBlock != null && (terrainBlock.IsActive || IsBlockedForWalking(terrainBlock)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A tree, a rock or a built wall or fence piece marked the block blocked (an item pile marks its
    /// block too but is walked over, and a bed or a gathering point is walked into); a door's block is
    /// walked through.
    /// </summary>
    private static bool IsBlockedForWalking(TerrainBlock terrainBlock)
    {
        TerrainBlockInfoDataBase dataBase = MainManager.TerrainBlockInfoDataBase;
        return dataBase.IsBlockedTerrainBlock(terrainBlock) && (dataBase.GetEntryAsType<BuildComponentConstructionWall>(terrainBlock) != null || dataBase.GetEntryAsType<BuildComponentFence>(terrainBlock) != null
            || dataBase.GetEntryAsType<TerrainTree>(terrainBlock) != null || dataBase.GetEntryAsType<TerrainRock>(terrainBlock) != null)
            && dataBase.GetEntryAsType<BuildComponentDoor>(terrainBlock) == null;
    }

    /// <summary>
    /// The node a creature reaches stepping from a node into a neighbour column: the same height
    /// first, then one up, then one down. Going up needs room for the head above the start, going
    /// down room above the target.
    /// </summary>
    private static TerrainNavLevel GetStepTarget(TerrainNavLevel from, int dx, int dz)
    {
        Vector3Int index = from.TerrainBlockIndex;
        TerrainBlock same = TF.GetTerrainBlockAtIndex(new Vector3Int(index.x + dx, index.y, index.z + dz));
        if (same != null && same.TerrainNavLevel != null)
        {
            return same.TerrainNavLevel;
        }
        TerrainBlock up = TF.GetTerrainBlockAtIndex(new Vector3Int(index.x + dx, index.y + 1, index.z + dz));
        if (up != null && up.TerrainNavLevel != null && IsFree(index, Settings.HUMANWALKHEIGHT + 1, Settings.HUMANWALKHEIGHT + 1))
        {
            return up.TerrainNavLevel;
        }
        TerrainBlock down = TF.GetTerrainBlockAtIndex(new Vector3Int(index.x + dx, index.y - 1, index.z + dz));
        if (down != null && down.TerrainNavLevel != null && IsFree(down.TerrainBlockIndex, Settings.HUMANWALKHEIGHT + 1, Settings.HUMANWALKHEIGHT + 1))
        {
            return down.TerrainNavLevel;
        }
        return null;
    }

    private static void CreateLinks(TerrainNavLevel terrainNavLevel)
    {
        terrainNavLevel.TerrainNavLevelLinks.Clear();
        foreach (Vector2Int dir in DIRECTIONS)
        {
            TerrainNavLevel target = GetStepTarget(terrainNavLevel, dir.x, dir.y);
            if (target == null)
            {
                continue;
            }
            if (dir.x != 0 && dir.y != 0)
            {
                // Diagonal steps stay on one height and need both side steps free.
                if (target.TerrainBlockIndex.y != terrainNavLevel.TerrainBlockIndex.y
                    || GetStepTarget(terrainNavLevel, dir.x, 0) == null
                    || GetStepTarget(terrainNavLevel, 0, dir.y) == null)
                {
                    continue;
                }
            }
            terrainNavLevel.TerrainNavLevelLinks.Add(target);
        }
    }

    /// <summary>
    /// Flood fill over the links: each connected area gets one level 1 node as parent of all its
    /// nodes.
    /// </summary>
    private static void CreateHighLevels()
    {
        Queue<TerrainNavLevel> open = new Queue<TerrainNavLevel>();
        foreach (TerrainNavLevel start in terrainNavLevels)
        {
            if (start.TerrainNavLevelParent != null)
            {
                continue;
            }
            TerrainNavLevel high = new TerrainNavLevel(1, start.TerrainBlock);
            terrainNavLevelsHigh.Add(high);
            start.TerrainNavLevelParent = high;
            open.Enqueue(start);
            while (open.Count > 0)
            {
                TerrainNavLevel current = open.Dequeue();
                foreach (TerrainNavLevel link in current.TerrainNavLevelLinks)
                {
                    if (link.TerrainNavLevelParent == null)
                    {
                        link.TerrainNavLevelParent = high;
                        open.Enqueue(link);
                    }
                }
            }
        }
    }

    public static TerrainNavLevel GetHighestTerrainNavLevel(TerrainNavLevel terrainNavLevel)
    {
        if (terrainNavLevel == null)
        {
            return null;
        }
        while (terrainNavLevel.TerrainNavLevelParent != null)
        {
            terrainNavLevel = terrainNavLevel.TerrainNavLevelParent;
        }
        return terrainNavLevel;
    }

    public static void DestroyAll()
    {
        foreach (TerrainNavLevel terrainNavLevel in terrainNavLevels)
        {
            if (terrainNavLevel.TerrainBlock.TerrainNavLevel == terrainNavLevel)
            {
                terrainNavLevel.TerrainBlock.TerrainNavLevel = null;
            }
        }
        terrainNavLevels.Clear();
        terrainNavLevelsHigh.Clear();
        TerrainPath.TerrainNavLevelsPath.Clear();
    }
    #endregion Create

    #region Path
    private class SearchNode
    {
        public TerrainNavLevel TerrainNavLevel;
        public SearchNode Previous;
        public float Cost;
        public float Estimate;
        public bool IsClosed;
    }

    /// <summary>
    /// A* search from start to target over nodes the mask tpnl may enter. On success
    /// TerrainPath.TerrainNavLevelsPath holds the nodes from start to target, both included.
    /// Blocks in different areas fail at once.
    /// </summary>
    public static bool TryCreateValidTerrainPath(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockTarget, uint tpnl, TERRAINPATHSEARCHTYPE searchType)
    {
        TerrainPath.TerrainNavLevelsPath.Clear();
        if (terrainBlockStart == null || terrainBlockTarget == null)
        {
            return false;
        }
        TerrainNavLevel start = terrainBlockStart.TerrainNavLevel;
        TerrainNavLevel target = terrainBlockTarget.TerrainNavLevel;
        if (start == null || target == null || GetHighestTerrainNavLevel(start) != GetHighestTerrainNavLevel(target) || (target.TPNL & tpnl) == 0)
        {
            return false;
        }

        Dictionary<TerrainNavLevel, SearchNode> nodes = new Dictionary<TerrainNavLevel, SearchNode>();
        List<SearchNode> open = new List<SearchNode>();
        SearchNode first = new SearchNode { TerrainNavLevel = start, Cost = 0f, Estimate = Distance(start, target) };
        nodes.Add(start, first);
        open.Add(first);

        while (open.Count > 0)
        {
            SearchNode current = PopCheapest(open);
            if (current.TerrainNavLevel == target)
            {
                for (SearchNode n = current; n != null; n = n.Previous)
                {
                    TerrainPath.TerrainNavLevelsPath.Add(n.TerrainNavLevel);
                }
                TerrainPath.TerrainNavLevelsPath.Reverse();
                return true;
            }
            current.IsClosed = true;

            foreach (TerrainNavLevel link in current.TerrainNavLevel.TerrainNavLevelLinks)
            {
                if ((link.TPNL & tpnl) == 0)
                {
                    continue;
                }
                float cost = current.Cost + Distance(current.TerrainNavLevel, link);
                SearchNode next;
                if (!nodes.TryGetValue(link, out next))
                {
                    next = new SearchNode { TerrainNavLevel = link, Cost = cost, Estimate = cost + Distance(link, target), Previous = current };
                    nodes.Add(link, next);
                    open.Add(next);
                }
                else if (!next.IsClosed && cost < next.Cost)
                {
                    next.Cost = cost;
                    next.Estimate = cost + Distance(link, target);
                    next.Previous = current;
                }
            }
        }
        return false;
    }

    private static float Distance(TerrainNavLevel a, TerrainNavLevel b)
    {
        return Vector3.Distance((Vector3)a.TerrainBlockIndex, (Vector3)b.TerrainBlockIndex);
    }

    private static SearchNode PopCheapest(List<SearchNode> open)
    {
        int best = 0;
        for (int i = 1; i < open.Count; i++)
        {
            if (open[i].Estimate < open[best].Estimate)
            {
                best = i;
            }
        }
        SearchNode node = open[best];
        open[best] = open[open.Count - 1];
        open.RemoveAt(open.Count - 1);
        return node;
    }
    #endregion Path
}
