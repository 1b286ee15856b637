using System.Collections.Generic;

/// <summary>
/// All rocks of one rock item inside one TerrainChunk3Y, keyed by the block each rock lies on.
/// The chunk keeps one of these per item in TerrainChunkRocksDict.
/// </summary>
public class TerrainChunkItemTerrainRocks
{
    public ItemTerrainRock ItemTerrainRock;
    public Dictionary<TerrainBlock, TerrainRock> TerrainRocks = new Dictionary<TerrainBlock, TerrainRock>();

    public TerrainChunkItemTerrainRocks(ItemTerrainRock itemTerrainRock)
    {
        ItemTerrainRock = itemTerrainRock;
    }
}
