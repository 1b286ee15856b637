using UnityEngine;

/// <summary>
/// A status effect that may follow a poisoning once it peaks: its ID, and the peak range, chance and value.
/// </summary>
[System.Serializable]
public class ItemSEPoisoningFollowSE
{
    public int SEFollow;
    public Vector2 PeakRange;
    public float PeakProbability;
    public float PeakValue;
}
