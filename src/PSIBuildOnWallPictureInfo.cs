using UnityEngine;

/// <summary>
/// Picture-on-wall data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildOnWallPictureInfo
{
}
