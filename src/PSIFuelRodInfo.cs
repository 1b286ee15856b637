using UnityEngine;

/// <summary>
/// Fuel rods of a reactor core: fresh and spent item IDs, burn time, change and refuel limits and power.
/// </summary>
[System.Serializable]
public class PSIFuelRodInfo
{
    public int ItemIDDefault;
    public int ItemIDAfter;
    public float ConsumeTime;
    public float ChangeLimit;
    public float RefuelLimit;
    public float RefuelTime;
    public float PowerUnits;
    public float PowerUnitsDone;
}
