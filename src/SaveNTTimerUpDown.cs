using System;

/// <summary>
/// Saved state of an NTTimerUpDown; its times and mode come from the owner's setup.
/// </summary>
[Serializable]
public class SaveNTTimerUpDown
{
	public bool IsOn;
	public float CurrentValue;
}
