using UnityEngine;

/// <summary>
/// Disposal: number of slots and how much faster items decay inside.
/// </summary>
[System.Serializable]
public class PSIBuildComponentDisposal
{
    public int SlotCount = 1;
    public float DecayMultiplier = 10f;
}
