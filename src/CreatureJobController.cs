/*
 * Tracks a creature's current job. Replacing the job finishes the old one with a reason and passes
 * in its successor, then refreshes the creature's player controller entry and calls a stop-timer
 * hook. SetLoadJob assigns a job without finishing anything. On destruction the job's path
 * navigator is handed back to TerrainPathManager. Init must run first, because these steps read
 * Creature.
 */
using UnityEngine;
public class CreatureJobController : MonoBehaviour
{
	public JobBase CurrentJob;

	public Creature Creature;

	public JobFinishReason LastJobFinishReason;

	public CreartureJobRecommendationController CreartureJobRecommendationController = new CreartureJobRecommendationController();

	/// <summary>
	/// Nothing in this class reads or writes this field.
	/// </summary>
	public object NTS_WFSV;

	private bool isWFSV;

	public virtual void Init(Creature creature)
	{
		this.CreartureJobRecommendationController.Init(creature);
		this.Creature = creature;
	}

	public virtual void SetNewNpcJob(JobBase npcJob, JobFinishReason npcJobFinishReason = null)
	{
		if (this.CurrentJob != null)
		{
			// The old job receives both the finish reason and the job that replaces it.
			this.CurrentJob.FinishJob(npcJobFinishReason, npcJob);
		}
		this.CurrentJob = npcJob;
		PlayerNpcController.TryReInitExistingCreatureS(this.Creature);
		this.StopPlayerCommandTimer();
	}

	public virtual void StopPlayerCommandTimer()
	{
	}

	/// <summary>
	/// Unlike SetNewNpcJob, this does not finish the previous job, re-init the player controller or
	/// call the timer hook.
	/// </summary>
	public void SetLoadJob(JobBase npcJob)
	{
		this.CurrentJob = npcJob;
	}

	public void OnDestroyCreature()
	{
		if (this.CurrentJob != null && this.CurrentJob.TerrainPathNavigator != null)
		{
			TerrainPathManager.GiveBackTerrainPathNavigator(this.CurrentJob.TerrainPathNavigator);
		}
	}

	public virtual bool IsWFSV()
	{
		return this.isWFSV;
	}

	public virtual void Unlock_ISWFSV()
	{
		this.isWFSV = false;
	}

	/// <summary>
	/// The nts argument is ignored; only the flag is set.
	/// </summary>
	public virtual void Lock_ISWFSV(object nts)
	{
		this.isWFSV = true;
	}

	/// <summary>
	/// CurrentJob must already be set, because its path is rebuilt from the message's init data.
	/// </summary>
	public virtual void ResetPathFromNTS(NTS_NpcJobRecalculatePath nts)
	{
		this.CurrentJob.ReInitPath(nts.NTS_NpcJobNpcInit);
		Log.Writeln(Log.INFO, "Path recalculated: " + this.Creature.CreatureControlInfo.FirstName);
	}
}
