/*
 * Holds the pool objects saved with a game, one list per kind: bullets, arrows, staying
 * projectiles, rockets, artillery projectiles, shells and explosions.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of PoolObjectManager.
/// PoolObjectManager.Save fills it and PoolObjectManager.Load reads it back.
/// </summary>
[Serializable]
public class SavePoolObjectManager
{
	/// <summary>
	/// Bullets and arrows share one save type, so only the list an entry is in tells the two kinds
	/// apart.
	/// </summary>
	public List<SavePOProjectile> SavePOProjectilesBullet = new List<SavePOProjectile>();
	public List<SavePOProjectile> SavePOProjectilesArrow = new List<SavePOProjectile>();
	public List<SavePOProjectileStay> SavePOProjectilesStay = new List<SavePOProjectileStay>();
	public List<SavePORocket> SavePORockets = new List<SavePORocket>();
	public List<SavePOArtilleryProjectile> SavePOArtilleryProjectiles = new List<SavePOArtilleryProjectile>();
	public List<SavePOShell> SavePOShells = new List<SavePOShell>();
	public List<SavePOExplosion> SavePOExplosions = new List<SavePOExplosion>();
}
