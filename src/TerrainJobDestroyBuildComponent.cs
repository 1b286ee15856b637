/// <summary>
/// A build component marked to be taken down by the colonists of the job's owner.
/// </summary>
public class TerrainJobDestroyBuildComponent : TerrainJobBase
{
    public BuildComponentBase BuildComponent;
}
