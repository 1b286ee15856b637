using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Terrain functions: lookups in the block and chunk grids, neighbours, block positions in the
/// world and small searches around blocks. A block's index is its world position: block (x, y, z)
/// spans x..x+1, y..y+1, z..z+1. Right is +x, front is +z, top is +y.
/// </summary>
public static class TF
{
    #region Grid
    public static TerrainBlock GetTerrainBlockAtIndex(Vector3Int index)
    {
        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        if (terrainBlocks == null
            || index.x < 0 || index.y < 0 || index.z < 0
            || index.x >= terrainBlocks.GetLength(0) || index.y >= terrainBlocks.GetLength(1) || index.z >= terrainBlocks.GetLength(2))
        {
            return null;
        }
        return terrainBlocks[index.x, index.y, index.z];
    }

    public static TerrainChunk3Y GetTerrainChunkAtIndex(Vector3Int index)
    {
        TerrainChunk3Y[,,] terrainChunks = MainManager.TerrainManager.TerrainChunks3Y;
        Vector3Int size = MainManager.TerrainManager.TerrainChunks3YSize;
        if (terrainChunks == null
            || index.x < 0 || index.y < 0 || index.z < 0
            || index.x >= size.x || index.y >= size.y || index.z >= size.z)
        {
            return null;
        }
        return terrainChunks[index.x, index.y, index.z];
    }

    /// <summary>
    /// True outside the grid and inside the hill border along the map edges, where nothing may be
    /// done.
    /// </summary>
    public static bool IsOutSideBorder(Vector3Int index)
    {
        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        if (terrainBlocks == null)
        {
            return true;
        }
        Vector3Int size = new Vector3Int(terrainBlocks.GetLength(0), terrainBlocks.GetLength(1), terrainBlocks.GetLength(2));
        return index.x < Settings.TERRAIN_HILL_BORDER || index.z < Settings.TERRAIN_HILL_BORDER
            || index.x >= size.x - Settings.TERRAIN_HILL_BORDER || index.z >= size.z - Settings.TERRAIN_HILL_BORDER
            || index.y < 0 || index.y >= size.y;
    }
    #endregion Grid

    #region Neighbours
    private static TerrainBlock GetNeighbour(TerrainBlock terrainBlock, int x, int y, int z)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        return GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + new Vector3Int(x, y, z));
    }

    public static TerrainBlock TerrainBlockTopBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 0, 1, 0); }
    public static TerrainBlock TerrainBlockBottomBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 0, -1, 0); }
    public static TerrainBlock TerrainBlockRightBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 1, 0, 0); }
    public static TerrainBlock TerrainBlockLeftBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, -1, 0, 0); }
    public static TerrainBlock TerrainBlockFrontBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 0, 0, 1); }
    public static TerrainBlock TerrainBlockBackBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 0, 0, -1); }
    public static TerrainBlock TerrainBlockRightFrontBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 1, 0, 1); }
    public static TerrainBlock TerrainBlockRightBackBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, 1, 0, -1); }
    public static TerrainBlock TerrainBlockLeftFrontBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, -1, 0, 1); }
    public static TerrainBlock TerrainBlockLeftBackBlock(TerrainBlock terrainBlock) { return GetNeighbour(terrainBlock, -1, 0, -1); }

    /// <summary>
    /// Front, right, back and left neighbours on the same height; missing ones are left out.
    /// </summary>
    public static List<TerrainBlock> GetTerrainBlocks4Direction(TerrainBlock terrainBlock)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>(4);
        AddIfNotNull(terrainBlocks, TerrainBlockFrontBlock(terrainBlock));
        AddIfNotNull(terrainBlocks, TerrainBlockRightBlock(terrainBlock));
        AddIfNotNull(terrainBlocks, TerrainBlockBackBlock(terrainBlock));
        AddIfNotNull(terrainBlocks, TerrainBlockLeftBlock(terrainBlock));
        return terrainBlocks;
    }

    /// <summary>
    /// The square of blocks on the block's own height within radius in x and z, the block itself
    /// included. Radius 1 gives up to 9 blocks.
    /// </summary>
    public static List<TerrainBlock> GetTerrainBlocksInYRadius(TerrainBlock terrainBlock, int radius)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>((2 * radius + 1) * (2 * radius + 1));
        if (terrainBlock == null)
        {
            return terrainBlocks;
        }
        for (int x = -radius; x <= radius; x++)
        {
            for (int z = -radius; z <= radius; z++)
            {
                AddIfNotNull(terrainBlocks, GetNeighbour(terrainBlock, x, 0, z));
            }
        }
        return terrainBlocks;
    }

    /// <summary>
    /// All blocks of the cube reaching radius blocks out from the block in every direction, nearest
    /// first (the block itself leads).
    /// </summary>
    public static List<TerrainBlock> GetTerrainBlocksInCubicVolume(TerrainBlock terrainBlock, int radius)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>();
        if (terrainBlock == null)
        {
            return terrainBlocks;
        }
        for (int x = -radius; x <= radius; x++)
        {
            for (int y = -radius; y <= radius; y++)
            {
                for (int z = -radius; z <= radius; z++)
                {
                    AddIfNotNull(terrainBlocks, GetNeighbour(terrainBlock, x, y, z));
                }
            }
        }
        Vector3Int center = terrainBlock.TerrainBlockIndex;
        terrainBlocks.Sort((a, b) => Vector3.SqrMagnitude((Vector3)(a.TerrainBlockIndex - center)).CompareTo(Vector3.SqrMagnitude((Vector3)(b.TerrainBlockIndex - center))));
        return terrainBlocks;
    }

    private static void AddIfNotNull(List<TerrainBlock> terrainBlocks, TerrainBlock terrainBlock)
    {
        if (terrainBlock != null)
        {
            terrainBlocks.Add(terrainBlock);
        }
    }
    #endregion Neighbours

    #region Positions
    /// <summary>
    /// The lower corner of the block in world space.
    /// </summary>
    public static Vector3 GetTerrainBlockGlobalPosition(TerrainBlock terrainBlock)
    {
        return (Vector3)terrainBlock.TerrainBlockIndex * TerrainManager.BLOCK_SIZE;
    }

    public static Vector3 GetTerrainBlockGlobalMiddlePosition(TerrainBlock terrainBlock)
    {
        return GetTerrainBlockGlobalPosition(terrainBlock) + new Vector3(0.5f, 0.5f, 0.5f) * TerrainManager.BLOCK_SIZE;
    }

    /// <summary>
    /// The middle of the block's top face, where things standing on the block are placed.
    /// </summary>
    public static Vector3 GetTerrainBlockGlobalTopMiddlePosition(TerrainBlock terrainBlock)
    {
        return GetTerrainBlockGlobalPosition(terrainBlock) + new Vector3(0.5f, 1f, 0.5f) * TerrainManager.BLOCK_SIZE;
    }

    /// <summary>
    /// The block containing the world position; null outside the grid.
    /// </summary>
    public static TerrainBlock GetTerrainBlockByGlobalPosition(Vector3 position)
    {
        return GetTerrainBlockAtIndex(new Vector3Int(
            Mathf.FloorToInt(position.x / TerrainManager.BLOCK_SIZE),
            Mathf.FloorToInt(position.y / TerrainManager.BLOCK_SIZE),
            Mathf.FloorToInt(position.z / TerrainManager.BLOCK_SIZE)));
    }

    /// <summary>
    /// The Y angle in degrees (0 = front, 90 = right) of the direction from one block to another,
    /// in 0..360. Equal x and z give 0.
    /// </summary>
    public static float GetRotationBetweenTerrainBlocks(TerrainBlock terrainBlockFrom, TerrainBlock terrainBlockTo)
    {
        if (terrainBlockFrom == null || terrainBlockTo == null)
        {
            return 0f;
        }
        Vector3 dir = (Vector3)(terrainBlockTo.TerrainBlockIndex - terrainBlockFrom.TerrainBlockIndex);
        dir.y = 0f;
        if (dir == Vector3.zero)
        {
            return 0f;
        }
        return Quaternion.LookRotation(dir, Vector3.up).eulerAngles.y;
    }
    #endregion Positions

    #region Walkable
    /// <summary>
    /// The block itself when it is walkable, otherwise the first walkable block straight below it;
    /// null when the column below has none.
    /// </summary>
    public static TerrainBlock GetWalkableTerrainBlockInYMinus(TerrainBlock terrainBlock)
    {
        TerrainBlock tb = terrainBlock;
        while (tb != null)
        {
            if (tb.IsWalkable)
            {
                return tb;
            }
            tb = TerrainBlockBottomBlock(tb);
        }
        return null;
    }

    /// <summary>
    /// For every column within the circle of radius around the block, the walkable block found
    /// going down from the block's height. The centre column comes first.
    /// </summary>
    public static List<TerrainBlock> GetWalkableTerrainBlockInRadius(TerrainBlock terrainBlock, int radius)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>();
        if (terrainBlock == null)
        {
            return terrainBlocks;
        }
        AddIfNotNull(terrainBlocks, GetWalkableTerrainBlockInYMinus(terrainBlock));
        for (int x = -radius; x <= radius; x++)
        {
            for (int z = -radius; z <= radius; z++)
            {
                if ((x == 0 && z == 0) || x * x + z * z > radius * radius)
                {
                    continue;
                }
                AddIfNotNull(terrainBlocks, GetWalkableTerrainBlockInYMinus(GetNeighbour(terrainBlock, x, 0, z)));
            }
        }
        return terrainBlocks;
    }

    /// <summary>
    /// Marks the block (the air block above an item's ground block) as blocked or free.
    /// </summary>
    public static void SetTerrainBlockBlockedByItem(TerrainBlock terrainBlock, bool isBlocked)
    {
        MainManager.TerrainBlockInfoDataBase.SetIsBlockedTerrainBlock(terrainBlock, isBlocked);
    }

    private static readonly int[] STAND_HEIGHT_STEPS = new int[] { 0, 1, -1 };

    /// <summary>
    /// For each of the eight neighbour columns of the block, the block a creature could stand on
    /// next to it: the neighbour on the same height, or one step up or down. Only blocks that are
    /// walkable and part of the navigation grid count.
    /// </summary>
    private static List<TerrainBlock> GetStandTerrainBlocksAround(TerrainBlock terrainBlock)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>(8);
        if (terrainBlock == null)
        {
            return terrainBlocks;
        }
        for (int x = -1; x <= 1; x++)
        {
            for (int z = -1; z <= 1; z++)
            {
                if (x == 0 && z == 0)
                {
                    continue;
                }
                foreach (int y in STAND_HEIGHT_STEPS)
                {
                    TerrainBlock tb = GetNeighbour(terrainBlock, x, y, z);
                    if (tb != null && tb.IsWalkable && tb.TerrainNavLevel != null)
                    {
                        terrainBlocks.Add(tb);
                        break;
                    }
                }
            }
        }
        return terrainBlocks;
    }

    /// <summary>
    /// The free block next to a tree's block where an animal defending it can stand; null when
    /// there is none.
    /// </summary>
    public static TerrainBlock GetRandomValidTerrainBlockTreeAnimalDefend(TerrainBlock terrainBlock)
    {
        List<TerrainBlock> terrainBlocks = GetStandTerrainBlocksAround(terrainBlock);
        if (terrainBlocks.Count == 0)
        {
            return null;
        }
        return terrainBlocks[Random.Range(0, terrainBlocks.Count)];
    }

    public static bool IsAnyValidTerrainBlockTreeAnimalDefend(TerrainBlock terrainBlock)
    {
        return GetStandTerrainBlocksAround(terrainBlock).Count > 0;
    }

    /// <summary>
    /// The block next to the target nearest to the creature that it can reach on a path.
    /// direction is set to the way the creature faces there, towards the target.
    /// </summary>
    public static TerrainBlock SearchTerrainBlocksAroundTerrainBlockForMoveController(MoveController moveController, TerrainBlock terrainBlockTarget, ref Vector3 direction)
    {
        return SearchTerrainBlocksAround(moveController, terrainBlockTarget, true, ref direction);
    }

    /// <summary>
    /// Like SearchTerrainBlocksAroundTerrainBlockForMoveController, but any block on the navigation
    /// grid counts, without a path search.
    /// </summary>
    public static TerrainBlock SearchTerrainBlocksAroundTerrainBlockForMoveControllerOnNav(MoveController moveController, TerrainBlock terrainBlockTarget, ref Vector3 direction)
    {
        return SearchTerrainBlocksAround(moveController, terrainBlockTarget, false, ref direction);
    }

    private static TerrainBlock SearchTerrainBlocksAround(MoveController moveController, TerrainBlock terrainBlockTarget, bool isPathCheck, ref Vector3 direction)
    {
        TerrainBlock terrainBlockStart = moveController.GetCurrentTerrainBlock();
        if (terrainBlockStart == null || terrainBlockTarget == null)
        {
            return null;
        }

        List<TerrainBlock> terrainBlocks = GetStandTerrainBlocksAround(terrainBlockTarget);
        Vector3Int start = terrainBlockStart.TerrainBlockIndex;
        terrainBlocks.Sort((a, b) => Vector3.SqrMagnitude((Vector3)(a.TerrainBlockIndex - start)).CompareTo(Vector3.SqrMagnitude((Vector3)(b.TerrainBlockIndex - start))));

        foreach (TerrainBlock tb in terrainBlocks)
        {
            if (isPathCheck && !TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, tb, moveController.TPNL))
            {
                continue;
            }
            Vector3 dir = (Vector3)(terrainBlockTarget.TerrainBlockIndex - tb.TerrainBlockIndex);
            dir.y = 0f;
            direction = dir.normalized;
            return tb;
        }
        return null;
    }
    #endregion Walkable

    #region Zones
    /// <summary>
    /// Fills terrainBlocks with the rectangle between the two blocks on the start block's height,
    /// limited to maxX by maxZ blocks from the start, and returns its size (y = 0). Blocks the
    /// filter rejects are left out; a null filter takes all.
    /// </summary>
    public static Vector3Int RecalculateTerrainBlocksZoneArea(List<TerrainBlock> terrainBlocks, TerrainBlock terrainBlockStart, TerrainBlock terrainBlockEnd, int maxX, int maxZ, System.Func<TerrainBlock, bool> filter)
    {
        terrainBlocks.Clear();
        if (terrainBlockStart == null)
        {
            return new Vector3Int(1, 0, 1);
        }
        Vector3Int start = terrainBlockStart.TerrainBlockIndex;
        Vector3Int end = terrainBlockEnd == null ? start : terrainBlockEnd.TerrainBlockIndex;

        int dx = Mathf.Clamp(end.x - start.x, -(maxX - 1), maxX - 1);
        int dz = Mathf.Clamp(end.z - start.z, -(maxZ - 1), maxZ - 1);
        int stepX = dx < 0 ? -1 : 1;
        int stepZ = dz < 0 ? -1 : 1;

        for (int x = 0; x <= Mathf.Abs(dx); x++)
        {
            for (int z = 0; z <= Mathf.Abs(dz); z++)
            {
                TerrainBlock tb = GetTerrainBlockAtIndex(new Vector3Int(start.x + x * stepX, start.y, start.z + z * stepZ));
                if (tb != null && (filter == null || filter(tb)))
                {
                    terrainBlocks.Add(tb);
                }
            }
        }
        return new Vector3Int(Mathf.Abs(dx) + 1, 0, Mathf.Abs(dz) + 1);
    }

    /// <summary>
    /// Fills terrainBlocks with a straight line from the start block towards the end block, along
    /// the axis with the larger distance (x or z; on a wall, when directionType is not TOP, also y).
    /// The line is at most maxX blocks long along x or y and maxZ along z. Returns its size.
    /// </summary>
    public static Vector3Int RecalculateTerrainBlocksZoneLine(List<TerrainBlock> terrainBlocks, TerrainBlock terrainBlockStart, TerrainBlock terrainBlockEnd, int maxX, int maxZ, BuildingManager.DIRECTION_TYPE directionType)
    {
        terrainBlocks.Clear();
        if (terrainBlockStart == null)
        {
            return new Vector3Int(1, 0, 1);
        }
        Vector3Int start = terrainBlockStart.TerrainBlockIndex;
        Vector3Int delta = terrainBlockEnd == null ? Vector3Int.zero : terrainBlockEnd.TerrainBlockIndex - start;
        if (directionType == BuildingManager.DIRECTION_TYPE.TOP)
        {
            delta.y = 0;
        }

        Vector3Int step;
        int length;
        if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x) && Mathf.Abs(delta.y) > Mathf.Abs(delta.z))
        {
            step = new Vector3Int(0, delta.y < 0 ? -1 : 1, 0);
            length = Mathf.Min(Mathf.Abs(delta.y) + 1, maxX);
        }
        else if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.z))
        {
            step = new Vector3Int(delta.x < 0 ? -1 : 1, 0, 0);
            length = Mathf.Min(Mathf.Abs(delta.x) + 1, maxX);
        }
        else
        {
            step = new Vector3Int(0, 0, delta.z < 0 ? -1 : 1);
            length = Mathf.Min(Mathf.Abs(delta.z) + 1, maxZ);
        }

        for (int i = 0; i < length; i++)
        {
            AddIfNotNull(terrainBlocks, GetTerrainBlockAtIndex(new Vector3Int(start.x + step.x * i, start.y + step.y * i, start.z + step.z * i)));
        }
        return new Vector3Int(step.x != 0 ? length : 1, step.y != 0 ? length : 0, step.z != 0 ? length : 1);
    }
    #endregion Zones
}
