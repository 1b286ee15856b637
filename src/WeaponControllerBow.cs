using UnityEngine;

/// <summary>
/// A bow (or crossbow) a colonist holds. While armed and aiming at the combat target it draws for
/// AimingTime, bends for BendTime, looses one arrow and waits CoolDownAfterShotTime before the
/// next draw. The loaded arrow model shows while ammunition is equipped. The seed sent with the
/// aim makes the arrow's spread the same on every machine.
/// </summary>
public class WeaponControllerBow : EquipmentBase
{
    [SerializeField]
    public TBulletOutput TBulletOutput;

    /// <summary>
    /// The arrow lying on the string; shown while ammunition is equipped.
    /// </summary>
    [SerializeField]
    public GameObject GOArrowLoaded;

    [SerializeField]
    public TAudioController TAudioController = new TAudioController();

    public long TimeStampAimStart;
    public int CurrentSeed;
    public ItemUnitResource ItemUnitAmmo;

    public PSIWeaponBowInfo PSIWeaponBowInfo
    {
        get
        {
            ItemWeaponRangeBow itemBow = ItemEquipment as ItemWeaponRangeBow;
            return itemBow == null ? null : itemBow.PSIWeaponBowInfo;
        }
    }

    public override void Init(Npc npc, ItemEquipment itemEquipment)
    {
        base.Init(npc, itemEquipment);
        TimeStampAimStart = NTTimeManager.NTTimeGame;
        ItemUnitAmmo = ItemUnitResource.Null();
        SetArrowVisible();
    }

    public override void ReInitAiming(bool isAiming, long timeStamp, int seed)
    {
        base.ReInitAiming(isAiming, timeStamp, seed);
        TimeStampAimStart = timeStamp;
        CurrentSeed = seed;
    }

    public override void EquipAmmo(ItemUnitResource unitOld, ItemUnitResource unitNew, long timeStamp)
    {
        ItemUnitAmmo = unitNew;
        SetArrowVisible();
    }

    public override void SetVisible(bool isVisible)
    {
        base.SetVisible(isVisible);
        SetArrowVisible();
    }

    private void SetArrowVisible()
    {
        if (GOArrowLoaded != null)
        {
            GOArrowLoaded.SetActive(IsVisible && !ItemUnitAmmo.IsNullOrZero());
        }
    }

    /// <summary>
    /// Time from the start of a draw to the shot, in game milliseconds.
    /// </summary>
    private long GetShotTimeMS()
    {
        PSIWeaponBowInfo psi = PSIWeaponBowInfo;
        return (long)((psi.AimingTime + psi.BendTime) * 1000f);
    }

    /// <summary>
    /// 0 when the draw starts, 1 when the arrow is loosed.
    /// </summary>
    public float GetAimingFactor()
    {
        if (!IsAiming || PSIWeaponBowInfo == null)
        {
            return 0f;
        }
        long shotMS = GetShotTimeMS();
        return shotMS <= 0 ? 1f : Mathf.Clamp01((NTTimeManager.NTTimeGame - TimeStampAimStart) / (float)shotMS);
    }

    public SaveWeaponBowController Save()
    {
        return new SaveWeaponBowController
        {
            IsAiming = IsAiming,
            TimeStampAimStart = TimeStampAimStart,
            CurrentSeed = CurrentSeed
        };
    }

    public void Load(SaveWeaponBowController save)
    {
        if (save == null)
        {
            return;
        }
        IsAiming = save.IsAiming;
        TimeStampAimStart = save.TimeStampAimStart;
        CurrentSeed = save.CurrentSeed;
    }

    private void Update()
    {
        PSIWeaponBowInfo psi = PSIWeaponBowInfo;
        if (Npc == null || !IsArmed || !IsAiming || psi == null)
        {
            return;
        }
        StatusController target = Npc.CreatureCombatController.StatusControllerTarget;
        if (target == null || Npc.CreatureCombatController.CombatInfoRangeFinal == null)
        {
            return;
        }

        long timeStamp = TimeStampAimStart + GetShotTimeMS();
        if (NTTimeManager.NTTimeGame < timeStamp)
        {
            return;
        }

        Shoot(target, psi, timeStamp);
        // The next draw starts after the cool down.
        TimeStampAimStart = timeStamp + (long)(psi.CoolDownAfterShotTime * 1000f);
    }

    private void Shoot(StatusController target, PSIWeaponBowInfo psi, long timeStamp)
    {
        Transform output = TBulletOutput != null ? TBulletOutput.TransformOutput : transform;
        Transform outputPreCheck = TBulletOutput != null ? TBulletOutput.TransformOutputPreCheck : transform;

        TRandom.SaveStateAndInitNew(ref CurrentSeed);
        int seed = TRandom.RandomMaxInt();
        CombatInfoRange combatInfoRange = Npc.CreatureCombatController.CombatInfoRangeFinal.GetCopy();
        ProjectileAimHitInfo projectileAimHitInfo = ProjectileAimHitInfo.Create(Npc);
        RaycastHit raycastHit;
        bool isHit = CombatManager.TryHitStatusControllerFromProjectile(outputPreCheck.position, output.position, combatInfoRange, PoolObjectProjectile.PROJECTILE_TYPE.BOW_ARROW, Npc, seed, out raycastHit, psi.ProjectileType, projectileAimHitInfo, false);
        if (!isHit)
        {
            PoolObjectProjectile projectile = (PoolObjectProjectile)ProjectileManager.GetPoolObjectArrow(psi.ProjectileType, EffectProjectileArrow.TYPE.PROJECTILE);
            Vector3 direction = CombatManager.CreateGunAccuracyDirection(target.GetAimMiddlePosition() - output.position, psi.ShootAccuracy);
            projectile.ReInit(Npc, ItemEquipment, output.position, direction, TRandom.RandomMaxInt(), combatInfoRange.RangeMax + 10f, timeStamp, psi.ProjectileType, projectileAimHitInfo);
            projectile.CombatInfo = combatInfoRange;
            projectile.ActivateObject();
        }
        TRandom.RestoreState();

        TAudioController.Fire(psi.PSIAudioInfoShot, transform.position);
    }
}
