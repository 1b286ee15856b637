using UnityEngine;

/// <summary>
/// Market table: how much it moves trade prices.
/// </summary>
[System.Serializable]
public class PSIBuildInteractionInfo
{
    public float PriceInfluence;
}
