using UnityEngine;

/// <summary>
/// How much a build component adds to room beauty.
/// </summary>
[System.Serializable]
public class PSIBuildRoomInfo
{
    public float BeautyFactor = 2.5f;
}
