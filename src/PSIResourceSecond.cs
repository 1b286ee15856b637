using UnityEngine;

/// <summary>
/// Second resource value: for a fuel rod, the amount of fuel a full rod holds (its Status2 is the share left).
/// </summary>
[System.Serializable]
public class PSIResourceSecond
{
    public bool IsFuelRod;
    public float Value;
}
