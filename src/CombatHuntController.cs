using UnityEngine;

/// <summary>
/// Follows a moving target for a job that has to stay close to it (melee, shooting, talking):
/// it remembers the block the target stood on when the job's standing place was last worked out
/// (ReInit), and at most once per CHECK_INTERVAL tells the job whether that place must be worked
/// out again.
/// </summary>
public class CombatHuntController
{
	/// <summary>
	/// Game ms between two checks, so a running target does not cause a new path every tick.
	/// </summary>
	public const long CHECK_INTERVAL = 1000L;

	private TerrainBlock terrainBlockTarget;

	private NTTimerCoolDown ntTimerCheck = new NTTimerCoolDown(CombatHuntController.CHECK_INTERVAL);

	/// <summary>
	/// Takes the target's current block as the one the standing place was worked out for.
	/// </summary>
	public void ReInit(StatusController statusControllerTarget)
	{
		this.terrainBlockTarget = (statusControllerTarget == null) ? null : statusControllerTarget.GetTerrainBlockOfStatusController();
		this.ntTimerCheck.ReInit(CombatHuntController.CHECK_INTERVAL);
	}

	/// <summary>
	/// Melee and talking: true when the target has left the block it stood on, so the creature
	/// needs a new block next to it.
	/// </summary>
	public bool UpdateMelee(StatusController statusControllerMain, StatusController statusControllerTarget)
	{
		if (!this.UpdateTimer())
		{
			return false;
		}
		return this.IsTargetMoved(statusControllerTarget);
	}

	/// <summary>
	/// Shooting: true when the target has moved and the block the shooter walks to
	/// (terrainBlockShooter) is no longer within hunting range of it, or when the target cannot be
	/// hit from where the shooter is (isTargetValid false, from CombatTargetController).
	/// </summary>
	public bool UpdateRange(TerrainBlock terrainBlockShooter, StatusController statusControllerTarget, float rangeHunting, bool isTargetValid)
	{
		if (!this.UpdateTimer())
		{
			return false;
		}
		if (!isTargetValid)
		{
			return true;
		}
		if (!this.IsTargetMoved(statusControllerTarget))
		{
			return false;
		}
		if (terrainBlockShooter == null || statusControllerTarget == null)
		{
			return true;
		}
		return !CombatManager.IsStatusControllerInRange(TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlockShooter), statusControllerTarget, rangeHunting);
	}

	public SaveCombatHuntController Save()
	{
		return new SaveCombatHuntController
		{
			NTIdentityIDTerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(this.terrainBlockTarget),
			NTTimerCheck = this.ntTimerCheck.Save()
		};
	}

	public void Load(SaveCombatHuntController save)
	{
		if (save == null)
		{
			return;
		}
		this.terrainBlockTarget = (save.NTIdentityIDTerrainBlockTarget == -1) ? null : NTIdentityManager.GetObjectAs<TerrainBlock>(save.NTIdentityIDTerrainBlockTarget);
		if (save.NTTimerCheck != null)
		{
			this.ntTimerCheck.Load(save.NTTimerCheck);
		}
	}

	private bool UpdateTimer()
	{
		this.ntTimerCheck.Update();
		return this.ntTimerCheck.CheckWithResetNoOverFlow();
	}

	private bool IsTargetMoved(StatusController statusControllerTarget)
	{
		if (statusControllerTarget == null)
		{
			return false;
		}
		return statusControllerTarget.GetTerrainBlockOfStatusController() != this.terrainBlockTarget;
	}
}
