using System;

/// <summary>
/// Saved state of an NTTimerCoolDown.
/// </summary>
[Serializable]
public class SaveNTTimerCoolDown
{
	public long MaxTime;
	public long CurrentTime;
}
