using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI's view of the world map: the map the world was built from (kept on every new game and
/// load), and places where animals (and, as a last resort, new colonists) can be spawned: a random
/// walkable ground block inside the hill border that the mover's path group can enter, and the ring
/// of ground blocks along the border where visitors come from and leave to. Recent spawn places are
/// remembered, so the next spawn keeps some distance from them.
/// </summary>
public static class AIMapManager
{
    /// <summary>
    /// Columns tried before giving up on a spawn place.
    /// </summary>
    public const int MAX_SPAWN_TRIES = 64;

    /// <summary>
    /// Least distance (in blocks) from the recent spawn places, as long as a try finds one.
    /// </summary>
    public const float MIN_DISTANCE_RECENT_SPAWN = 12f;

    public const int MAX_RECENT_SPAWNS = 16;

    private static TerrainMap terrainMap;

    private static List<Vector3Int> recentSpawns = new List<Vector3Int>();

    /// <summary>
    /// Walkable ground blocks on the ring just inside the hill border, where visitors come from and
    /// leave to; made on first use after the map was set.
    /// </summary>
    private static List<TerrainBlock> terrainBlocksBorder;

    /// <summary>
    /// After the blocks of a new or loaded world were made.
    /// </summary>
    public static void ReInitAlways(TerrainMap map)
    {
        terrainMap = map;
        terrainBlocksBorder = null;
    }

    /// <summary>
    /// A new world starts without spawn places.
    /// </summary>
    public static void ReInitStartNewGame(TerrainMap map)
    {
        terrainMap = map;
        terrainBlocksBorder = null;
        recentSpawns.Clear();
    }

    /// <summary>
    /// After a load: the spawn places of the old session mean nothing here, and the map is the one
    /// the world was rebuilt from.
    /// </summary>
    public static void InitAfterLoad()
    {
        if (terrainMap == null)
        {
            terrainMap = TerrainMap.Current;
        }
        terrainBlocksBorder = null;
        recentSpawns.Clear();
    }

    /// <summary>
    /// The walkable ground blocks of the ring just inside the hill border (empty without a map).
    /// The blocks only exist once the world is built, so the ring is made on first use (and again
    /// while it is empty). Whether a block can be reached is checked where it is used.
    /// </summary>
    public static List<TerrainBlock> GetTerrainBlocksBorder()
    {
        if (terrainMap == null)
        {
            terrainMap = TerrainMap.Current;
        }
        if (terrainBlocksBorder != null && terrainBlocksBorder.Count > 0)
        {
            return terrainBlocksBorder;
        }

        terrainBlocksBorder = new List<TerrainBlock>();
        if (terrainMap == null)
        {
            return terrainBlocksBorder;
        }

        int b = Settings.TERRAIN_HILL_BORDER;
        int xMax = terrainMap.Width - 1 - b;
        int zMax = terrainMap.Height - 1 - b;
        for (int x = b; x <= xMax; x++)
        {
            for (int z = b; z <= zMax; z++)
            {
                if (x != b && x != xMax && z != b && z != zMax)
                {
                    continue;
                }

                TerrainBlock terrainBlock = GetGroundBlock(x, z);
                if (terrainBlock != null)
                {
                    terrainBlocksBorder.Add(terrainBlock);
                }
            }
        }
        return terrainBlocksBorder;
    }

    /// <summary>
    /// A random walkable ground block inside the border that tpnl may enter, away from the recent
    /// spawn places when one such is found; null when no try found a block.
    /// </summary>
    public static TerrainBlock GetValidTerrainBlockForAnimalSpawn(uint tpnl)
    {
        if (terrainMap == null)
        {
            terrainMap = TerrainMap.Current;
        }
        if (terrainMap == null)
        {
            return null;
        }

        TerrainBlock fallback = null;
        for (int i = 0; i < MAX_SPAWN_TRIES; i++)
        {
            int x = TRandom.Range(0, terrainMap.Width);
            int z = TRandom.Range(0, terrainMap.Height);

            TerrainBlock terrainBlock = GetGroundBlock(x, z);
            if (terrainBlock == null || terrainBlock.TerrainNavLevel == null || (terrainBlock.TerrainNavLevel.TPNL & tpnl) == 0)
            {
                continue;
            }

            if (TF.IsOutSideBorder(terrainBlock.TerrainBlockIndex))
            {
                continue;
            }

            if (IsNearRecentSpawn(terrainBlock.TerrainBlockIndex))
            {
                if (fallback == null)
                {
                    fallback = terrainBlock;
                }
                continue;
            }

            AddRecentSpawn(terrainBlock.TerrainBlockIndex);
            return terrainBlock;
        }

        if (fallback != null)
        {
            AddRecentSpawn(fallback.TerrainBlockIndex);
        }
        return fallback;
    }

    /// <summary>
    /// The walkable block on the ground of the column (the top block or the one above it).
    /// </summary>
    private static TerrainBlock GetGroundBlock(int x, int z)
    {
        int y = terrainMap.HeightMap[x, z];
        TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(new Vector3Int(x, y, z));
        if (terrainBlock == null)
        {
            terrainBlock = TF.GetTerrainBlockAtIndex(new Vector3Int(x, y - 1, z));
        }
        return TF.GetWalkableTerrainBlockInYMinus(terrainBlock);
    }

    private static bool IsNearRecentSpawn(Vector3Int index)
    {
        foreach (Vector3Int recent in recentSpawns)
        {
            if (Vector3.Distance((Vector3)recent, (Vector3)index) < MIN_DISTANCE_RECENT_SPAWN)
            {
                return true;
            }
        }
        return false;
    }

    private static void AddRecentSpawn(Vector3Int index)
    {
        recentSpawns.Add(index);
        if (recentSpawns.Count > MAX_RECENT_SPAWNS)
        {
            recentSpawns.RemoveAt(0);
        }
    }
}
