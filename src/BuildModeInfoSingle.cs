/// <summary>
/// One block of a furniture piece being placed in build mode: the block it would stand on and
/// whether it may be built there. The placement checks (e.g. BuildReactorManager) clear
/// IsBuildingValid through the ref they get.
/// </summary>
public struct BuildModeInfoSingle
{
    public TerrainBlock TerrainBlock;

    public bool IsBuildingValid;
}
