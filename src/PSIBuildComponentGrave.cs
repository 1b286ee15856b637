using UnityEngine;

/// <summary>
/// The kind of grave.
/// </summary>
[System.Serializable]
public class PSIBuildComponentGrave
{
    public BuildComponentGrave.GRAVE_TYPE GraveType;
}
