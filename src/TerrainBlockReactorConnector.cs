/*
 * Serializable pair of a TerrainBlock and a reactor connector type.
 */
using System;
using UnityEngine;

[Serializable]
public struct TerrainBlockReactorConnector
{
    public TerrainBlock TerrainBlock;
    public BuildComponentReactorComponent.REACTOR_CONNECTOR_TYPE ConnectorType;
}
