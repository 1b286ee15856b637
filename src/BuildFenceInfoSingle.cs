/// <summary>
/// Shape of one fence block: where it stands, how it is turned, whether it is still a blueprint,
/// and what it connects to on each of its four sides.
/// </summary>
public struct BuildFenceInfoSingle
{
    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsPre;

    public FenceConnectorInfo FenceConnectorInfo;
}
