using UnityEngine;

/// <summary>
/// How much colonists prefer cooking and crafting at this station.
/// </summary>
[System.Serializable]
public class PSIMBuildJobPreferInfo
{
    public int JobPreferCooking = 100;
    public int JobPreferCrafting = 100;
}
