/// <summary>
/// Roof tile; its shape (BuildConstructionInfoSingle) joins the neighbouring roofs.
/// </summary>
public class BuildComponentRoof : BuildComponentConstructionFloor
{
    /// <summary>
    /// Takes the shape from the roof tiles around it and has its chunk mesh rebuilt.
    /// </summary>
    public void RecalculateMesh()
    {
        BMF.RecaluclateBuildRoofInfoSingle(ref BuildConstructionInfoSingle);
        TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);
    }
}
