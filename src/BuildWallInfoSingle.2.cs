/// <summary>
/// Shape of one wall block (wall, window frame or door frame): where it stands, how it is turned,
/// whether it may be built (or destroyed) there, and IsNull for a missing entry.
/// </summary>
public partial struct BuildWallInfoSingle
{
    public bool IsNull;

    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsBuildingValid;
}
