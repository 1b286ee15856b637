using System.Collections;
using UnityEngine;

/// <summary>
/// Builds the terrain of a world: the block grid from the generated TerrainMap.
/// </summary>
public class TerrainCreator : MonoBehaviour
{
    /// <summary>
    /// Under the grass top block lie this many dirt blocks, then stone down to the bottom.
    /// </summary>
    public const int DIRT_DEPTH = 3;

    /// <summary>
    /// Columns are filled in slices of this many x rows per frame.
    /// </summary>
    private const int ROWS_PER_FRAME = 16;

    /// <summary>
    /// Fills MainManager.TerrainManager.TerrainBlocks with Width x YHEIGHT x Height blocks. In each
    /// column the blocks below the map's height are solid: grass on top, dirt below it, stone under
    /// that; the rest is air. Every block exists, solid or not, so the grid has no holes.
    /// </summary>
    public IEnumerator CreateTerrainBlocksFromHeightMap(TerrainMap terrainMap)
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        terrainManager.TerrainBlocksSize = new Vector3Int(terrainMap.Width, TerrainManager.YHEIGHT, terrainMap.Height);
        terrainManager.TerrainBlocks = new TerrainBlock[terrainMap.Width, TerrainManager.YHEIGHT, terrainMap.Height];

        TerrainBlockTypeInfo grass = FindTerrainBlockTypeInfo(true, true);
        TerrainBlockTypeInfo dirt = FindTerrainBlockTypeInfo(true, false);
        TerrainBlockTypeInfo stone = FindTerrainBlockTypeInfo(false, false);
        // A missing kind falls back to the next softer one, so every solid block gets a kind.
        dirt = dirt ?? grass ?? stone;
        grass = grass ?? dirt;
        stone = stone ?? dirt;

        for (int x = 0; x < terrainMap.Width; x++)
        {
            for (int z = 0; z < terrainMap.Height; z++)
            {
                int height = Mathf.Clamp(terrainMap.HeightMap[x, z], 0, TerrainManager.YHEIGHT);
                for (int y = 0; y < TerrainManager.YHEIGHT; y++)
                {
                    TerrainBlockTypeInfo typeInfo;
                    if (y == height - 1)
                    {
                        typeInfo = grass;
                    }
                    else if (y >= height - 1 - DIRT_DEPTH)
                    {
                        typeInfo = dirt;
                    }
                    else
                    {
                        typeInfo = stone;
                    }
                    terrainManager.TerrainBlocks[x, y, z] = new TerrainBlock(new Vector3Int(x, y, z), typeInfo, y < height);
                }
            }
            if ((x + 1) % ROWS_PER_FRAME == 0)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The first registered kind with the given flags; null when there is none.
    /// </summary>
    private static TerrainBlockTypeInfo FindTerrainBlockTypeInfo(bool isGrowBlock, bool isGrassBlock)
    {
        for (int id = 0; id <= byte.MaxValue; id++)
        {
            TerrainBlockTypeInfo typeInfo = TerrainBlockManager.GetTerrainBlockTypeInfoByID((byte)id);
            if (typeInfo == null)
            {
                return null;
            }
            if (typeInfo.IsGrowBlock == isGrowBlock && typeInfo.IsGrassBlock == isGrassBlock)
            {
                return typeInfo;
            }
        }
        return null;
    }
}
