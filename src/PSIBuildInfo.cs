using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build cost: time, skill, AI priority and the items required.
/// </summary>
[System.Serializable]
public class PSIBuildInfo
{
    public float BuildTime = 5f;
    public float DestroyTime = 5f;
    public int SkillValue = 25;
    public int AIPriority = 1;
    public List<PSIItemUnit> RequiredItemUnits = new List<PSIItemUnit>();
}
