/// <summary>
/// Blueprint of a power cable piece. Its shape joins the neighbouring cables and cable blueprints
/// like a finished cable's; the blueprints of a chunk are drawn together
/// (BuildComponentChunkPrePowerCable).
/// </summary>
public class BuildComponentPrePowerCable : BuildComponentPre
{
    public BuildPowerCableInfoSingle BuildPowerCableInfoSingle;

    /// <summary>
    /// Recomputes the shape from the neighbours, lets the neighbours follow, and rebuilds the
    /// chunk meshes at once.
    /// </summary>
    public void ReCreateMeshAndRebuild()
    {
        BMF.RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle, true);
        BMF.RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle);
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
    }
}
