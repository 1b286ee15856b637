using System;
using UnityEngine;

/// <summary>
/// Saved state of PoolObjectShell.
/// PoolObjectShell.Save fills it and PoolObjectShell.Load reads it back.
/// </summary>
[Serializable]
public class SavePOShell
{
	public Vector3 Position;
	public Quaternion Rotation;
	public SaveNTTimerCoolDown SaveNTTimer;
	public Vector3 RBVelocity;
	public Vector3 RBAngularVelocity;
	public string Key;
}
