using UnityEngine;

/// <summary>
/// Notice board data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildNoticeBoardInfo
{
}
