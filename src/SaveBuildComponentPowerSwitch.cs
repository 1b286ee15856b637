using System;

/// <summary>
/// Saved state of BuildComponentPowerSwitch.
/// BuildComponentPowerSwitch.Save fills it and BuildComponentPowerSwitch.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentPowerSwitch
{
	/// <summary>
	/// Set by every Save(): the state is in WantIntState.
	/// </summary>
	public bool IsNewInit;
	public bool IsSwitchOn;
	public Tools.SaveWantTimeSchedule WantTimeSchedule;
	public Tools.SaveWantInt WantIntState;
	public float RotationSwitch;
	/// <summary>
	/// Plain on/off flag of older saves; read only when IsNewInit is false.
	/// </summary>
	public bool IsOnWant;
	/// <summary>
	/// Plain on/off flag of older saves; read only when IsNewInit is false.
	/// </summary>
	public bool IsOnCurrent;
}
