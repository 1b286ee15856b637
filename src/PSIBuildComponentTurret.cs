using UnityEngine;

/// <summary>
/// Turret data. The json block carries no fields yet; the weapon values sit on ItemBuildComponentTurret.
/// </summary>
[System.Serializable]
public class PSIBuildComponentTurret
{
}
