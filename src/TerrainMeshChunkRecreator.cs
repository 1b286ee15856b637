using System.Collections.Generic;

/// <summary>
/// Collects the chunks whose meshes must be rebuilt after something on their blocks changed (a
/// fence or power cable built or removed, grass taken away or grown back) and rebuilds each of
/// them once when ExecuteTerrainChunkRecreation runs, however many changes touched it.
/// </summary>
public static class TerrainMeshChunkRecreator
{
    private static HashSet<TerrainChunk3Y> terrainChunksToRecreate = new HashSet<TerrainChunk3Y>();

    /// <summary>
    /// Queues the chunk of the component's block.
    /// </summary>
    public static void TryAddMeshChunkToRecreate(BuildComponentBase buildComponentBase)
    {
        if (buildComponentBase == null || buildComponentBase.TerrainBlock == null)
        {
            return;
        }
        TryAddTerrainChunkToRecreate(buildComponentBase.TerrainBlock.TerrainChunk3Y);
    }

    public static void TryAddTerrainChunkToRecreate(TerrainChunk3Y terrainChunk)
    {
        if (terrainChunk != null)
        {
            terrainChunksToRecreate.Add(terrainChunk);
        }
    }

    /// <summary>
    /// Rebuilds every queued chunk (block mesh and grass count) and empties the queue. Chunks
    /// destroyed in the meantime are skipped.
    /// </summary>
    public static void ExecuteTerrainChunkRecreation()
    {
        if (terrainChunksToRecreate.Count == 0)
        {
            return;
        }
        List<TerrainChunk3Y> terrainChunks = new List<TerrainChunk3Y>(terrainChunksToRecreate);
        terrainChunksToRecreate.Clear();
        foreach (TerrainChunk3Y terrainChunk in terrainChunks)
        {
            if (terrainChunk == null)
            {
                continue;
            }
            terrainChunk.ReCreateTerrainBlocksOnly();
        }
    }

    public static void DestroyAll()
    {
        terrainChunksToRecreate.Clear();
    }
}
