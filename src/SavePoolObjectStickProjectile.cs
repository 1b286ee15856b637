using System;

/// <summary>
/// Saved state of PoolObjectStickProjectile.
/// PoolObjectStickProjectile.Save fills it and PoolObjectStickProjectile.Load reads it back.
/// </summary>
[Serializable]
public class SavePoolObjectStickProjectile
{
	public SaveNTTimerCoolDown saveNTTimer;
}
