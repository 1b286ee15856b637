using System;

/// <summary>
/// Saved state of CreatureJobCombatMelee.
/// CreatureJobCombatMelee.Save fills it and CreatureJobCombatMelee.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobCombatMelee : SaveJobBase
{
	public CreatureJobCombatMelee.PROGESSSTATE ProgressState;
	public CreatureJobCombatMelee.TYPE Type;
	public SaveNTTimerCoolDown ntTimerAfterAOE;
	public int NTIdentiyTarget;
	public SaveCombatHuntController SaveCombatHuntController;
	public SaveNTTimerCoolDown NTTimerDestroyItemContainer;
}
