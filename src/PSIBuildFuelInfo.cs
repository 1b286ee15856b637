using UnityEngine;

/// <summary>
/// One fuel a build component module burns: item, capacity, burn time and the fuel kind.
/// </summary>
[System.Serializable]
public class PSIBuildFuelInfo
{
    public int RefillCountInit;
    public int ItemID;
    public int MaxCount;
    public float FullConsumeTime;
    public BCMFuelController.TYPE Type;
}
