using System;

/// <summary>
/// Saved state of NTTimerCustonSpeed.
/// NTTimerCustonSpeed.Save fills it and NTTimerCustonSpeed.Load reads it back.
/// </summary>
[Serializable]
public class SaveNTTimerCustonSpeed
{
	public long MaxTime;
	public long CurrentTime;
	public float SpeedFactorFast;
}
