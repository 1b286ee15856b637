/*
 * Flat record of one creature's combat state: its combat, hunting and fleeing flags, a target as
 * an int, the melee sub-record, one expire timer and three cool-down timers, each in its own save
 * form.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of CreatureCombatController.
/// CreatureCombatController.Save fills it and CreatureCombatController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcCombatController
{
	public bool SaveCombatState;
	public bool IsUnArmedInCombatState;
	public bool SaveHuntingState;
	public bool IsInHuntingDirectState;
	public bool IsInBreakDownState;
	public bool IsFleeing;
	public bool IsFleeingActiveRunning;
	public bool IsFleeingCaptive;
	public bool IsInMeleeCombat;
	public bool IsInRangeCombat;
	public bool IsAttackingOwnBCs;
	public int StatusControllerTargetID;
	public SaveCombatMeeleController CombatMeleeController;
	public SaveNTTimerExpire NTTimerImmoAfter;
	public SaveNTTimerCoolDown NTTimerCheckAttack;
	public SaveNTTimerCoolDown NTTimerCheckRangeAttack;
	public SaveNTTimerCoolDown NTTimerCombatViewDisabled;
	public bool IsCheckAttack;
	public bool IsCheckRangeAttack;
	/// <summary>
	/// Starts as an empty list, so a newly built record carries no entries rather than null.
	/// </summary>
	public List<int> StatusControllersAttackingThisMelee = new List<int>();
}
