using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIPlayerRadioMessageInfo.
/// AIPlayerRadioMessageInfo.Save fills it and AIPlayerRadioMessageInfo.Load reads it back.
/// The decimal prices are stored as strings.
/// </summary>
[Serializable]
public class SaveAIPlayerRadioMessageInfo
{
	/// <summary>
	/// KeyThis of the AIRadioMessageInfo.
	/// </summary>
	public string AIRadioMessageInfo;
	public int ID;
	public List<int> SlotsSelected = new List<int>();
	/// <summary>
	/// decimal written with ToString.
	/// </summary>
	public string TimePrice;
	/// <summary>
	/// decimal written with ToString.
	/// </summary>
	public string FullPrice;
	public int TimeSteps;
	public float Time;
	public bool IsCallDone;
	public int NpcsCountOnCall;
	public SaveNTTimerExpire NTTimerArrive;
}
