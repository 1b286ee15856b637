using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A gun a colonist holds (pistol, shotgun, machine gun). While armed and aiming at the combat
/// target, its GunShootController times the shots: after the aiming time a volley of
/// BulletsPerShot bullets, then AdditionalBursts more volleys TimeBetweenBursts apart, then the
/// next aim. Each bullet first checks a direct hit and otherwise flies as a projectile; the seed
/// sent with the aim makes the spread the same on every machine.
/// </summary>
public class WeaponControllerPistol : EquipmentBase
{
    /// <summary>
    /// Timing of aimed gun shots from a PSIWeaponGunInfo, shared by colonists' guns and by animals
    /// with a gun attack (AnimalRangeAttackController). Update queues the due shots in ShotInfos
    /// with the game time they are due at; the owner fires and removes them.
    /// </summary>
    [Serializable]
    public class GunShootController
    {
        public struct ShotInfo
        {
            public long TimeStamp;
        }

        public float AimingTime;
        public int AdditionalBursts;
        public float TimeBetweenBursts;

        public bool IsAiming;
        public long TimeStampAimStart;

        /// <summary>
        /// Volleys of the running aim cycle already queued.
        /// </summary>
        public int ShotsQueued;

        /// <summary>
        /// Seed of the shot spread; the owner draws each bullet's seed from it.
        /// </summary>
        public int CurrentSeed;

        /// <summary>
        /// 0 when the aim starts, 1 when the first volley is due.
        /// </summary>
        public float AimingFactor;

        public List<ShotInfo> ShotInfos = new List<ShotInfo>();

        public void Init(ItemCreature itemCreature)
        {
            Init(itemCreature.PSICreatureCombatInfo.PSIWeaponGunInfo);
        }

        public void Init(PSIWeaponGunInfo psiWeaponGunInfo)
        {
            AimingTime = psiWeaponGunInfo.AimingTime;
            AdditionalBursts = Mathf.Max(0, psiWeaponGunInfo.AdditionalBursts);
            TimeBetweenBursts = psiWeaponGunInfo.TimeBetweenBursts;
            ReInit(false, NTTimeManager.NTTimeGame, 0);
        }

        /// <summary>
        /// Starts (or ends) an aim at timeStamp; shots not fired yet are dropped.
        /// </summary>
        public void ReInit(bool isAiming, long timeStamp, int seed)
        {
            IsAiming = isAiming;
            TimeStampAimStart = timeStamp;
            CurrentSeed = seed;
            ShotsQueued = 0;
            AimingFactor = 0f;
            ShotInfos.Clear();
        }

        private long GetAimingTimeMS()
        {
            return (long)(AimingTime * 1000f);
        }

        private long GetBurstTimeMS()
        {
            return (long)(TimeBetweenBursts * 1000f);
        }

        /// <summary>
        /// Queues every volley that is due by now; after the last volley of a cycle the next aim
        /// starts at that volley's time.
        /// </summary>
        public void Update()
        {
            if (!IsAiming)
            {
                AimingFactor = 0f;
                return;
            }

            long now = NTTimeManager.NTTimeGame;
            long aimMS = GetAimingTimeMS();
            long burstMS = GetBurstTimeMS();

            // At most a few cycles are caught up in one update (e.g. after a long frame).
            for (int guard = 0; guard < 32; guard++)
            {
                long dueTime = TimeStampAimStart + aimMS + ShotsQueued * burstMS;
                if (now < dueTime)
                {
                    break;
                }
                ShotInfos.Add(new ShotInfo { TimeStamp = dueTime });
                ShotsQueued++;
                if (ShotsQueued > AdditionalBursts)
                {
                    TimeStampAimStart = dueTime;
                    ShotsQueued = 0;
                }
            }

            if (ShotsQueued > 0)
            {
                AimingFactor = 1f;
            }
            else
            {
                AimingFactor = aimMS <= 0 ? 1f : Mathf.Clamp01((now - TimeStampAimStart) / (float)aimMS);
            }
        }

        public SaveWeaponGunShootController Save()
        {
            long[] shotTimeStamps = new long[ShotInfos.Count];
            for (int i = 0; i < ShotInfos.Count; i++)
            {
                shotTimeStamps[i] = ShotInfos[i].TimeStamp;
            }
            return new SaveWeaponGunShootController
            {
                IsAiming = IsAiming,
                TimeStampAimStart = TimeStampAimStart,
                ShotsQueued = ShotsQueued,
                CurrentSeed = CurrentSeed,
                ShotTimeStamps = shotTimeStamps
            };
        }

        public void Load(SaveWeaponGunShootController save)
        {
            ShotInfos.Clear();
            if (save == null)
            {
                ReInit(false, NTTimeManager.NTTimeGame, 0);
                return;
            }
            IsAiming = save.IsAiming;
            TimeStampAimStart = save.TimeStampAimStart;
            ShotsQueued = save.ShotsQueued;
            CurrentSeed = save.CurrentSeed;
            if (save.ShotTimeStamps != null)
            {
                foreach (long timeStamp in save.ShotTimeStamps)
                {
                    ShotInfos.Add(new ShotInfo { TimeStamp = timeStamp });
                }
            }
        }
    }

    [SerializeField]
    public TBulletOutput TBulletOutput;

    [SerializeField]
    public List<TParticleSystem> TParticleSystemMuzzleFlashsOnShot = new List<TParticleSystem>();

    [SerializeField]
    public TAudioController TAudioController = new TAudioController();

    public GunShootController gunShootController = new GunShootController();

    public PSIWeaponGunInfo PSIWeaponGunInfo
    {
        get
        {
            ItemWeaponRangeGun itemGun = ItemEquipment as ItemWeaponRangeGun;
            return itemGun == null ? null : itemGun.PSIWeaponGunInfo;
        }
    }

    public override void Init(Npc npc, ItemEquipment itemEquipment)
    {
        base.Init(npc, itemEquipment);
        if (PSIWeaponGunInfo != null)
        {
            gunShootController.Init(PSIWeaponGunInfo);
        }
        foreach (TParticleSystem tParticleSystem in TParticleSystemMuzzleFlashsOnShot)
        {
            tParticleSystem.Init();
        }
        SetAllSpeeds();
    }

    public override void ReInitAiming(bool isAiming, long timeStamp, int seed)
    {
        base.ReInitAiming(isAiming, timeStamp, seed);
        gunShootController.ReInit(isAiming, timeStamp, seed);
    }

    public override void SetAllSpeeds()
    {
        foreach (TParticleSystem tParticleSystem in TParticleSystemMuzzleFlashsOnShot)
        {
            tParticleSystem.SetSimulationSpeed(NTTimeManager.SPEED_MODIFIER);
        }
    }

    public SaveWeaponGunController Save()
    {
        return new SaveWeaponGunController
        {
            SaveWeaponGunShootController = gunShootController.Save()
        };
    }

    public void Load(SaveWeaponGunController save)
    {
        gunShootController.Load(save == null ? null : save.SaveWeaponGunShootController);
        IsAiming = gunShootController.IsAiming;
    }

    private void Update()
    {
        if (Npc == null || !IsArmed || !IsAiming || PSIWeaponGunInfo == null)
        {
            return;
        }
        StatusController target = Npc.CreatureCombatController.StatusControllerTarget;
        if (target == null || Npc.CreatureCombatController.CombatInfoRangeFinal == null)
        {
            return;
        }

        gunShootController.Update();
        if (gunShootController.ShotInfos.Count == 0)
        {
            return;
        }

        // One volley per frame; further due volleys follow in the next frames.
        long timeStamp = gunShootController.ShotInfos[0].TimeStamp;
        gunShootController.ShotInfos.RemoveAt(0);
        FireVolley(target, timeStamp);
    }

    private void FireVolley(StatusController target, long timeStamp)
    {
        PSIWeaponGunInfo psi = PSIWeaponGunInfo;
        Transform output = TBulletOutput != null ? TBulletOutput.TransformOutput : transform;
        Transform outputPreCheck = TBulletOutput != null ? TBulletOutput.TransformOutputPreCheck : transform;

        for (int i = 0; i < psi.BulletsPerShot; i++)
        {
            // Every bullet draws from the shared seed and hands the global generator back.
            TRandom.SaveStateAndInitNew(ref gunShootController.CurrentSeed);
            int seed = TRandom.RandomMaxInt();
            CombatInfoRange combatInfoRange = Npc.CreatureCombatController.CombatInfoRangeFinal.GetCopy();
            ProjectileAimHitInfo projectileAimHitInfo = ProjectileAimHitInfo.Create(Npc);
            RaycastHit raycastHit;
            bool isHit = CombatManager.TryHitStatusControllerFromProjectile(outputPreCheck.position, output.position, combatInfoRange, PoolObjectProjectile.PROJECTILE_TYPE.BULLET_9MM, Npc, seed, out raycastHit, psi.ProjectileType, projectileAimHitInfo, false);
            if (!isHit)
            {
                PoolObjectProjectile projectile = (PoolObjectProjectile)ProjectileManager.GetPoolObjectArrow(psi.ProjectileType, EffectProjectileArrow.TYPE.PROJECTILE);
                Vector3 direction = CombatManager.CreateGunAccuracyDirection(target.GetAimMiddlePosition() - output.position, psi.ShootAccuracy);
                projectile.ReInit(Npc, ItemEquipment, output.position, direction, TRandom.RandomMaxInt(), combatInfoRange.RangeMax + 10f, timeStamp, psi.ProjectileType, projectileAimHitInfo);
                projectile.CombatInfo = combatInfoRange;
                projectile.ActivateObject();
            }
            TRandom.RestoreState();
        }

        TAudioController.Fire(psi.PSIAudioInfoShot, transform.position);
        foreach (TParticleSystem tParticleSystem in TParticleSystemMuzzleFlashsOnShot)
        {
            tParticleSystem.Stop();
        }
        foreach (TParticleSystem tParticleSystem in TParticleSystemMuzzleFlashsOnShot)
        {
            tParticleSystem.Play();
        }
    }
}
