/*
 * Runs an NPC job that keeps the NPC moving along a terrain path while ProgressState is AHHH. Each
 * server and client tick drives movement through the base class. When the base reports IS_READY,
 * the server moves to the next path target and stays in AHHH. The server first checks and rebuilds
 * the network init struct, then CreateFromNTS installs the job on the NPC.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcJobBurning : CreatureJob
{
	protected void ReInit(Npc npc, NTS_NpcJobBurningInit nts)
	{
		// Registers the job with the shared static NpcJobInfo before the path is initialised from
		// the network data.
		base.ReInit(npc, NpcJobBurning.NpcJobInfo);
		base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
	}

	public void Load(SaveNpcJobBurning save)
	{
		this.ProgressState = save.ProgressState;
	}

	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid)
		{
			return null;
		}
		return LanguageManager.GetEntry("colonist_doing_burning00");
	}

	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (this.ProgressState == NpcJobBurning.PROGESSSTATE.AHHH)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = base.UpdateNpcJobGoingToTerrainBlock();
			// When movement reports IS_INVALID, the tick ends here and ProgressState is left
			// unchanged.
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				// Only the server advances the path target; the client branch below just keeps its
				// state.
				base.NextTerrainPathTarget();
				this.ProgressState = NpcJobBurning.PROGESSSTATE.AHHH;
			}
		}
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.ProgressState == NpcJobBurning.PROGESSSTATE.AHHH)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = base.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = NpcJobBurning.PROGESSSTATE.AHHH;
			}
		}
	}

	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		base.FinishJob(npcJobFinishReason, nextJob);
	}

	public static NpcJobBurning CreateFromNTS(NTS_NpcJobBurningInit nts)
	{
		Npc objectAs = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		// Ends the NPC's current job first, using the finish reason sent in the init struct, so
		// the new job replaces a cleared slot.
		objectAs.NpcJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		NpcJobBurning npcJobBurning = new NpcJobBurning();
		npcJobBurning.ReInit(objectAs, nts);
		objectAs.NpcJobController.SetNewNpcJob(npcJobBurning, null);
		return npcJobBurning;
	}

	public static bool CheckNTSValidServer(ref NTS_NpcJobBurningInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc objectAs = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		// On failure the check fills invalid, and the caller gets false with nts left untouched.
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, objectAs.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		// nts is overwritten by a rebuilt struct whose path is converted into terrain-block
		// targets.
		nts = NpcJobBurning.CreateNTS(objectAs, NTS_PathNavigatorInit.ConvertToTerrainBlocksTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit));
		return true;
	}

	public static JobSelectInfo CreateJobSelectInfo(Npc npc)
	{
		return new JobSelectInfo(NpcJobBurning.NpcJobInfo).RetNull<JobSelectInfo>();
	}

	public static NTS_NpcJobBurningInit CreateNTS(Npc npc, List<TerrainBlock> terrainBlocksTarget)
	{
		return new NTS_NpcJobBurningInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlocksTarget, -1f)
		};
	}

	public SaveNpcJobBurning Save()
	{
		return new SaveNpcJobBurning
		{
			ProgressState = this.ProgressState
		};
	}

	/// <summary>
	/// A new job starts in AHHH because it is the enum's default value.
	/// </summary>
	public NpcJobBurning.PROGESSSTATE ProgressState;

	public static JobInfo NpcJobInfo = new JobInfo
	{
		TypeJob = typeof(NpcJobBurning)
	};

	private static List<TerrainBlock> terrainBlocksTarget = new List<TerrainBlock>();

	public enum PROGESSSTATE
	{
		AHHH,
		FINISHED
	}
}
