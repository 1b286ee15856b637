using UnityEngine;

/// <summary>
/// Artillery data. The json block carries no fields yet; the weapon values sit in PSIWeaponArtilleryInfo.
/// </summary>
[System.Serializable]
public class PSIBuildComponentArtillery
{
}
