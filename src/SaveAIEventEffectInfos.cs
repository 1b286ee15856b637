using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIEventEffectInfos.
/// AIEventEffectInfos.Save fills it and AIEventEffectInfos.Load reads it back. AIEventLightingStrike keeps it as SaveAIEventBCEffectInfos.
/// One entry per effect, at the same index in every list; the hit object is kept by its network id.
/// </summary>
[Serializable]
public class SaveAIEventEffectInfos
{
	public List<int> NTIdentityIDs = new List<int>();
	public List<int> OwnerIDs = new List<int>();
	public List<float> Damages = new List<float>();
	public List<float> OverPoweredTimes = new List<float>();
	public List<float> BatteryValues = new List<float>();
	public List<long> TimeStampsOverPoweredEnd = new List<long>();
	public List<bool> IsOverPoweredReleased = new List<bool>();
}
