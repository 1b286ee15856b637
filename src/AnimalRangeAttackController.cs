/*
 * Handles ranged attacks for animals whose combat info allows gun or rocket fire. On each server
 * or client update, while a target exists, it ticks the gun shoot controller and consumes at most
 * one queued shot. Gun shots hit-test each bullet and spawn a pooled projectile on a miss. Rockets
 * are spawned and broadcast only on the server, and clients spawn them from the received message.
 * Each consumed shot restarts the muzzle flashes and plays a shot sound. Init or Load must set
 * Animal before any other call.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalRangeAttackController : MonoBehaviour
{
	public AnimalRangeAttackController()
	{
	}

	public void Init(Animal animal)
	{
		this.Animal = animal;
		// Non-ranged animals keep their default combat settings, and their muzzle flashes and gun
		// controller are never initialized.
		if (!this.IsRangeAttackValid())
		{
			return;
		}
		this.Animal.CreatureCombatController.IsRangeAttackAnimal = true;
		// Widens the view range to the weapon's maximum range, so targets are seen as far away as
		// they can be shot.
		this.Animal.CreatureCombatController.CombatViewController.ViewRange = this.Animal.ItemCreature.PSICreatureCombatInfo.PSICombatInfoRange.RangeMax;
		this.gunShootController.Init(animal.ItemCreature);
		foreach (TParticleSystem tparticleSystem in this.TParticleSystemMuzzleFlashsOnShot)
		{
			tparticleSystem.Init();
		}
	}

	/// <summary>
	/// Sets aiming on the combat controller and here, and reseeds the gun controller with the time
	/// stamp and seed. It also clears IsShotFired, so a new aim starts with no shot fired.
	/// </summary>
	public void SetAimingAtTimeStamp(bool isAiming, long timeStamp, int seed)
	{
		this.Animal.CreatureCombatController.IsAiming = isAiming;
		this.ReInitAiming(isAiming, timeStamp, seed);
		this.SetAiming(isAiming);
		this.IsShotFired = false;
		if (this.Animal.UIIconHealthPanelScript != null)
		{
			this.Animal.UIIconHealthPanelScript.SetAimingActive(isAiming);
		}
	}

	public bool IsRangeAttackValid()
	{
		return this.Animal.ItemCreature.PSICreatureCombatInfo.IsRangeAttackValid || this.Animal.ItemCreature.PSICreatureCombatInfo.IsRangeRocketAttackValid;
	}

	public void ReInitAiming(bool isAiming, long timeStamp, int seed)
	{
		this.gunShootController.ReInit(isAiming, timeStamp, seed);
	}

	public void Load(SaveAnimalRangeAttackController save)
	{
		// Needs the save to hold at least one particle entry per muzzle flash, in the order Save
		// writes them.
		for (int i = 0; i < this.TParticleSystemMuzzleFlashsOnShot.Count; i++)
		{
			this.TParticleSystemMuzzleFlashsOnShot[i].Init();
			this.TParticleSystemMuzzleFlashsOnShot[i].Load(save.TParticleSystems[i]);
		}
		this.gunShootController.Load(save.SaveWeaponGunShootController);
		this.IsArmed = save.IsArmed;
		this.IsAiming = save.IsAiming;
		if (!this.IsRangeAttackValid())
		{
			return;
		}
		this.Animal.CreatureCombatController.IsRangeAttackAnimal = true;
		this.Animal.CreatureCombatController.CombatViewController.ViewRange = this.Animal.ItemCreature.PSICreatureCombatInfo.PSICombatInfoRange.RangeMax;
		if (this.Animal.UIIconHealthPanelScript != null)
		{
			this.Animal.UIIconHealthPanelScript.SetAimingActive(this.IsAiming);
		}
	}

	public SaveAnimalRangeAttackController Save()
	{
		SaveAnimalRangeAttackController saveAnimalRangeAttackController = new SaveAnimalRangeAttackController
		{
			SaveWeaponGunShootController = this.gunShootController.Save(),
			IsArmed = this.IsArmed,
			IsAiming = this.IsAiming
		};
		using (List<TParticleSystem>.Enumerator enumerator = this.TParticleSystemMuzzleFlashsOnShot.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TParticleSystem tparticleSystem = enumerator.Current;
				saveAnimalRangeAttackController.TParticleSystems.Add(tparticleSystem.Save(false));
			}
		}
		return saveAnimalRangeAttackController;
	}

	public void SetAiming(bool isAiming)
	{
		this.IsAiming = isAiming;
	}

	public void SetArmed(bool isArmed)
	{
		this.IsArmed = isArmed;
	}

	public void UpdateServer()
	{
		this.UpdateController();
	}

	public void UpdateClient()
	{
		this.UpdateController();
	}

	/// <summary>
	/// Returns early without a target, so the aiming bar and the gun controller stop advancing
	/// until a target is set.
	/// </summary>
	private void UpdateController()
	{
		if (!this.IsRangeAttackValid())
		{
			return;
		}
		if (this.Animal.CreatureCombatController.StatusControllerTarget == null)
		{
			return;
		}
		if (this.Animal.UIIconHealthPanelScript != null)
		{
			this.Animal.UIIconHealthPanelScript.SetAimingValue(this.gunShootController.AimingFactor);
		}
		this.gunShootController.Update();
		// Only the oldest queued shot is handled per update. Any others wait for later updates.
		if (this.gunShootController.ShotInfos.Count > 0)
		{
			long timeStamp = this.gunShootController.ShotInfos[0].TimeStamp;
			this.gunShootController.ShotInfos.RemoveAt(0);
			this.IsShotFired = true;
			if (this.Animal.ItemCreature.PSICreatureCombatInfo.IsRangeAttackValid)
			{
				PSIWeaponGunInfo psiweaponGunInfo = this.Animal.ItemCreature.PSICreatureCombatInfo.PSIWeaponGunInfo;
				int bulletsPerShot = psiweaponGunInfo.BulletsPerShot;
				for (int i = 0; i < bulletsPerShot; i++)
				{
					// For each bullet, TRandom switches to a state built from the gun controller's
					// CurrentSeed, which is passed by reference. RestoreState then brings back the
					// earlier state, so per-bullet random values come from that seed and not from
					// the global sequence.
					TRandom.SaveStateAndInitNew(ref this.gunShootController.CurrentSeed);
					int seed = TRandom.RandomMaxInt();
					// Each bullet gets its own copy of the combat info, and a spawned projectile
					// keeps that copy as its CombatInfo.
					CombatInfoRange combatInfoRange = this.Animal.CreatureCombatController.CombatInfoRangeFinal.GetCopy();
					ProjectileAimHitInfo projectileAimHitInfo = ProjectileAimHitInfo.Create(this.Animal);
					RaycastHit raycastHit;
					// An immediate hit test runs between the two output points first. A travelling
					// projectile is spawned only when that test reports no hit.
					bool flag = CombatManager.TryHitStatusControllerFromProjectile(this.TBulletOutput.TransformOutputPreCheck.position, this.TBulletOutput.TransformOutput.position, combatInfoRange, PoolObjectProjectile.PROJECTILE_TYPE.BULLET_9MM, this.Animal, seed, out raycastHit, psiweaponGunInfo.ProjectileType, projectileAimHitInfo, false);
					if (!flag)
					{
						PoolObjectProjectile poolObjectProjectile = (PoolObjectProjectile)ProjectileManager.GetPoolObjectArrow(psiweaponGunInfo.ProjectileType, EffectProjectileArrow.TYPE.PROJECTILE);
						Vector3 position = this.TBulletOutput.TransformOutput.position;
						// Aims at the target's middle point, then scatters the direction by the
						// weapon's accuracy.
						Vector3 vector = this.Animal.CreatureCombatController.StatusControllerTarget.GetAimMiddlePosition() - this.TBulletOutput.TransformOutput.position;
						vector = CombatManager.CreateGunAccuracyDirection(vector, psiweaponGunInfo.ShootAccuracy);
						// The projectile's range is the combat maximum range plus 10.
						poolObjectProjectile.ReInit(this.Animal, this.Animal.ItemCreature, position, vector, TRandom.RandomMaxInt(), combatInfoRange.RangeMax + 10f, timeStamp, psiweaponGunInfo.ProjectileType, projectileAimHitInfo);
						poolObjectProjectile.CombatInfo = combatInfoRange;
						poolObjectProjectile.ActivateObject();
					}
					TRandom.RestoreState();
				}
				this.TAudioController.Fire(this.Animal.ItemCreature.PSICreatureCombatInfo.PSIWeaponGunInfo.PSIAudioInfoShot, base.transform.position);
			}
			else if (this.Animal.ItemCreature.PSICreatureCombatInfo.IsRangeRocketAttackValid)
			{
				PSIWeaponRPGInfo psiweaponRPGInfo = this.Animal.ItemCreature.PSICreatureCombatInfo.PSIWeaponRPGInfo;
				// Rockets are spawned by the server alone. It spawns one locally and sends the
				// same message to clients, who spawn through NTShootRocketClient. The direction
				// already includes ShootSpeed.
				if (NTSettings.IsServer())
				{
					Vector3 vector2 = this.Animal.CreatureCombatController.StatusControllerTarget.GetAimMiddlePosition() - this.TBulletOutput.TransformOutput.position;
					vector2 = CombatManager.CreateGunAccuracyDirection(vector2, psiweaponRPGInfo.ShootAccuracy);
					vector2 *= psiweaponRPGInfo.ShootSpeed;
					Vector3 position2 = this.TBulletOutput.TransformOutput.position;
					NTS_CombatSpawnRocket nts_CombatSpawnRocket = new NTS_CombatSpawnRocket
					{
						TimeStamp = timeStamp,
						NTIdentityNpc = this.Animal.NTIdentity.ID,
						Position = position2,
						Direction = vector2
					};
					this.NTSpawnRocket(nts_CombatSpawnRocket);
					MainManager.NetworkMainManager.NetworkCombatManager.SendCombatSpawnRocketServer(nts_CombatSpawnRocket);
				}
				this.TAudioController.Fire(this.Animal.ItemCreature.PSICreatureCombatInfo.PSIWeaponRPGInfo.PSIAudioInfoShot, base.transform.position);
			}
			// Every flash is stopped before any is replayed, so flashes restart even while
			// playing.
			foreach (TParticleSystem tparticleSystem in this.TParticleSystemMuzzleFlashsOnShot)
			{
				tparticleSystem.Stop();
			}
			foreach (TParticleSystem tparticleSystem2 in this.TParticleSystemMuzzleFlashsOnShot)
			{
				tparticleSystem2.Play();
			}
		}
	}

	private void NTSpawnRocket(NTS_CombatSpawnRocket nts)
	{
		PORocket poolObjectRocket = (PORocket)ProjectileManager.GetPoolObjectRocket(this.Animal.ItemCreature.PSICreatureCombatInfo.PSIRocket.ProjectileType);
		poolObjectRocket.ReInit(this.Animal, this.Animal.ItemCreature, nts.Position, nts.Direction, this.Animal.ItemCreature.PSICreatureCombatInfo.PSIExplosion, nts.TimeStamp);
		poolObjectRocket.ActivateObject();
	}

	public void NTShootRocketClient(NTS_CombatSpawnRocket nts)
	{
		this.NTSpawnRocket(nts);
	}

	/// <summary>
	/// Muzzle flashes follow the global time speed modifier.
	/// </summary>
	public void SetAllSpeeds()
	{
		foreach (TParticleSystem tparticleSystem in this.TParticleSystemMuzzleFlashsOnShot)
		{
			tparticleSystem.SetSimulationSpeed(NTTimeManager.SPEED_MODIFIER);
		}
	}

	public void CalculateAngleToTarget(Vector3 myPosition, Vector3 targetPosition, Vector3 lookDirection)
	{
	}

	[SerializeField]
	public TBulletOutput TBulletOutput;

	public Animal Animal;

	public bool IsArmed;

	public bool IsAiming;

	/// <summary>
	/// Set when a shot is consumed and cleared only by SetAimingAtTimeStamp.
	/// </summary>
	public bool IsShotFired;

	public WeaponControllerPistol.GunShootController gunShootController = new WeaponControllerPistol.GunShootController();

	[SerializeField]
	public List<TParticleSystem> TParticleSystemMuzzleFlashsOnShot = new List<TParticleSystem>();

	[SerializeField]
	public TAudioController TAudioController = new TAudioController();
}
