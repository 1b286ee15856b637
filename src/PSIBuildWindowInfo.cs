using UnityEngine;

/// <summary>
/// Window data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildWindowInfo
{
}
