using System.Collections.Generic;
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
    /// Times the turret's gun shots at its target, as a colonist's gun does.
    /// </summary>
    public WeaponControllerPistol.GunShootController GunShootController = new WeaponControllerPistol.GunShootController();

    public ItemBuildComponentTurret ItemBuildComponentTurret => (ItemBuildComponentTurret)ItemBuildComponent;

    /// <summary>
    /// A built turret looks out as far as its gun shoots.
    /// </summary>
    public void InitBuildComponentTurret()
    {
        this.BCCombatController.Init(this);
        this.BCCombatController.CombatViewController.ViewRange = this.ItemBuildComponentTurret.PSICombatInfoRange.RangeMax;
        this.GunShootController.Init(this.ItemBuildComponentTurret.PSIWeaponGunInfo);
    }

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

    /// <summary>
    /// The owner's choice from the turret's menu: set here and sent to the others as the turret's
    /// state update (the sender's own game does not apply it again).
    /// </summary>
    public void SetSearchStateClient(bool npcsMain, bool npcsHostile, bool animalsMain, bool animalsHostile)
    {
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBuildComponentTurret.AddStateUpdate(this.NTIdentity.ID, new NTS_StateUpdateBuildComponentTurret
        {
            NTIdentityIDBuildComponent = this.NTIdentity.ID,
            IsSearchNpcsMain = npcsMain,
            IsSearchNpcsHostile = npcsHostile,
            IsSearchAnimalMain = animalsMain,
            IsSearchAnimalsHostile = animalsHostile,
        });
        SetSearchState(npcsMain, npcsHostile, animalsMain, animalsHostile);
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
        this.GunShootController.ReInit(statusControllerTarget != null, timeStamp, seed);
        BuildMoveManager.OnTurretSetTarget(this, statusControllerTarget);
    }

    /// <summary>
    /// On the server the view searches its targets and the turret aims at the nearest; its gun
    /// fires at it when a shot is due.
    /// </summary>
    private void Update()
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        this.BCCombatController.UpdateBCCombatController();
        List<StatusController> targets = this.BCCombatController.CombatViewController.StatusControllerTargets;
        StatusController target = targets.Count > 0 ? targets[0] : null;
        if (target != this.BCCombatController.StatusControllerTarget)
        {
            this.NTSetTargetBoth(target, NTTimeManager.NTTimeGame, TRandom.RandomMaxInt());
        }
        if (target == null)
        {
            return;
        }
        this.GunShootController.Update();
        if (this.GunShootController.ShotInfos.Count > 0)
        {
            long timeStamp = this.GunShootController.ShotInfos[0].TimeStamp;
            this.GunShootController.ShotInfos.RemoveAt(0);
            this.Fire(target, timeStamp);
        }
    }

    /// <summary>
    /// A volley of the gun's bullets from the turret's aim point at the target's, each a flying
    /// projectile with the turret's range values.
    /// </summary>
    private void Fire(StatusController target, long timeStamp)
    {
        Log.Writeln(Log.INFO, "Turret " + this.ItemBuildComponent.PSIItem.Title + " fired at " + target.ReferencedObject);
        PSIWeaponGunInfo psi = this.ItemBuildComponentTurret.PSIWeaponGunInfo;
        Vector3 output = this.BuildComponentStatusController.GetAimMiddlePosition();
        for (int i = 0; i < psi.BulletsPerShot; i++)
        {
            TRandom.SaveStateAndInitNew(ref this.GunShootController.CurrentSeed);
            CombatInfoRange combatInfoRange = this.BCCombatController.CombatInfoRangeFinal.GetCopy();
            PoolObjectProjectile projectile = (PoolObjectProjectile)ProjectileManager.GetPoolObjectArrow(psi.ProjectileType, EffectProjectileArrow.TYPE.PROJECTILE);
            Vector3 direction = CombatManager.CreateGunAccuracyDirection(target.GetAimMiddlePosition() - output, psi.ShootAccuracy);
            projectile.ReInit(this, this.ItemBuildComponent, output, direction, TRandom.RandomMaxInt(), combatInfoRange.RangeMax + 10f, timeStamp, psi.ProjectileType, ProjectileAimHitInfo.Create(this.BuildComponentStatusController, target));
            projectile.CombatInfo = combatInfoRange;
            projectile.ActivateObject();
            TRandom.RestoreState();
        }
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
