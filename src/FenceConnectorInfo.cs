/// <summary>
/// Groups four BuildComponentFence.F_CONNECTOR_TYPE values in ConnectorF, ConnectorR, ConnectorB
/// and ConnectorL.
/// </summary>
public struct FenceConnectorInfo
{
    public BuildComponentFence.F_CONNECTOR_TYPE ConnectorF;

    public BuildComponentFence.F_CONNECTOR_TYPE ConnectorR;

    public BuildComponentFence.F_CONNECTOR_TYPE ConnectorB;

    public BuildComponentFence.F_CONNECTOR_TYPE ConnectorL;
}
