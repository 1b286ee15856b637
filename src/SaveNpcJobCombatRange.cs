using System;

/// <summary>
/// Saved state of NpcJobCombatRange.
/// NpcJobCombatRange.Save fills it and NpcJobCombatRange.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobCombatRange : SaveJobBase
{
	public NpcJobCombatRange.PROGESSSTATE ProgressState;
	public int NTIdentiyTarget;
	public NpcJobCombatRange.TYPE Type;
	public SaveCombatHuntController SaveCombatHuntController;
}
