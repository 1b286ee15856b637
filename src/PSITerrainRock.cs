using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rock: meshes, material, what mining yields, and mining time and skill.
/// </summary>
[System.Serializable]
public class PSITerrainRock
{
    public List<Mesh> Meshes = new List<Mesh>();
    public Material MatRock;
    public List<PSIItemUnit> ItemUnitsSpawn = new List<PSIItemUnit>();
    public float MineTime = 50f;
    public int SkillValueMine = 100;
}
