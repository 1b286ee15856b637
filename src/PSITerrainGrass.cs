using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grass: material, meshes and textures.
/// </summary>
[System.Serializable]
public class PSITerrainGrass
{
    public Material MatPlant;
    public List<Mesh> Meshes = new List<Mesh>();
    public List<Texture2D> Textures = new List<Texture2D>();
}
