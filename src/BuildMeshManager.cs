using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the fence mesh sets the fence items are made with, and keeps the build components whose
/// meshes are built from their neighbours (fences, power cables), so they can be rebuilt together.
/// </summary>
public class BuildMeshManager : MonoBehaviour
{
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoFence00;
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoStoneFence00;
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoMetalFence00;
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoBarbedWireFence00;
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoBarbedWireFence00_Wire;
    [SerializeField]
    public MeshPlanesInfoFence MeshPlanesInfoBarbedWireFence00_Total;

    public List<BuildComponent> BuildComponentsMesh = new List<BuildComponent>();

    public void AddBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent != null && !BuildComponentsMesh.Contains(buildComponent))
        {
            BuildComponentsMesh.Add(buildComponent);
        }
    }

    public void RemoveBuildComponent(BuildComponent buildComponent)
    {
        BuildComponentsMesh.Remove(buildComponent);
    }
}
