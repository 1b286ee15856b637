using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertex data of a MeshPlane: the lists TerrainMeshCreator.AddMeshToMeshPlane copies a mesh into
/// and the mesh builders read from. The constructor and Indices are in MeshPlanes.cs.
/// </summary>
public partial class MeshPlane
{
    public List<Vector3> Vertices;
    public List<Vector3> Normals;
    public List<Vector2> UVs;
    public List<Vector2> UV2s;
}
