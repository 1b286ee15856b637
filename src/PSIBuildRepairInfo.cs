using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repair speed, the pause after damage, the repair stages and the damage effects.
/// </summary>
[System.Serializable]
public class PSIBuildRepairInfo
{
    public float RepairSpeed = 1f;
    public float RepairInvalidTime = 10f;
    public List<PSIBuildRepairStageInfo> PSIBuildRepairStageInfos = new List<PSIBuildRepairStageInfo>();
    public List<PSIBCEffectTypeInfo> PSIBCEffectTypeInfos = new List<PSIBCEffectTypeInfo>();
}
