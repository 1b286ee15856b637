using UnityEngine;

/// <summary>
/// Gathering point data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildGatheringPointInfo
{
}
