/*
 * Serializable snapshot of a creature's jump state (flags, current and target blocks, end
 * rotation), an underground trigger with its hole and particle effect, a butcher progress
 * controller, and the separate cool-down timers for jumping, active jumping and the underground
 * trigger.
 */
using System;

/// <summary>
/// Saved state of CreatureStaticPositionController.
/// CreatureStaticPositionController.Save fills it and CreatureStaticPositionController.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureStaticPositionController
{
	/// <summary>
	/// IsInJump and IsInActiveJump are kept apart, each matched by its own timer below
	/// (NTTimerJump, NTTimerActiveJump).
	/// </summary>
	public bool IsInJump;
	public bool IsInActiveJump;
	public int MaterialIndex;
	public int TerrainBlockJumpCurrent;
	public int TerrainBlockJumpTarget;
	public int TerrainBlockCSP;
	public float EndRotationJumpTarget;
	public bool IsDespawnOnTrigger;
	public float WaitTimeJobAfter;
	public SaveNTTimerCoolDown NTTimerJump;
	public SaveNTTimerCoolDown NTTimerActiveJump;
	public SaveNTTimerCoolDown NTTimerTriggerUnderGound;
	public SaveUndergroundHoleController UndergroundHoleController;
	public SaveTParticleSystem TParticleSystemUnderGound;
	public SaveNTProgressController NTProgressControllerButcher;
}
