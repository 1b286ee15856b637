using UnityEngine;

/// <summary>
/// Whether a build component hits back at melee attackers (e.g. barbed wire) and with what.
/// </summary>
[System.Serializable]
public class PSIBuildAttackReactInfo
{
    public bool IsActiveMelee;
    public PSICombatInfoMelee PSICombatInfoMelee = new PSICombatInfoMelee();
}
