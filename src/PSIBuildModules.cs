using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The modules of a build component: fuels, products and power. The three power blocks stay null when the component has none, so readers check for null.
/// </summary>
[System.Serializable]
public class PSIBuildModules
{
    public PSIMBuildPowerGeneratorInfo PSIMBuildPowerGeneratorInfo;
    public PSIMBuildPowerBatteryInfo PSIMBuildPowerBatteryInfo;
    public PSIMBuildPowerConsumerInfo PSIMBuildPowerConsumerInfo;
    public bool IsOverLoadBlocked;
    public bool IsSwitchStatePossible;
    public bool IsCreateUIIconPanel;
    public bool IsForbidAllowed;
    public List<PSIBuildFuelInfo> PSIBuildFuelInfos = new List<PSIBuildFuelInfo>();
    public List<PSIProduceInfo> PSIProduceInfos = new List<PSIProduceInfo>();
}
