/*
 * Holds a colonist's rocket launcher on a timing loop kept in game-time milliseconds. Init starts
 * both stamps at now, with no ammo. ReInitAiming and Load reset the aim stamp, and EquipAmmo sets
 * the loaded rocket. Each frame, Update waits until AimingTime has passed since TimeStampAimStart,
 * fires, then pushes both stamps forward by ReloadingTime. SetRocketVisible reads the same stamps
 * and ammo to show or hide the tube rocket.
 */
using UnityEngine;

/// <summary>
/// A rocket launcher a colonist holds. While armed, loaded and aiming at the combat target it
/// fires one rocket of the equipped ammunition after AimingTime and then reloads for
/// ReloadingTime. Only the server aims and creates the rocket and sends it to the clients (as the
/// animals' rocket attack does), so every machine flies the same rocket.
/// </summary>
public class WeaponControllerRocketLauncher : EquipmentBase
{
    [SerializeField]
    public TBulletOutput TBulletOutput;

    /// <summary>
    /// The rocket sitting in the tube; shown while loaded with ammunition.
    /// </summary>
    [SerializeField]
    public GameObject GORocketLoaded;

    [SerializeField]
    public TAudioController TAudioController = new TAudioController();

    public long TimeStampAimStart;
    public long TimeStampReloaded;
    /// <summary>
    /// Passed by reference to TRandom for the shot's accuracy spread; it is set by ReInitAiming and
    /// Load and kept in saves.
    /// </summary>
    public int CurrentSeed;
    public ItemUnitResource ItemUnitAmmo;

    public PSIWeaponRPGInfo PSIWeaponRPGInfo
    {
        get
        {
            ItemWeaponRangeRPG itemRPG = ItemEquipment as ItemWeaponRangeRPG;
            return itemRPG == null ? null : itemRPG.PSIWeaponRPGInfo;
        }
    }

    public ItemRocket ItemRocketLoaded
    {
        get
        {
            // Empty ammo yields null, which makes Update return before aiming.
            if (ItemUnitAmmo.IsNullOrZero())
            {
                return null;
            }
            return ItemUnitAmmo.Item as ItemRocket;
        }
    }

    public override void Init(Npc npc, ItemEquipment itemEquipment)
    {
        base.Init(npc, itemEquipment);
        TimeStampAimStart = NTTimeManager.NTTimeGame;
        TimeStampReloaded = NTTimeManager.NTTimeGame;
        ItemUnitAmmo = ItemUnitResource.Null();
        SetRocketVisible();
    }

    public override void ReInitAiming(bool isAiming, long timeStamp, int seed)
    {
        base.ReInitAiming(isAiming, timeStamp, seed);
        // An aim cannot end before the launcher is reloaded.
        TimeStampAimStart = timeStamp > TimeStampReloaded ? timeStamp : TimeStampReloaded;
        CurrentSeed = seed;
    }

    public override void EquipAmmo(ItemUnitResource unitOld, ItemUnitResource unitNew, long timeStamp)
    {
        ItemUnitAmmo = unitNew;
        SetRocketVisible();
    }

    public override void SetVisible(bool isVisible)
    {
        base.SetVisible(isVisible);
        SetRocketVisible();
    }

    public bool IsReloaded()
    {
        return NTTimeManager.NTTimeGame >= TimeStampReloaded;
    }

    private void SetRocketVisible()
    {
        if (GORocketLoaded != null)
        {
            // Update calls this every frame, so the tube rocket reappears on its own once game
            // time reaches TimeStampReloaded.
            GORocketLoaded.SetActive(IsVisible && ItemRocketLoaded != null && IsReloaded());
        }
    }

    /// <summary>
    /// Ammo is not part of the save; it arrives through EquipAmmo.
    /// </summary>
    public SaveWeaponRPGController Save()
    {
        return new SaveWeaponRPGController
        {
            IsAiming = IsAiming,
            TimeStampAimStart = TimeStampAimStart,
            TimeStampReloaded = TimeStampReloaded,
            CurrentSeed = CurrentSeed
        };
    }

    public void Load(SaveWeaponRPGController save)
    {
        if (save == null)
        {
            return;
        }
        IsAiming = save.IsAiming;
        TimeStampAimStart = save.TimeStampAimStart;
        TimeStampReloaded = save.TimeStampReloaded;
        CurrentSeed = save.CurrentSeed;
        SetRocketVisible();
    }

    private void Update()
    {
        SetRocketVisible();
        PSIWeaponRPGInfo psi = PSIWeaponRPGInfo;
        if (Npc == null || !IsArmed || !IsAiming || psi == null || ItemRocketLoaded == null)
        {
            return;
        }
        StatusController target = Npc.CreatureCombatController.StatusControllerTarget;
        if (target == null)
        {
            return;
        }

        // The shot is due AimingTime seconds after aim start; for example, 1.5 s gives aim start
        // plus 1500 ms. Later steps use this due stamp, not the frame's time, so a late frame does
        // not shift the reload.
        long timeStamp = TimeStampAimStart + (long)(psi.AimingTime * 1000f);
        if (NTTimeManager.NTTimeGame < timeStamp)
        {
            return;
        }

        // Clients skip the spawn but still run the sound and the reload below, so their stamps
        // match the server's.
        if (NTSettings.IsServer())
        {
            Transform output = TBulletOutput != null ? TBulletOutput.TransformOutput : transform;
            // The spread is drawn from CurrentSeed between save and restore, leaving the shared
            // random state as it was.
            TRandom.SaveStateAndInitNew(ref CurrentSeed);
            Vector3 direction = CombatManager.CreateGunAccuracyDirection(target.GetAimMiddlePosition() - output.position, psi.ShootAccuracy);
            TRandom.RestoreState();
            // The message carries the velocity, not a unit direction.
            direction *= psi.ShootSpeed;
            PORocket rocket = (PORocket)ProjectileManager.GetPoolObjectRocket(ItemRocketLoaded.PSIRocket.ProjectileType);
            rocket.ReInit(Npc, ItemRocketLoaded, output.position, direction, ItemRocketLoaded.PSIExplosion, timeStamp);
            rocket.ActivateObject();
            MainManager.NetworkMainManager.NetworkCombatManager.SendCombatSpawnRocketServer(new NTS_CombatSpawnRocket
            {
                TimeStamp = timeStamp,
                NTIdentityNpc = Npc.NTIdentity.ID,
                Position = output.position,
                Direction = direction
            });
        }

        TAudioController.Fire(psi.PSIAudioInfoShot, transform.position);
        // For a shot due at 10000 with ReloadingTime 2, reload ends at 12000. Aim start also moves
        // there, otherwise the next frame would still be past the due stamp and fire again.
        TimeStampReloaded = timeStamp + (long)(psi.ReloadingTime * 1000f);
        TimeStampAimStart = TimeStampReloaded;
        SetRocketVisible();
    }
}
