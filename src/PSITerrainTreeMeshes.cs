using UnityEngine;

/// <summary>
/// Meshes of one tree look: the full tree, trunk and leaf colliders, the cut trunk, and a mesh with the UV2s built from Mesh.
/// </summary>
[System.Serializable]
public class PSITerrainTreeMeshes
{
    public Mesh Mesh;
    public Mesh MeshCTrunk;
    public Mesh MeshCLeafs;
    public Mesh MeshTrunkCut;
    public Mesh MeshUV2s;
}
