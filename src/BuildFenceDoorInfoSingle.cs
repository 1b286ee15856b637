/// <summary>
/// Holds one fence door's terrain block, rotation, IsPre flag, and its left and right connector
/// types.
/// </summary>
public struct BuildFenceDoorInfoSingle
{
    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsPre;

    public BuildComponentFenceDoor.F_CONNECTOR_TYPE ConnectorL;

    public BuildComponentFenceDoor.F_CONNECTOR_TYPE ConnectorR;
}
