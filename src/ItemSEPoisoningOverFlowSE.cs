using UnityEngine;

/// <summary>
/// The status effect a poisoning spills into when it overflows, and by how much.
/// </summary>
[System.Serializable]
public class ItemSEPoisoningOverFlowSE
{
    public float OverFlowMultiplier;
    public int SEOverFlow;
}
