using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tree grow stage: mesh index, what cutting yields, cut time and skill, and where workers aim.
/// </summary>
[System.Serializable]
public class PSITerrainTreeObjectObjectGrowStage
{
    public int MeshIndex;
    public List<PSIItemUnit> ItemUnitsSpawn = new List<PSIItemUnit>();
    public float CutTime;
    public int SkillValueCut = 100;
    public Vector3 AimPosition;
}
