using UnityEngine;

/// <summary>
/// A turret: range combat info and the gun it fires.
/// </summary>
[System.Serializable]
public class ItemBuildComponentTurret : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentTurret PSIBuildComponentTurret = new PSIBuildComponentTurret();
    [SerializeField]
    public PSICombatInfoRange PSICombatInfoRange = new PSICombatInfoRange();
    [SerializeField]
    public PSIWeaponGunInfo PSIWeaponGunInfo = new PSIWeaponGunInfo();
    [SerializeField]
    public PSIWeaponShellInfo PSIWeaponShellInfo = new PSIWeaponShellInfo();
}
