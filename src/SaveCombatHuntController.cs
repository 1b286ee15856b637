using System;

/// <summary>
/// Saved state of a CombatHuntController: the block the target stood on at the last
/// recalculation (-1 for none) and the check timer.
/// </summary>
[Serializable]
public class SaveCombatHuntController
{
	public int NTIdentityIDTerrainBlockTarget = -1;
	public SaveNTTimerCoolDown NTTimerCheck;
}
