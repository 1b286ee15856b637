using UnityEngine;

/// <summary>
/// A block of a build footprint, relative to the origin block, with the kind of connection it
/// offers to other build components.
/// </summary>
[System.Serializable]
public struct TerrainBlockConnectorInfo
{
    public Vector3Int TerrainBlockConnectorIndex;
    public BuildComponentBase.CONNECTOR_TYPE ConnectorType;
}
