/// <summary>
/// A plant marked to be cut; a planter harvests it as a direct job (NpcJobTerrainPlantHarvest).
/// </summary>
public class TerrainJobCutPlant : TerrainJobBase
{
    public TerrainPlant TerrainPlant;
}
