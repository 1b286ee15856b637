using System;
using UnityEngine;

/// <summary>
/// Saved rocket of the pool: where it flies and who shot it. Key is the key of its
/// EffectProjectileRocket.
/// </summary>
[Serializable]
public class SavePORocket
{
	public string Key;
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 Direction;
	public Vector3 NextPosition;
	/// <summary>
	/// NTIdentity id of the shooter.
	/// </summary>
	public int DamageDealer;
	/// <summary>
	/// Item id of the rocket; -1 for none.
	/// </summary>
	public int ItemRocket;
	public SaveNTTimerCoolDown SaveNTTimer;
}
