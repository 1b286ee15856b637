using UnityEngine;

/// <summary>
/// A turret. Its combat controller searches and shoots targets; the owner chooses which groups it
/// searches: NPCs of the main player, hostile NPCs, animals of the main player, hostile animals.
/// </summary>
public class BuildComponentTurret : BuildComponent
{
    [SerializeField]
    public BCCombatController BCCombatController;

    public BuildComponentPowerSwitch.WantBool WantBoolShootNpcsMain = new BuildComponentPowerSwitch.WantBool { CurrentValue = false, WantValue = false };
    public BuildComponentPowerSwitch.WantBool WantBoolShootNpcsHostile = new BuildComponentPowerSwitch.WantBool { CurrentValue = true, WantValue = true };
    public BuildComponentPowerSwitch.WantBool WantBoolShootAnimalsMain = new BuildComponentPowerSwitch.WantBool { CurrentValue = false, WantValue = false };
    public BuildComponentPowerSwitch.WantBool WantBoolShootAnimalsHostile = new BuildComponentPowerSwitch.WantBool { CurrentValue = true, WantValue = true };

    /// <summary>
    /// After a move the new turret takes the search settings of the old one, stored as 1 or 0 in
    /// the order NPCs main, NPCs hostile, animals main, animals hostile.
    /// </summary>
    public void InitFromMove(int[] ids)
    {
        if (ids == null || ids.Length < 4)
        {
            return;
        }
        SetSearchState(ids[0] == 1, ids[1] == 1, ids[2] == 1, ids[3] == 1);
    }

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentTurret nts)
    {
        SetSearchState(nts.IsSearchNpcsMain, nts.IsSearchNpcsHostile, nts.IsSearchAnimalMain, nts.IsSearchAnimalsHostile);
    }

    private void SetSearchState(bool npcsMain, bool npcsHostile, bool animalsMain, bool animalsHostile)
    {
        SetWantBool(this.WantBoolShootNpcsMain, npcsMain);
        SetWantBool(this.WantBoolShootNpcsHostile, npcsHostile);
        SetWantBool(this.WantBoolShootAnimalsMain, animalsMain);
        SetWantBool(this.WantBoolShootAnimalsHostile, animalsHostile);
        if (this.BCCombatController != null)
        {
            CombatViewController combatViewController = this.BCCombatController.CombatViewController;
            combatViewController.IsSearchNpcsMain = npcsMain;
            combatViewController.IsSearchNpcsHostile = npcsHostile;
            combatViewController.IsSearchAnimalsMain = animalsMain;
            combatViewController.IsSearchAnimalsHostile = animalsHostile;
        }
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    private static void SetWantBool(BuildComponentPowerSwitch.WantBool wantBool, bool value)
    {
        wantBool.WantValue = value;
        wantBool.SetCurrentFromWant();
    }

    /// <summary>
    /// Sets the target on this side (server and client alike); null clears it. A target breaks off
    /// a move of the turret.
    /// </summary>
    public void NTSetTargetBoth(StatusController statusControllerTarget, long timeStamp, int seed)
    {
        if (this.BCCombatController != null)
        {
            this.BCCombatController.StatusControllerTarget = statusControllerTarget;
        }
        BuildMoveManager.OnTurretSetTarget(this, statusControllerTarget);
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        if (this.BCCombatController != null)
        {
            this.BCCombatController.StatusControllerTarget = null;
        }
    }
}
