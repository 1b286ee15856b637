using System.Collections.Generic;

/// <summary>
/// The finished power cables of one terrain chunk together with the mesh that draws them, the
/// counterpart of BuildComponentChunkPrePowerCable for blueprints.
/// </summary>
public class BuildComponentChunkPowerCable
{
    public List<BuildComponentPowerCable> BuildComponentsPowerCables = new List<BuildComponentPowerCable>();

    public BuildComponentPowerCableMesh BuildComponentPowerCableMesh = new BuildComponentPowerCableMesh();
}
