/*
 * Serializable pair of a TerrainBlock and a BuildComponentBase.CONNECTOR_TYPE.
 */
using UnityEngine;

[System.Serializable]
public struct TerrainBlockConnector
{
    public TerrainBlock TerrainBlock;
    public BuildComponentBase.CONNECTOR_TYPE ConnectorType;
}
