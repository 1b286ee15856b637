using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plant: times and skills to prepare, grow and harvest, what it yields, its look and its variants.
/// </summary>
[System.Serializable]
public class PSITerrainPlant
{
    public bool IsSeedable;
    public float TimePrepare = 10f;
    public float TimeGrow = 1440f;
    public float TimeHarvest = 10f;
    public float TimeFertilized = 1320f;
    public int SkillValuePrepare = 60;
    public int SkillValueHarvest = 100;
    public int PreparedMeshIndex;
    public bool IsRandomRotation = true;
    public bool IsFreeGrowing = true;
    public bool IsBurned;
    public List<PSIItemUnit> ItemUnitsSpawn = new List<PSIItemUnit>();
    public Material MatPlant;
    public Vector3 MeshMultiplier = new Vector3(1.2f, 1.2f, 1.2f);
    public List<PSITerrainPlantMeshes> PSITerrainPlantMeshes = new List<PSITerrainPlantMeshes>();
    public List<PSITerrainPlantObject> PSITerrainPlantObjects = new List<PSITerrainPlantObject>();
}
