/// <summary>
/// Shape of one floor, foundation or roof block: where it stands, how it is turned, whether it
/// may be built (or destroyed) there, whether it is a blueprint (IsNull, for a missing entry, is declared with Null()).
/// </summary>
public partial struct BuildConstructionInfoSingle
{
    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsBuildingValid;

    public bool IsPre;

    /// <summary>
    /// For roof tiles (and chimneys): the base tile shape from the neighbouring roof tiles, set by
    /// BMF.RecaluclateBuildRoofInfoSingle.
    /// </summary>
    public RoofConnectorInfo RoofConnectorInfo;
}
