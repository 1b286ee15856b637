using System.Collections.Generic;

/// <summary>
/// Where grass has been taken away from grass blocks: under build components such as power cables,
/// under plant zones and where creatures dig. A block listed here carries no grass; the chunk
/// of a changed block is queued with TerrainMeshChunkRecreator so its grass is counted again.
/// </summary>
public static class TerrainGrassManager
{
    private static HashSet<TerrainBlock> terrainBlocksGrassRemoved = new HashSet<TerrainBlock>();

    public static void Init()
    {
        terrainBlocksGrassRemoved.Clear();
    }

    public static void DestroyAll()
    {
        terrainBlocksGrassRemoved.Clear();
    }

    /// <summary>
    /// True when grass was taken away from the block.
    /// </summary>
    public static bool IsTerrainGrassRemoved(TerrainBlock terrainBlock)
    {
        return terrainBlock != null && terrainBlocksGrassRemoved.Contains(terrainBlock);
    }

    /// <summary>
    /// Takes the grass away from the block (something was put on it).
    /// </summary>
    public static void TryRemoveTerrainGrassBuildComponent(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || !terrainBlocksGrassRemoved.Add(terrainBlock))
        {
            return;
        }
        TerrainMeshChunkRecreator.TryAddTerrainChunkToRecreate(terrainBlock.TerrainChunk3Y);
    }

    /// <summary>
    /// Lets grass grow on the block again (what stood on it is gone).
    /// </summary>
    public static void TryAddTerrainGrassBuildComponent(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || !terrainBlocksGrassRemoved.Remove(terrainBlock))
        {
            return;
        }
        TerrainMeshChunkRecreator.TryAddTerrainChunkToRecreate(terrainBlock.TerrainChunk3Y);
    }

    /// <summary>
    /// A power cable lying on the ground takes away the grass of the block it rests on while it is
    /// built (isBuilt) and gives it back when it is removed. Cables up a wall do not touch grass.
    /// </summary>
    public static void TryUpdateGrassFromPowerCable(BuildPowerCableInfoSingle buildPowerCableInfoSingle, bool isBuilt)
    {
        if (buildPowerCableInfoSingle.TerrainBlock == null || buildPowerCableInfoSingle.Type == BuildComponentPowerCable.TYPE.WALLUP)
        {
            return;
        }
        // The grass is on the solid block the cable lies on: its own block when that is solid,
        // else the block below it.
        TerrainBlock terrainBlockGround = buildPowerCableInfoSingle.TerrainBlock.IsActive ? buildPowerCableInfoSingle.TerrainBlock : TF.TerrainBlockBottomBlock(buildPowerCableInfoSingle.TerrainBlock);
        if (terrainBlockGround == null || !terrainBlockGround.IsActive)
        {
            return;
        }
        if (isBuilt)
        {
            TryRemoveTerrainGrassBuildComponent(terrainBlockGround);
        }
        else
        {
            TryAddTerrainGrassBuildComponent(terrainBlockGround);
        }
    }
}
