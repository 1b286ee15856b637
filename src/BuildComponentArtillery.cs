using UnityEngine;

/// <summary>
/// Artillery gun: whether colonists reload it by themselves and how much ammo it is filled with at
/// most. Manned by a colonist, it looks out as far as its shells fly and fires them on a curve at
/// the nearest target, a shell of its ammo module a shot.
/// </summary>
public class BuildComponentArtillery : BuildComponent
{
    public bool IsAutoReload = true;
    public int MaxAmmoCount;

    public CombatViewController CombatViewController = new CombatViewController();
    private long timeStampShot;

    public ItemBuildComponentArtillery ItemBuildComponentArtillery => (ItemBuildComponentArtillery)ItemBuildComponent;

    /// <summary>
    /// A built gun looks out as far as a shell at its speed reaches (at 45 degrees on level ground).
    /// </summary>
    public void InitBuildComponentArtillery()
    {
        float speed = this.ItemBuildComponentArtillery.PSIWeaponArtilleryInfo.ShootSpeed;
        this.CombatViewController.StatusController = this.BuildComponentStatusController;
        this.CombatViewController.ViewRange = speed * speed / 9.81f;
    }

    /// <summary>
    /// On the server, while a colonist mans it: aims at the nearest target for the aiming time,
    /// then fires a shell every reloading time while the ammo lasts.
    /// </summary>
    private void Update()
    {
        if (!NTSettings.IsServer() || !this.BCM.IsInUseColonist)
        {
            this.timeStampShot = 0;
            return;
        }
        this.CombatViewController.Update();
        PSIWeaponArtilleryInfo psi = this.ItemBuildComponentArtillery.PSIWeaponArtilleryInfo;
        if (this.CombatViewController.StatusControllerTargets.Count == 0)
        {
            this.timeStampShot = 0;
            return;
        }
        if (this.timeStampShot == 0)
        {
            this.timeStampShot = NTTimeManager.NTTimeGame + (long)(psi.AimingTime * 1000f);
        }
        BCMFuelController ammo = NpcJobUseArtillery.GetAmmoController(this);
        if (NTTimeManager.NTTimeGame < this.timeStampShot || ammo == null || ammo.CurrentCount < 1f)
        {
            return;
        }
        this.Fire(this.CombatViewController.StatusControllerTargets[0], (ItemRocket)ItemDataBase.GetItemByID(ammo.ItemID), psi);
        ammo.CurrentCount -= 1f;
        this.OnBCMFuelChangeAction(ammo);
        this.timeStampShot = NTTimeManager.NTTimeGame + (long)(psi.ReloadingTime * 1000f);
    }

    /// <summary>
    /// A shell from the gun's aim point on the high curve that lands on the target's, spread by the
    /// gun's accuracy (the path's forward is its local -z, see TFlightPath.GetGlobalPositionAtTime).
    /// </summary>
    private void Fire(StatusController target, ItemRocket itemShell, PSIWeaponArtilleryInfo psi)
    {
        Vector3 output = this.BuildComponentStatusController.GetAimMiddlePosition();
        Vector3 direction = target.GetAimMiddlePosition() - output;
        direction.y = 0f;
        TFlightPath flightPath = new TFlightPath()
        {
            Position = output,
            Rotation = Quaternion.LookRotation(-direction, Vector3.up),
            FTargetPoint = TFlightPath.GetXYCoords(output, target.GetAimMiddlePosition()),
            PositionTarget = target.GetAimMiddlePosition(),
            Speed = psi.ShootSpeed
        };
        flightPath.SetHighAngle(TFlightPath.GetShootAngles(flightPath.FTargetPoint, flightPath.Speed));
        flightPath = CombatManager.CreateFlightPathAccuracy(this, flightPath, psi.ShootAccuracy);
        PoolObjectProjectileCurve shell = (PoolObjectProjectileCurve)ProjectileManager.GetPoolObjectArtilleryProjectile(itemShell.PSIRocket.ProjectileType);
        shell.ReInit(this, itemShell, flightPath, itemShell.PSIExplosion, NTTimeManager.NTTimeGame, 0, this.CombatViewController.CollidersdIgnoreRayCast);
        shell.ActivateObject();
        Log.Writeln(Log.INFO, "Artillery " + this.ItemBuildComponent.PSIItem.Title + " fired at " + target.ReferencedObject + " landing at " + flightPath.PositionTarget);
    }

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentArtillery nts)
    {
        this.IsAutoReload = nts.IsAutoReload;
        this.MaxAmmoCount = nts.MaxAmmoCount;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
