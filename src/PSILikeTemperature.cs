using UnityEngine;

/// <summary>
/// The temperature range a plant or tree likes.
/// </summary>
[System.Serializable]
public class PSILikeTemperature
{
    public float MinTemperature;
    public float MaxTemperature;
}
