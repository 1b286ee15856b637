using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every creature job (CreatureJob and the Npc jobs). It holds the creature doing the job,
/// the job's JobInfo (CurrentJobInfo), the path the creature walks for it (TerrainPathNavigator
/// plus the list of target blocks and how many of them are reached) and the client-invalid flag.
/// It also owns the table of finish reasons, whose index is sent over the network.
///
/// Flow: a job is created from its NTS, ReInit (CreatureJob) calls Init, InitNTSAndPath takes the
/// path from the NTS; the job controller then calls UpdateJobServer / UpdateJobClient every frame
/// and FinishJob once when the job is replaced.
/// </summary>
public abstract class JobBase
{
	public enum STATUS_PROGRESSSTATE
	{
		NULL,
		IS_GOING,
		IS_READY,
		IS_INVALID
	}

	/// <summary>
	/// What a creature does at a build component it walked to.
	/// </summary>
	public enum BUILDCOMPONENT_ACTION_TYPE
	{
		DO
	}

	/// <summary>
	/// Set around a job change to hand the current path over to the next job instead of giving it
	/// back to the pool (see CreatureJobGoToTerrainBlock.ReInitDirectAnimalConvert).
	/// </summary>
	public static bool USE_PATH_FOR_NEXT_JOB;

	/// <summary>
	/// Lowest job priority layer (jobs of the idle kind).
	/// </summary>
	public const byte PRIORITYLAYER_MIN = 0;

	public Creature CurrentCreature;

	public JobInfo CurrentJobInfo;

	public TerrainPathNavigator TerrainPathNavigator;

	protected bool IsClientInvalid { get; private set; }

	protected List<TerrainBlock> terrainPathTargets = new List<TerrainBlock>();

	protected int reachedTerrainPathTargets;

	// Y angle to face at the last target; -1 for none.
	protected float terrainPathEndRotation = -1f;

	// Path kept between FinishJob of one job and Init of the next while USE_PATH_FOR_NEXT_JOB is set.
	private static TerrainPathNavigator pathForNextJobNavigator;
	private static List<TerrainBlock> pathForNextJobTargets;
	private static int pathForNextJobReached;
	private static float pathForNextJobEndRotation;

	private static List<TerrainNavLevel> emptyPath = new List<TerrainNavLevel>();

	// A creature stands on a target when it is this close to the block's top middle.
	private const float TARGET_REACHED_DISTANCE = 0.05f;

	#region Finish reasons

	public static JobFinishReason JOB_FINISHREASON_FINISHED;
	public static JobFinishReason JOB_FINISHREASON_PLAYERCOMMAND;
	public static JobFinishReason JOB_FINISHREASON_NOPATH;
	public static JobFinishReason JOB_FINISHREASON_OBJECTNULL;
	public static JobFinishReason JOB_FINISHREASON_FORBIDDEN;
	public static JobFinishReason JOB_FINISHREASON_ISDEAD;
	public static JobFinishReason JOB_FINISHREASON_ISIMMOBILIZED;
	public static JobFinishReason JOB_FINISHREASON_ISNOTIMMOBOLIZED;
	public static JobFinishReason JOB_FINISHREASON_FALLING;
	public static JobFinishReason JOB_FINISHREASON_FALLING_BED;
	public static JobFinishReason JOB_FINISHREASON_CREATURE_DESTROYED;
	public static JobFinishReason JOB_FINISHREASON_TARGET_DIED;
	public static JobFinishReason JOB_FINISHREASON_NO_LONGER_TO_KILL;
	public static JobFinishReason JOB_FINISHREASON_ENEMY_ATTACK_OVER;
	public static JobFinishReason JOB_FINISHREASON_AMMO_EMPTY;
	public static JobFinishReason JOB_FINISHREASON_INTERACTION_INVALID;
	public static JobFinishReason JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
	public static JobFinishReason JOB_FINISHREASON_ITEMCONTAINER_RESPAWNED;
	public static JobFinishReason JOB_FINISHREASON_BUILDCOMPONENT_DAMAGED;
	public static JobFinishReason JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
	public static JobFinishReason JOB_FINISHREASON_BUILDCOMPONENT_SETTARGET;
	public static JobFinishReason JOB_FINISHREASON_NO_POWER;
	public static JobFinishReason JOB_FINISHREASON_NO_FUEL;
	public static JobFinishReason JOB_FINISHREASON_OVERPOWERED;
	public static JobFinishReason JOB_FINISHREASON_NOT_WORKING;
	public static JobFinishReason JOB_FINISHREASON_SWITCHSTATE_INVALID;
	public static JobFinishReason JOB_FINISHREASON_CRAFTJOB_CANCEL;
	public static JobFinishReason JOB_FINISHREASON_TERRAINJOB_CANCELED;
	public static JobFinishReason JOB_FINISHREASON_MEDICATE_NOT_IN_BED;
	public static JobFinishReason JOB_FINISHREASON_NOT_TO_MEDICATE;

	private static List<JobFinishReason> jobFinishReasons = new List<JobFinishReason>();

	static JobBase()
	{
		JobBase.StaticInit();
	}

	/// <summary>
	/// Builds the finish reason table once; index 0 stays free for "no reason" (null). MainManager
	/// calls it at start; the reasons keep their instances, so references to them stay valid.
	/// </summary>
	public static void StaticInit()
	{
		if (JobBase.jobFinishReasons.Count != 0)
		{
			return;
		}
		JobBase.jobFinishReasons.Add(null);
		JOB_FINISHREASON_FINISHED = JobBase.AddJobFinishReason("FINISHED");
		JOB_FINISHREASON_PLAYERCOMMAND = JobBase.AddJobFinishReason("PLAYERCOMMAND");
		JOB_FINISHREASON_NOPATH = JobBase.AddJobFinishReason("NOPATH");
		JOB_FINISHREASON_OBJECTNULL = JobBase.AddJobFinishReason("OBJECTNULL");
		JOB_FINISHREASON_FORBIDDEN = JobBase.AddJobFinishReason("FORBIDDEN");
		JOB_FINISHREASON_ISDEAD = JobBase.AddJobFinishReason("ISDEAD");
		JOB_FINISHREASON_ISIMMOBILIZED = JobBase.AddJobFinishReason("ISIMMOBILIZED");
		JOB_FINISHREASON_ISNOTIMMOBOLIZED = JobBase.AddJobFinishReason("ISNOTIMMOBOLIZED");
		JOB_FINISHREASON_FALLING = JobBase.AddJobFinishReason("FALLING");
		JOB_FINISHREASON_FALLING_BED = JobBase.AddJobFinishReason("FALLING_BED");
		JOB_FINISHREASON_CREATURE_DESTROYED = JobBase.AddJobFinishReason("CREATURE_DESTROYED");
		JOB_FINISHREASON_TARGET_DIED = JobBase.AddJobFinishReason("TARGET_DIED");
		JOB_FINISHREASON_NO_LONGER_TO_KILL = JobBase.AddJobFinishReason("NO_LONGER_TO_KILL");
		JOB_FINISHREASON_ENEMY_ATTACK_OVER = JobBase.AddJobFinishReason("ENEMY_ATTACK_OVER");
		JOB_FINISHREASON_AMMO_EMPTY = JobBase.AddJobFinishReason("AMMO_EMPTY");
		JOB_FINISHREASON_INTERACTION_INVALID = JobBase.AddJobFinishReason("INTERACTION_INVALID");
		JOB_FINISHREASON_ITEMCONTAINER_DESTROYED = JobBase.AddJobFinishReason("ITEMCONTAINER_DESTROYED");
		JOB_FINISHREASON_ITEMCONTAINER_RESPAWNED = JobBase.AddJobFinishReason("ITEMCONTAINER_RESPAWNED");
		JOB_FINISHREASON_BUILDCOMPONENT_DAMAGED = JobBase.AddJobFinishReason("BUILDCOMPONENT_DAMAGED");
		JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED = JobBase.AddJobFinishReason("BUILDCOMPONENT_DESTROYED");
		JOB_FINISHREASON_BUILDCOMPONENT_SETTARGET = JobBase.AddJobFinishReason("BUILDCOMPONENT_SETTARGET");
		JOB_FINISHREASON_NO_POWER = JobBase.AddJobFinishReason("NO_POWER");
		JOB_FINISHREASON_NO_FUEL = JobBase.AddJobFinishReason("NO_FUEL");
		JOB_FINISHREASON_OVERPOWERED = JobBase.AddJobFinishReason("OVERPOWERED");
		JOB_FINISHREASON_NOT_WORKING = JobBase.AddJobFinishReason("NOT_WORKING");
		JOB_FINISHREASON_SWITCHSTATE_INVALID = JobBase.AddJobFinishReason("SWITCHSTATE_INVALID");
		JOB_FINISHREASON_CRAFTJOB_CANCEL = JobBase.AddJobFinishReason("CRAFTJOB_CANCEL");
		JOB_FINISHREASON_TERRAINJOB_CANCELED = JobBase.AddJobFinishReason("TERRAINJOB_CANCELED");
		JOB_FINISHREASON_MEDICATE_NOT_IN_BED = JobBase.AddJobFinishReason("MEDICATE_NOT_IN_BED");
		JOB_FINISHREASON_NOT_TO_MEDICATE = JobBase.AddJobFinishReason("NOT_TO_MEDICATE");
	}

	private static JobFinishReason AddJobFinishReason(string name)
	{
		JobFinishReason jobFinishReason = new JobFinishReason((byte)JobBase.jobFinishReasons.Count, name);
		JobBase.jobFinishReasons.Add(jobFinishReason);
		return jobFinishReason;
	}

	/// <summary>
	/// The network index of a reason; null (no reason) is 0.
	/// </summary>
	public static byte GetIndexOfJobFinishReason(JobFinishReason jobFinishReason)
	{
		return (jobFinishReason == null) ? (byte)0 : jobFinishReason.Index;
	}

	/// <summary>
	/// The reason sent with the given index; 0 and unknown indices give null.
	/// </summary>
	public static JobFinishReason GetJobFinishReasonOfIndex(byte index)
	{
		if (index >= JobBase.jobFinishReasons.Count)
		{
			return null;
		}
		return JobBase.jobFinishReasons[index];
	}

	#endregion Finish reasons

	#region Init

	/// <summary>
	/// Links the job to its creature and kind. While USE_PATH_FOR_NEXT_JOB is set, the path that
	/// the previous job left behind is taken over.
	/// </summary>
	protected void Init(Creature creature, JobInfo jobInfo)
	{
		this.CurrentCreature = creature;
		this.CurrentJobInfo = jobInfo;
		this.IsClientInvalid = false;
		if (JobBase.USE_PATH_FOR_NEXT_JOB && JobBase.pathForNextJobTargets != null)
		{
			this.TerrainPathNavigator = JobBase.pathForNextJobNavigator;
			this.terrainPathTargets = JobBase.pathForNextJobTargets;
			this.reachedTerrainPathTargets = JobBase.pathForNextJobReached;
			this.terrainPathEndRotation = JobBase.pathForNextJobEndRotation;
			JobBase.pathForNextJobNavigator = null;
			JobBase.pathForNextJobTargets = null;
			JobBase.pathForNextJobReached = 0;
		}
	}

	/// <summary>
	/// Init for jobs that do not go through CreatureJob.ReInit: sets the creature fields of a
	/// CreatureJob and its work icon the same way, and takes over the given navigator if any
	/// (null keeps whatever Init took over).
	/// </summary>
	protected void ReInit(Creature creature, JobInfo jobInfo, TerrainPathNavigator terrainPathNavigator)
	{
		this.Init(creature, jobInfo);
		if (terrainPathNavigator != null)
		{
			this.TerrainPathNavigator = terrainPathNavigator;
		}
		CreatureJob creatureJob = this as CreatureJob;
		if (creatureJob == null)
		{
			return;
		}
		creatureJob.CurrentNpc = creature as Npc;
		creatureJob.CurrentAnimal = creature as Animal;
		Sprite spriteValid = jobInfo.IsCustom ? jobInfo.SpriteValid : MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid;
		Sprite spriteInvalid = jobInfo.IsCustom ? jobInfo.SpriteInvalid : MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid;
		if (creatureJob.CurrentNpc != null)
		{
			creatureJob.CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(spriteValid, spriteInvalid);
		}
		if (creatureJob.CurrentAnimal != null)
		{
			creatureJob.CurrentAnimal.TryReInitWorkIcon(MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid);
		}
	}

	/// <summary>
	/// Relinks a loaded job to its creature. The job's own state is restored by the job's own
	/// Load(Save...) overload; the path is sent again by the server after loading.
	/// </summary>
	public virtual void Load(Creature creature, JobInfo jobInfo, SaveJobBase save)
	{
		this.Init(creature, jobInfo);
	}

	/// <summary>
	/// Takes the path from the job's network init.
	/// </summary>
	protected void InitNTSAndPath(NTS_CreatureJobNpcInit nts)
	{
		this.ReInitPath(nts);
	}

	/// <summary>
	/// Replaces the path of the running job (a recalculated path, or a hunted target that moved):
	/// takes the target blocks, how many are reached and the end rotation from the NTS, and
	/// searches the way from the path's start block to the next target. The navigator comes from
	/// the pool once and is reused for every new path of the job.
	/// </summary>
	public void ReInitPath(NTS_CreatureJobNpcInit nts)
	{
		if (this.TerrainPathNavigator == null)
		{
			this.TerrainPathNavigator = TerrainPathManager.GetTerrainPathNavigator();
		}
		this.terrainPathTargets = NTS_PathNavigatorInit.ConvertToTerrainBlocksTarget(nts.NTS_PathNavigatorInit);
		this.reachedTerrainPathTargets = nts.NTS_PathNavigatorInit.TargetsReached;
		this.terrainPathEndRotation = nts.NTS_PathNavigatorInit.EndRotation;
		this.SearchPathToNextTarget(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTS_PathNavigatorInit.TerrainBlockStart));
	}

	#endregion Init

	#region Path

	/// <summary>
	/// How many targets of the path are reached; sent with a recalculated path so the creature
	/// goes on with the targets it has not reached yet.
	/// </summary>
	public int GetReachedTargets()
	{
		return this.reachedTerrainPathTargets;
	}

	/// <summary>
	/// All target blocks of the path in order, reached ones included (for rebuilding the path NTS).
	/// </summary>
	public List<TerrainBlock> GetTerrainPathTargets()
	{
		return this.terrainPathTargets;
	}

	/// <summary>
	/// Y angle to face at the last target; -1 for none.
	/// </summary>
	public float GetTerrainPathEndRotation()
	{
		return this.terrainPathEndRotation;
	}

	/// <summary>
	/// The target block the creature walks to now, or null when all are reached.
	/// </summary>
	protected TerrainBlock GetNextTerrainPathTarget()
	{
		if (this.reachedTerrainPathTargets >= this.terrainPathTargets.Count)
		{
			return null;
		}
		return this.terrainPathTargets[this.reachedTerrainPathTargets];
	}

	/// <summary>
	/// True when the creature stands on the current target block. A path without targets left
	/// counts as reached, so a job never waits for a target that does not exist.
	/// </summary>
	protected bool IsNextTerrainPathTargetReached()
	{
		TerrainBlock target = this.GetNextTerrainPathTarget();
		if (target == null)
		{
			return true;
		}
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(this.CurrentCreature);
		if (moveController.GetCurrentTerrainBlock() != target)
		{
			return false;
		}
		Vector3 offset = moveController.GetCurrentPosition() - TF.GetTerrainBlockGlobalTopMiddlePosition(target);
		return offset.sqrMagnitude <= TARGET_REACHED_DISTANCE * TARGET_REACHED_DISTANCE;
	}

	/// <summary>
	/// Marks the current target as reached; the creature then walks on from it to the next one.
	/// </summary>
	protected void NextTerrainPathTarget()
	{
		TerrainBlock terrainBlockReached = this.GetNextTerrainPathTarget();
		if (terrainBlockReached == null)
		{
			return;
		}
		this.reachedTerrainPathTargets++;
		this.SearchPathToNextTarget(terrainBlockReached);
	}

	/// <summary>
	/// Starts the path over at its first target, walking there from where the creature is now
	/// (after ReInitPath with a fresh target).
	/// </summary>
	protected void ResetReachedTerrainPathTargets()
	{
		if (this.reachedTerrainPathTargets == 0)
		{
			return;
		}
		this.reachedTerrainPathTargets = 0;
		this.SearchPathToNextTarget(Creature.TryGetMoveControllerOfCreature(this.CurrentCreature).GetCurrentTerrainBlock());
	}

	/// <summary>
	/// Fills the navigator with the way from the given block to the next target. Without a way
	/// (or without targets left) the navigator keeps no nodes but still names the target. The end
	/// rotation is set on the leg to the last target only.
	/// </summary>
	private void SearchPathToNextTarget(TerrainBlock terrainBlockFrom)
	{
		if (this.TerrainPathNavigator == null)
		{
			return;
		}
		TerrainBlock terrainBlockTarget = this.GetNextTerrainPathTarget();
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(this.CurrentCreature);
		if (terrainBlockTarget != null && moveController != null && TerrainNavigationManager.TryCreateValidTerrainPath(terrainBlockFrom, terrainBlockTarget, moveController.TPNL, TerrainNavigationManager.TERRAINPATHSEARCHTYPE.DEFAULT))
		{
			this.TerrainPathNavigator.ReInit(TerrainNavigationManager.TerrainPath.TerrainNavLevelsPath, terrainBlockTarget);
		}
		else
		{
			JobBase.emptyPath.Clear();
			this.TerrainPathNavigator.ReInit(JobBase.emptyPath, terrainBlockTarget);
		}
		if (this.reachedTerrainPathTargets == this.terrainPathTargets.Count - 1 && this.terrainPathEndRotation >= 0f)
		{
			this.TerrainPathNavigator.SetEndRotation(new Vector3(0f, this.terrainPathEndRotation, 0f));
		}
	}

	#endregion Path

	#region Update

	/// <summary>
	/// Per-frame work on the server. The base job has none; jobs call it first and then run their
	/// own progress states.
	/// </summary>
	public virtual void UpdateJobServer()
	{
	}

	/// <summary>
	/// Per-frame work on a client; see UpdateJobServer.
	/// </summary>
	public virtual void UpdateJobClient()
	{
	}

	/// <summary>
	/// Server check whether the job can go on; null means valid, otherwise the reason to finish it
	/// with. Jobs without anything that can vanish are always valid.
	/// </summary>
	public virtual JobFinishReason CheckIfJobAlreadyValidServer()
	{
		if (this.CurrentCreature == null)
		{
			return JobBase.JOB_FINISHREASON_OBJECTNULL;
		}
		return null;
	}

	/// <summary>
	/// A client marks its copy of the job invalid when something the job needs is gone there; the
	/// job then stops doing anything until the server replaces it.
	/// </summary>
	protected virtual void SetIsClientInvalid()
	{
		this.IsClientInvalid = true;
	}

	/// <summary>
	/// True once the job is invalid on this client. The base check covers a creature that is gone.
	/// </summary>
	protected virtual bool CheckClientInvalid()
	{
		if (!this.IsClientInvalid && this.CurrentCreature == null)
		{
			this.SetIsClientInvalid();
		}
		return this.IsClientInvalid;
	}

	/// <summary>
	/// Text for the creature panel. Jobs describe their own states and fall back to this, which
	/// names the job kind.
	/// </summary>
	public virtual string GetDescriptionFromJob()
	{
		if (this.IsClientInvalid)
		{
			return null;
		}
		if (this.CurrentJobInfo == null || this.CurrentJobInfo.TypeJob == null)
		{
			return this.GetType().Name;
		}
		return this.CurrentJobInfo.TypeJob.Name;
	}

	#endregion Update

	/// <summary>
	/// Ends the job once, when the job controller replaces it. The path goes back to the pool, or,
	/// while USE_PATH_FOR_NEXT_JOB is set, is kept for the next job; the job still reads its end
	/// rotation. Jobs release their own locks after calling this.
	/// </summary>
	public virtual void FinishJob(JobFinishReason jobFinishReason, JobBase nextJob)
	{
		if (JobBase.USE_PATH_FOR_NEXT_JOB)
		{
			JobBase.pathForNextJobNavigator = this.TerrainPathNavigator;
			JobBase.pathForNextJobTargets = this.terrainPathTargets;
			JobBase.pathForNextJobReached = this.reachedTerrainPathTargets;
			JobBase.pathForNextJobEndRotation = this.terrainPathEndRotation;
		}
		else if (this.TerrainPathNavigator != null)
		{
			TerrainPathManager.GiveBackTerrainPathNavigator(this.TerrainPathNavigator);
		}
		this.terrainPathTargets = new List<TerrainBlock>();
		this.reachedTerrainPathTargets = 0;
		this.terrainPathEndRotation = -1f;
	}
}
