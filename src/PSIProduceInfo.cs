using UnityEngine;

/// <summary>
/// Something a build component produces over time (e.g. eggs, honey) and when it is looted.
/// </summary>
[System.Serializable]
public class PSIProduceInfo
{
    public int ItemID;
    public int MaxCount;
    public float ProduceTime;
    public float LootTime;
    public BCMProduceController.TYPE Type;
    public float ThresholdTriggerLootFactor;
}
