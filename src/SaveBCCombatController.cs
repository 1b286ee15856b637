using System;

/// <summary>
/// Saved state of BCCombatController.
/// BCCombatController.Save fills it and BCCombatController.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCCombatController
{
	public int NTIdentidyIDTarget;
}
