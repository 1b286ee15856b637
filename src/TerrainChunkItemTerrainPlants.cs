using System.Collections.Generic;

/// <summary>
/// All plants of one plant item inside one TerrainChunk3Y, keyed by the block each plant grows on.
/// The chunk keeps one of these per item in TerrainChunkPlantsDict.
/// </summary>
public class TerrainChunkItemTerrainPlants
{
    public ItemTerrainPlant ItemTerrainPlant;
    public Dictionary<TerrainBlock, TerrainPlant> TerrainPlants = new Dictionary<TerrainBlock, TerrainPlant>();

    public TerrainChunkItemTerrainPlants(ItemTerrainPlant itemTerrainPlant)
    {
        ItemTerrainPlant = itemTerrainPlant;
    }
}
