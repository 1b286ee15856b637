using UnityEngine;

/// <summary>
/// One cell of the world grid, held in MainManager.TerrainManager.TerrainBlocks at
/// TerrainBlockIndex. An active block is solid ground of its TerrainBlockTypeInfo; an inactive
/// block is air. The chunk and the navigation level are linked in after creation.
/// </summary>
public class TerrainBlock
{
    /// <summary>
    /// A block texture repeats over this many blocks in x and z, so neighbouring blocks show
    /// different parts of it instead of the same tile again and again.
    /// </summary>
    public const int UV_TILE_COUNT = 4;

    /// <summary>
    /// Inset from each edge of a tile, as part of the full texture, so bilinear filtering does not
    /// pick up texels of the neighbouring tile.
    /// </summary>
    public const float UV_BORDER = 1f / 512f;

    /// <summary>
    /// The four face corners (in the winding 0-1-2-3 of a quad) for each tile position
    /// [x % UV_TILE_COUNT, z % UV_TILE_COUNT]. Filled by ResizeTerrainBlockUVS, read by the mesh
    /// creation of the chunks.
    /// </summary>
    public static Vector2[,][] UVS = new Vector2[0, 0][];

    public Vector3Int TerrainBlockIndex;
    public TerrainBlockTypeInfo TerrainBlockTypeInfo;
    public bool IsActive;

    public TerrainChunk3Y TerrainChunk3Y;
    public TerrainNavLevel TerrainNavLevel;

    /// <summary>
    /// The cave layer this block was last seen in; zero or below means not set yet.
    /// </summary>
    public int CaveTransparentLayer;

    public TerrainBlock(Vector3Int terrainBlockIndex, TerrainBlockTypeInfo terrainBlockTypeInfo, bool isActive)
    {
        TerrainBlockIndex = terrainBlockIndex;
        TerrainBlockTypeInfo = terrainBlockTypeInfo;
        IsActive = isActive;
    }

    /// <summary>
    /// A block can be walked on when it is solid and the block above it is air or outside the top
    /// of the world.
    /// </summary>
    public bool IsWalkable
    {
        get
        {
            if (!IsActive)
            {
                return false;
            }

            TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager == null ? null : MainManager.TerrainManager.TerrainBlocks;
            if (terrainBlocks == null)
            {
                return true;
            }

            int yAbove = TerrainBlockIndex.y + 1;
            if (yAbove >= terrainBlocks.GetLength(1))
            {
                return true;
            }

            TerrainBlock terrainBlockAbove = terrainBlocks[TerrainBlockIndex.x, yAbove, TerrainBlockIndex.z];
            return terrainBlockAbove == null || !terrainBlockAbove.IsActive;
        }
    }

    /// <summary>
    /// Rebuilds the UV table: each tile position gets 1 / UV_TILE_COUNT of the texture in both
    /// directions, shrunk by UV_BORDER on every side. Runs once at start, before any chunk mesh is
    /// created.
    /// </summary>
    public static void ResizeTerrainBlockUVS()
    {
        UVS = new Vector2[UV_TILE_COUNT, UV_TILE_COUNT][];
        float tileSize = 1f / UV_TILE_COUNT;

        for (int x = 0; x < UV_TILE_COUNT; x++)
        {
            for (int z = 0; z < UV_TILE_COUNT; z++)
            {
                float uMin = x * tileSize + UV_BORDER;
                float uMax = (x + 1) * tileSize - UV_BORDER;
                float vMin = z * tileSize + UV_BORDER;
                float vMax = (z + 1) * tileSize - UV_BORDER;

                // Same corner order as the unit quad used for terrain zones.
                UVS[x, z] = new Vector2[]
                {
                    new Vector2(uMax, vMax),
                    new Vector2(uMax, vMin),
                    new Vector2(uMin, vMin),
                    new Vector2(uMin, vMax),
                };
            }
        }
    }
}
