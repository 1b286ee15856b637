using UnityEngine;

/// <summary>
/// Door data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildDoorInfo
{
}
