using UnityEngine;

/// <summary>
/// Radio data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildRadioComponentInfo
{
}
