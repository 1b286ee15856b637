using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All trees of one tree item inside one TerrainChunk3Y, keyed by the block each tree stands on.
/// The chunk keeps one of these per item in TerrainChunkTreesDict; the combined tree mesh of the
/// group is rebuilt from TerrainTrees into TerrainMeshInfoTrees.
/// </summary>
public class TerrainChunkItemTerrainTrees
{
    public ItemTerrainTree ItemTerrainTree;
    public Dictionary<TerrainBlock, TerrainTree> TerrainTrees = new Dictionary<TerrainBlock, TerrainTree>();

    /// <summary>
    /// The transparent (cave) layer of the group, the y index of its chunk. Groups above the
    /// current cave layer are hidden.
    /// </summary>
    public int TransparentIndex;

    /// <summary>
    /// The combined mesh of all trees of the group, filled by the mesh creation.
    /// </summary>
    public Mesh TerrainMeshInfoTrees = new Mesh();

    public TerrainChunkItemTerrainTrees(ItemTerrainTree itemTerrainTree, int transparentIndex)
    {
        ItemTerrainTree = itemTerrainTree;
        TransparentIndex = transparentIndex;
    }
}
