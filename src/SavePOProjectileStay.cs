using System;
using UnityEngine;

/// <summary>
/// Saved staying projectile of the pool: where it sticks, its item and who shot it. Key is the
/// key of its EffectProjectileStay.
/// </summary>
[Serializable]
public class SavePOProjectileStay
{
	public string Key;
	public Vector3 Position;
	public Quaternion Rotation;
	/// <summary>
	/// Item id of the projectile; -1 for none.
	/// </summary>
	public int ItemID;
	/// <summary>
	/// NTIdentity id of the shooter.
	/// </summary>
	public int DamageDealer;
	public long TimeStampStart;
}
