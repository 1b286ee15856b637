using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds places for creatures to walk to on the navigation grid (TerrainNavLevel links of the
/// lowest level): a random reachable block around a start, a block away from a danger, or the
/// nearest block that passes a check. A range is the number of steps from the start. Only nodes
/// whose TPNL shares a bit with the mover's are entered. A block handed out as a target is kept as
/// a used path end for a short while (END_RESERVE_TIME), so creatures searching at the same time
/// spread over different blocks.
/// </summary>
public static class AIPathManager
{
    /// <summary>
    /// Game time (ms) a handed out target stays a used path end.
    /// </summary>
    public const long END_RESERVE_TIME = 10000L;

    /// <summary>
    /// The path ends handed out lately, with the game time their reservation ends.
    /// </summary>
    public static Dictionary<TerrainBlock, long> UsedTerraniPathEnds = new Dictionary<TerrainBlock, long>();

    /// <summary>
    /// How many path ends were handed out since the start.
    /// </summary>
    private static int countEndsAll;

    private static List<TerrainBlock> terrainBlocksFound = new List<TerrainBlock>();
    private static List<int> stepsFound = new List<int>();
    private static Queue<TerrainNavLevel> queue = new Queue<TerrainNavLevel>();
    private static Dictionary<TerrainNavLevel, int> visited = new Dictionary<TerrainNavLevel, int>();
    private static List<TerrainBlock> terrainBlocksExpired = new List<TerrainBlock>();

    public static int GetAllEnds()
    {
        return countEndsAll;
    }

    public static bool IsTerrainPathEndUsed(TerrainBlock terrainBlock)
    {
        long timeStampEnd;
        if (terrainBlock == null || !UsedTerraniPathEnds.TryGetValue(terrainBlock, out timeStampEnd))
        {
            return false;
        }

        if (timeStampEnd < NTTimeManager.NTTimeGame)
        {
            UsedTerraniPathEnds.Remove(terrainBlock);
            return false;
        }
        return true;
    }

    private static void ReservePathEnd(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return;
        }

        long timeStamp = NTTimeManager.NTTimeGame;

        terrainBlocksExpired.Clear();
        foreach (KeyValuePair<TerrainBlock, long> kvp in UsedTerraniPathEnds)
        {
            if (kvp.Value < timeStamp)
            {
                terrainBlocksExpired.Add(kvp.Key);
            }
        }
        foreach (TerrainBlock t in terrainBlocksExpired)
        {
            UsedTerraniPathEnds.Remove(t);
        }
        terrainBlocksExpired.Clear();

        UsedTerraniPathEnds[terrainBlock] = timeStamp + END_RESERVE_TIME;
        countEndsAll++;
    }

    public static void DestroyAll()
    {
        UsedTerraniPathEnds.Clear();
        countEndsAll = 0;
    }

    // ---------------------------------------------------------------- search

    private static bool IsNavLevelValid(TerrainNavLevel navLevel, uint tpnl)
    {
        return navLevel != null && navLevel.TerrainBlock != null && (navLevel.TPNL & tpnl) != 0;
    }

    /// <summary>
    /// Walks the grid from the start up to range steps and keeps every block reached (the start
    /// with 0 steps) in terrainBlocksFound and its steps in stepsFound, nearest first.
    /// </summary>
    private static void CollectReachable(TerrainBlock terrainBlockStart, uint tpnl, int range, ICollection<TerrainBlock> blockedPathBlocks)
    {
        terrainBlocksFound.Clear();
        stepsFound.Clear();
        queue.Clear();
        visited.Clear();

        if (terrainBlockStart == null || !IsNavLevelValid(terrainBlockStart.TerrainNavLevel, tpnl))
        {
            return;
        }

        queue.Enqueue(terrainBlockStart.TerrainNavLevel);
        visited.Add(terrainBlockStart.TerrainNavLevel, 0);

        while (queue.Count > 0)
        {
            TerrainNavLevel navLevel = queue.Dequeue();
            int steps = visited[navLevel];

            terrainBlocksFound.Add(navLevel.TerrainBlock);
            stepsFound.Add(steps);

            if (steps >= range)
            {
                continue;
            }

            foreach (TerrainNavLevel link in navLevel.TerrainNavLevelLinks)
            {
                if (visited.ContainsKey(link) || !IsNavLevelValid(link, tpnl))
                {
                    continue;
                }

                if (blockedPathBlocks != null && blockedPathBlocks.Contains(link.TerrainBlock))
                {
                    continue;
                }

                visited.Add(link, steps + 1);
                queue.Enqueue(link);
            }
        }

        queue.Clear();
        visited.Clear();
    }

    /// <summary>
    /// A random reachable block within range of the start, other than the start and not a used
    /// path end; the start when no other block is free (null when the start cannot be walked).
    /// </summary>
    public static bool SearchNewTargetTerrainPath(TerrainBlock terrainBlockStart, out TerrainBlock terrainBlockTarget, uint tpnl, int range, List<TerrainBlock> blockedPathBlocks)
    {
        terrainBlockTarget = SearchNewTargetTerrainPathInternal(terrainBlockStart, tpnl, range, blockedPathBlocks);
        return terrainBlockTarget != null;
    }

    /// <summary>
    /// As the out form; the target is only replaced when a block was found.
    /// </summary>
    public static bool SearchNewTargetTerrainPath(TerrainBlock terrainBlockStart, ref TerrainBlock terrainBlockTarget, uint tpnl, int range, HashSet<TerrainBlock> blockedPathBlocks = null)
    {
        TerrainBlock found = SearchNewTargetTerrainPathInternal(terrainBlockStart, tpnl, range, blockedPathBlocks);
        if (found == null)
        {
            return false;
        }

        terrainBlockTarget = found;
        return true;
    }

    public static TerrainBlock SearchNewTargetTerrainPath(TerrainBlock terrainBlockStart, uint tpnl, int range)
    {
        return SearchNewTargetTerrainPathInternal(terrainBlockStart, tpnl, range, null);
    }

    private static TerrainBlock SearchNewTargetTerrainPathInternal(TerrainBlock terrainBlockStart, uint tpnl, int range, ICollection<TerrainBlock> blockedPathBlocks)
    {
        CollectReachable(terrainBlockStart, tpnl, range, blockedPathBlocks);
        if (terrainBlocksFound.Count == 0)
        {
            return null;
        }

        List<TerrainBlock> candidates = new List<TerrainBlock>();
        for (int i = 0; i < terrainBlocksFound.Count; i++)
        {
            if (stepsFound[i] > 0 && !IsTerrainPathEndUsed(terrainBlocksFound[i]))
            {
                candidates.Add(terrainBlocksFound[i]);
            }
        }

        TerrainBlock target = candidates.Count == 0 ? terrainBlockStart : TRandom.GetRandomValueOfList(candidates);
        ReservePathEnd(target);
        return target;
    }

    /// <summary>
    /// The reachable block within range that lies farthest from the danger; false when none lies
    /// farther than the current block.
    /// </summary>
    public static bool SearchFleeingPath(TerrainBlock terrainBlockCurrent, out TerrainBlock terrainBlockTarget, TerrainBlock terrainBlockFleeingFrom, uint tpnl, int range, List<TerrainBlock> blockedPathBlocks)
    {
        terrainBlockTarget = null;
        if (terrainBlockCurrent == null)
        {
            return false;
        }

        CollectReachable(terrainBlockCurrent, tpnl, range, blockedPathBlocks);

        Vector3 from = terrainBlockFleeingFrom == null ? (Vector3)terrainBlockCurrent.TerrainBlockIndex : (Vector3)terrainBlockFleeingFrom.TerrainBlockIndex;
        float distanceBest = ((Vector3)terrainBlockCurrent.TerrainBlockIndex - from).sqrMagnitude;

        for (int i = 0; i < terrainBlocksFound.Count; i++)
        {
            if (stepsFound[i] == 0 || IsTerrainPathEndUsed(terrainBlocksFound[i]))
            {
                continue;
            }

            float distance = ((Vector3)terrainBlocksFound[i].TerrainBlockIndex - from).sqrMagnitude;
            if (distance > distanceBest)
            {
                distanceBest = distance;
                terrainBlockTarget = terrainBlocksFound[i];
            }
        }

        if (terrainBlockTarget == null)
        {
            return false;
        }

        ReservePathEnd(terrainBlockTarget);
        return true;
    }

    /// <summary>
    /// The nearest reachable block within range (fewest steps) for which isValid(block, ownerID)
    /// holds; the start itself only counts when isStartValid. Null when there is none.
    /// </summary>
    public static TerrainBlock GetFirstTerrainBlockWithValidFunction(TerrainBlock terrainBlockStart, uint tpnl, int range, Func<TerrainBlock, int, bool> isValid, int ownerID, bool isStartValid)
    {
        CollectReachable(terrainBlockStart, tpnl, range, null);

        for (int i = 0; i < terrainBlocksFound.Count; i++)
        {
            if (stepsFound[i] == 0 && !isStartValid)
            {
                continue;
            }

            if (isValid(terrainBlocksFound[i], ownerID))
            {
                return terrainBlocksFound[i];
            }
        }
        return null;
    }
}
