using System;

/// <summary>
/// Saved state of a CombatMeeleController: the swing rhythm it runs and how far it has got.
/// </summary>
[Serializable]
public class SaveCombatMeeleController
{
	public long TimeStampStart;
	public long SwingTime;
	public long HitOffsetTime;
	public int SwingsStarted;
	public int AttacksCount;
	public int CurrentSeed;
}
