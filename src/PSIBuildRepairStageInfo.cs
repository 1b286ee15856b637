using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items needed to repair once health drops under WhenValueLower.
/// </summary>
[System.Serializable]
public class PSIBuildRepairStageInfo
{
    public float WhenValueLower;
    public List<PSIItemUnit> RequiredItemUnits = new List<PSIItemUnit>();
}
