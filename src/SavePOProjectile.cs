using System;
using UnityEngine;

/// <summary>
/// Saved state of PoolObjectProjectile.
/// PoolObjectProjectile.Save fills it and PoolObjectProjectile.Load reads it back.
/// </summary>
[Serializable]
public class SavePOProjectile
{
	public string Key;
	public Vector3 Direction;
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 NextPosition;
	public float FlightDistance;
	public bool IsHit;
	public Vector3 HitPosition;
	public float MaxDistance;
	public int Seed;
	public int DamageDealer;
	public int ItemRocket;
	public SaveNTTimerCoolDown SaveNTTimer;
	public string projectileType;
}
