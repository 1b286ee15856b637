using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The footprint of a build component or fallen tree as set up in the prefab: every entry is an
/// index relative to the origin block, before rotation. The defined areas are pairs of inclusive
/// start and end corners that the editor tool expands into the block lists.
/// </summary>
[System.Serializable]
public class TerrainBlockBuildInfo
{
    public List<Vector3Int> DefinedBlockedArea = new List<Vector3Int>();
    public List<Vector3Int> DefinedConnectorArea = new List<Vector3Int>();

    /// <summary>
    /// Blocks the object fills; nothing else may be built or walk there.
    /// </summary>
    public List<Vector3Int> TerrainBlocksBlocked = new List<Vector3Int>();
    public List<TerrainBlockConnectorInfo> TerrainBlockConnectorInfos = new List<TerrainBlockConnectorInfo>();
    public List<Vector3Int> TerrainBlocksWalkable = new List<Vector3Int>();

    /// <summary>
    /// Where a colonist stands while building, paired by position with the direction it faces.
    /// </summary>
    public List<Vector3Int> TerrainBlocksNpcBuild = new List<Vector3Int>();
    public List<Vector3Int> TerrainDirectionNpcBuild = new List<Vector3Int>();

    /// <summary>
    /// Where a colonist stands while using the finished object, paired with the direction it faces.
    /// </summary>
    public List<Vector3Int> TerrainBlocksNpcJob = new List<Vector3Int>();
    public List<Vector3> TerrainDirectionNpcJob = new List<Vector3>();

    public List<Vector3Int> TerrainBlocksSpecial0 = new List<Vector3Int>();
}
