using UnityEngine;

/// <summary>
/// Health, aim and lightning strike points of a build component.
/// </summary>
[System.Serializable]
public class PSIBuildStatus
{
    public float Health = 300f;
    public bool IsDestroyBlocked;
    public Vector3 AimPosition;
    public float LightningStrikeProbablity;
    public Vector3 LightningStrikePosition;
}
