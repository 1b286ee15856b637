/// <summary>
/// Shape of one floor, foundation or roof block: where it stands, how it is turned, whether it
/// may be built (or destroyed) there, whether it is a blueprint, and IsNull for a missing entry.
/// </summary>
public partial struct BuildConstructionInfoSingle
{
    public bool IsNull;

    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsBuildingValid;

    public bool IsPre;
}
