using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells a shooter whether its target can be hit from where it stands: within range and in line
/// of sight, past anything of its own owner. The raycasts are costly, so the answer is renewed at
/// most once per CHECK_INTERVAL; until the first check the target counts as valid.
/// </summary>
public class CombatTargetController
{
	/// <summary>
	/// Game ms between two checks.
	/// </summary>
	public const long CHECK_INTERVAL = 500L;

	public bool IsTargetValid = true;

	private NTTimerCoolDown ntTimerCheck = new NTTimerCoolDown(CombatTargetController.CHECK_INTERVAL);

	public CombatTargetController()
	{
		// The first Update checks at once.
		this.ntTimerCheck.SetMax();
	}

	public void Update(StatusController statusControllerMain, StatusController statusControllerTarget, float rangeMax)
	{
		this.ntTimerCheck.Update();
		if (!this.ntTimerCheck.CheckWithResetNoOverFlow())
		{
			return;
		}
		if (statusControllerMain == null || StatusController.IsSCDestroyed(statusControllerTarget))
		{
			this.IsTargetValid = false;
			return;
		}
		CombatController combatController = CombatController.TryGetCombatControllerOfObject(statusControllerMain.ReferencedObject);
		List<Collider> collidersToIgnore = (combatController == null) ? null : combatController.CombatViewController.CollidersdIgnoreRayCast;
		this.IsTargetValid = CombatManager.CheckInRangeAndVisibleRayCastAll(statusControllerMain, statusControllerTarget, rangeMax, statusControllerMain.GetOwnerID(), collidersToIgnore);
	}
}
