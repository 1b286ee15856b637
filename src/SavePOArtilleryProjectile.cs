using System;
using UnityEngine;

/// <summary>
/// Saved state of PoolObjectProjectileCurve.
/// PoolObjectProjectileCurve.Save fills it and PoolObjectProjectileCurve.Load reads it back.
/// </summary>
[Serializable]
public class SavePOArtilleryProjectile
{
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 NextPosition;
	public int DamageDealer;
	public int ItemWeapon;
	public SaveNTTimerCoolDown SaveNTTimer;
	public SaveNTTimerCount SaveNTTimerCount;
	public SaveFlightPath SaveFlightPath;
	public string Key;
}
