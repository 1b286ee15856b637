/// <summary>
/// Shared network setting values that several parts of the game agree on.
/// </summary>
public static class NTSettingsBase
{
	/// <summary>
	/// What a power switch is set to. Stored as its int value in the switch's wanted and current
	/// state, which are synced as ints.
	/// </summary>
	public enum BuildeComponentPowerSwitchState
	{
		OFF,
		ON,
		TIMER,
	}
}
