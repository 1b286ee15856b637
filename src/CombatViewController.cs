using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a fighter sees: the hostile creatures and turrets within its view range and line of
/// sight, nearest first (StatusControllerTargets). The search itself is
/// CombatManager.UpdateCombatViewController; the flags here say whom to look for:
/// "Hostile" takes those whose owner is hostile to the fighter's owner, "Main" takes all of the
/// kind (e.g. the player's "shoot animals" switch).
/// </summary>
public class CombatViewController
{
	/// <summary>
	/// How often Update searches again, in game ms.
	/// </summary>
	public const long UPDATE_INTERVAL = 500L;

	/// <summary>
	/// The fighter's own status controller: the eye the view looks from and the owner it takes
	/// sides for.
	/// </summary>
	public StatusController StatusController;

	public List<StatusController> StatusControllerTargets = new List<StatusController>();

	/// <summary>
	/// The fighter's own colliders, switched off during its line-of-sight raycasts.
	/// </summary>
	public List<Collider> CollidersdIgnoreRayCast = new List<Collider>();

	public float ViewRange;

	public bool IsViewDisabled;

	public bool IsSearchNpcsHostile = true;

	public bool IsSearchNpcsMain;

	public bool IsSearchAnimalsHostile = true;

	public bool IsSearchAnimalsMain;

	public bool IsSearchTurrets = true;

	private NTTimerCoolDown ntTimerUpdate = new NTTimerCoolDown(CombatViewController.UPDATE_INTERVAL);

	public CombatViewController()
	{
		// The first Update searches at once.
		this.ntTimerUpdate.SetMax();
	}

	public void Clear()
	{
		this.StatusControllerTargets.Clear();
	}

	/// <summary>
	/// Per-tick update: searches again every UPDATE_INTERVAL and in between drops targets that
	/// died or were destroyed.
	/// </summary>
	public void Update()
	{
		this.ntTimerUpdate.Update();
		if (this.ntTimerUpdate.CheckWithResetNoOverFlow())
		{
			this.UpdateViewControllerTargets();
			return;
		}
		this.StatusControllerTargets.RemoveAll((StatusController sc) => StatusController.IsSCDestroyed(sc) || sc.IsDead());
	}

	/// <summary>
	/// Searches the targets now. A view without its own status controller sees nothing.
	/// </summary>
	public void UpdateViewControllerTargets()
	{
		if (this.StatusController == null)
		{
			this.Clear();
			return;
		}
		CombatManager.UpdateCombatViewController(this, this.StatusController.GetOwnerID());
	}

	/// <summary>
	/// True when at least one target can still be fought.
	/// </summary>
	public bool IsAnyTargetAlive()
	{
		foreach (StatusController statusController in this.StatusControllerTargets)
		{
			if (!StatusController.IsSCDestroyed(statusController) && !statusController.IsDead())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Forgets a creature that is about to be destroyed.
	/// </summary>
	public void TryRemoveDestroyedCreature(StatusController statusController)
	{
		this.StatusControllerTargets.Remove(statusController);
	}
}
