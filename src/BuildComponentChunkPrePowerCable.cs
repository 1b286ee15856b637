/*
 * Keeps a chunk's planned power cables together with one mesh object, and tears down both the list
 * and that mesh's Unity objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentChunkPrePowerCable
{
    public List<BuildComponentPrePowerCable> BuildComponentsPrePowerCables = new List<BuildComponentPrePowerCable>();

    public BuildComponentPowerCableMesh RoofZoneMeshes = new BuildComponentPowerCableMesh();

    public BuildComponentChunkPrePowerCable()
    {
    }

    /// <summary>
    /// The list is cleared first, then the Unity objects are destroyed immediately, so nothing is
    /// left over to the end of the frame.
    /// </summary>
    public void DestroyAll()
    {
        BuildComponentsPrePowerCables.Clear();
        if (RoofZoneMeshes != null)
        {
            // Destroys the per-instance mesh, the shared mesh and the owning GameObject, so that
            // no mesh asset is left behind once its object is gone.
            UnityEngine.Object.DestroyImmediate(RoofZoneMeshes.MeshFilter.mesh);
            UnityEngine.Object.DestroyImmediate(RoofZoneMeshes.MeshFilter.sharedMesh);
            UnityEngine.Object.DestroyImmediate(RoofZoneMeshes.MeshFilter.gameObject);
        }
        // The collider's shared mesh is destroyed separately because a collider can reference a
        // different mesh from the filter's.
        if (RoofZoneMeshes.MeshCollider != null)
        {
            UnityEngine.Object.DestroyImmediate(RoofZoneMeshes.MeshCollider.sharedMesh);
            UnityEngine.Object.DestroyImmediate(RoofZoneMeshes.MeshCollider.gameObject);
        }
    }
}
