using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tree: its kind, material, meshes and variants.
/// </summary>
[System.Serializable]
public class PSITerrainTree
{
    public TerrainTree.TREE_TYPE Type;
    public Material MatTree;
    public List<PSITerrainTreeMeshes> PSITerrainTreeMeshes = new List<PSITerrainTreeMeshes>();
    public List<PSITerrainTreeObject> PSITerrainTreeObjects = new List<PSITerrainTreeObject>();
}
