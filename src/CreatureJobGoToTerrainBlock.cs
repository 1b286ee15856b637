/*
 * Runs a creature job that walks a colonist or animal to a terrain block, holds it there for a
 * wait time, then finishes. In the server update the phase moves from GOINGTO_TERRAINBLOCK to WAIT
 * to FINISHED. The client update only mirrors the walking and the countdown. Static factories pick
 * a target (given, searched within a radius, on a fleeing path, or the current block), check it in
 * CreateJobSelectInfo and pack it into an init struct; CreateFromNTS and the jump and instant
 * helpers rebuild the job from such a struct and install it through the creature's job controller.
 * CommandType picks side effects and status text, the byte JobType holds an NPC or animal job
 * kind, and a wait time of -1 makes the wait endless.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreatureJobGoToTerrainBlock : CreatureJob
{
	/// <summary>
	/// Default do-nothing wait in seconds. It is a static, non-const field, so any assignment
	/// changes it for every later use.
	/// </summary>
	public static float WAITTIME_DONOTHING = 7f;

	public static float WAITTIME_GOTOBLOCK = 10f;

	/// <summary>
	/// Wait value meaning "no timeout": both update methods return before advancing the timer when
	/// waitTime equals it, so only something outside this job ends such a wait.
	/// </summary>
	public const float WAITTIME_ENDLESS = -1f;

	public const float WAITTIME_FLEEING = 10f;

	public const float WAITTIME_GOTOCOLONY = 1f;

	public const float WAITTIME_EXITMAP = 1f;

	public const int MOVEMODE_IDLE = 4;

	public const int DEFAULT_RADIUS = 4;

	/// <summary>
	/// Job info for ordinary go-to jobs, and the fallback in CreateRightJobInfo for command types
	/// other than WATCH and FLEE. The three job infos differ only in the icon type shown for the
	/// job.
	/// </summary>
	public static JobInfo JobInfo = new JobInfo
	{
		TypeJob = typeof(CreatureJobGoToTerrainBlock),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.GO_THERE
	};

	public static JobInfo JobInfoWatch = new JobInfo
	{
		TypeJob = typeof(CreatureJobGoToTerrainBlock),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.KEEP_WATCH
	};

	public static JobInfo JobInfoFlee = new JobInfo
	{
		TypeJob = typeof(CreatureJobGoToTerrainBlock),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.FLEE
	};

	/// <summary>
	/// Chooses the side effects in ReInit, UpdateJobServer and FinishJob and the status text; it is
	/// carried in init structs and saves as a byte.
	/// </summary>
	public CreatureJobGoToTerrainBlock.COMMAND_TYPE CommandType;

	public CreatureJobGoToTerrainBlock.POSITION_TYPE PositionType;

	/// <summary>
	/// Holds either a JOBTYPE_NPC value (0 to 5) or a JOBTYPE_ANIMAL value (100 to 102) in one
	/// byte; which enum applies depends on whether the creature is an Npc or an Animal. For animal
	/// jobs other than LEAVING_AREA and UNHATCH it is also used directly as an index into the
	/// animal's going-around animation infos and passed to SetGoingAround.
	/// </summary>
	public byte JobType;

	public int RandomSeedEat;

	/// <summary>
	/// Only the update methods move it forward, GOINGTO_TERRAINBLOCK to WAIT to FINISHED.
	/// InitStart, the instant and jump helpers, and ReInit with an instant-force init start
	/// directly in WAIT.
	/// </summary>
	public CreatureJobGoToTerrainBlock.PROGESSSTATE ProgressState;

	/// <summary>
	/// Countdown for the WAIT phase; ReInit sets its length to waitTime times 1000, so a 7 second
	/// wait becomes 7000. It is advanced only while waitTime is not -1.
	/// </summary>
	private NTTimerCoolDown ntTimerCD = new NTTimerCoolDown(10L);

	/// <summary>
	/// Wait length in seconds; -1 disables the countdown. ReInitDirectAnimalConvert never assigns
	/// it, so jobs built that way keep this default and wait endlessly.
	/// </summary>
	private float waitTime = -1f;

	private NTTimerCoolDown ntTimerCDEat = new NTTimerCoolDown(10000L);

	public enum COMMAND_TYPE
	{
		NORMAL,
		PLAYERCOMMAND,
		WATCH,
		FLEE,
		EAT,
		COMBAT,
		STAY,
		STAY_DEFENCIVE,
		CLEAR_AREA,
		MOVE_HERE
	}

	public enum JOBTYPE_NPC
	{
		DEFAULT,
		BREAKDOWN_ANGRY,
		GOING_TO_COLONY,
		LEAVING_AREA,
		PREPARING,
		ATTACKING
	}

	/// <summary>
	/// Byte aliases of JOBTYPE_NPC values, so a TigerShotType cast to byte can be stored in JobType
	/// and read back as JOBTYPE_NPC; BREAKDOWN_ANGRY has no alias.
	/// </summary>
	public enum TigerShotType : byte
	{
		NORMAL = (byte)JOBTYPE_NPC.DEFAULT,
		FOLLOW = (byte)JOBTYPE_NPC.GOING_TO_COLONY,
		LEAVEMAP = (byte)JOBTYPE_NPC.LEAVING_AREA,
		WAIT = (byte)JOBTYPE_NPC.PREPARING,
		ATTACK = (byte)JOBTYPE_NPC.ATTACKING
	}

	/// <summary>
	/// Animal kinds start at 100 so they cannot collide with JOBTYPE_NPC values in the shared
	/// JobType byte; UpdateJobServer compares against the raw numbers 101 and 102.
	/// </summary>
	public enum JOBTYPE_ANIMAL
	{
		DEFAULT = 100,
		LEAVING_AREA,
		UNHATCH
	}

	public enum PROGESSSTATE
	{
		GOINGTO_TERRAINBLOCK,
		WAIT,
		FINISHED
	}

	public enum POSITION_TYPE
	{
		DEFAULT,
		STATIC
	}

	/// <summary>
	/// These four helpers return random durations from fixed ranges: 7 to 15, 2 to 7, 5 to 10 and
	/// 2.5 to 6. GET_RANDOM_ANIMAL_TIME_BREAKUP supplies the animal wait in CreateFromBreakUpNTS,
	/// where the value is a waitTime in seconds that ReInit multiplies by 1000 for the timer.
	/// </summary>
	public static float GET_RANDOM_DO_NOTHING_TIME()
	{
		return TRandom.Range(7f, 15f);
	}

	public static float GET_RANDOM_START_DO_NOTHING_TIME()
	{
		return TRandom.Range(2f, 7f);
	}

	public static float GET_RANDOM_ATTACK_NOTHING_TIME()
	{
		return TRandom.Range(5f, 10f);
	}

	public static float GET_RANDOM_ANIMAL_TIME_BREAKUP()
	{
		return TRandom.Range(2.5f, 6f);
	}

	/// <summary>
	/// Shared setup for every instance built from an init struct. offSet is added to NTTimeInit
	/// before the struct is handed to InitNTSAndPath, which lets CreateFromAnimalNTS stagger group
	/// members. The timer is reset to the wait length, and FLEE switches on both fleeing flags that
	/// FinishJob switches off again. With IsInstantForce the creature is placed on the path's start
	/// block at once and the job skips walking by starting in WAIT.
	/// </summary>
	protected void ReInit(Creature creature, NTS_CreatureJobGoToTerrainBlockInit nts, float waitTime, long offSet = 0L)
	{
		nts.NTS_NpcJobNpcInit.NTTimeInit += offSet;
		base.ReInit(creature, CreatureJobGoToTerrainBlock.JobInfo, null);
		this.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
		this.CommandType = (CreatureJobGoToTerrainBlock.COMMAND_TYPE)nts.CommandType;
		this.JobType = nts.JobType;
		this.waitTime = waitTime;
		// The cast truncates waitTime * 1000: 10 seconds gives 10000, and the endless value -1
		// gives -1000, a timer that the updates never advance.
		this.ntTimerCD.ReInit(NTTimeManager.NTTimeGame, (long)(waitTime * 1000f), null);
		this.ntTimerCD.SetMin();
		if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
			linkedCreatureCombatController.SetFleeingState(true);
			linkedCreatureCombatController.SetFleeingActiveRunningState(true);
		}
		if (nts.IsInstantForce)
		{
			MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
			moveController.SetInstantForcedAt(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.TerrainBlockStart));
			this.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
		}
	}

	/// <summary>
	/// Gives a creature its first job at a block. It builds a NORMAL init whose JobType is index,
	/// applies endRotation, ReInits, then forces WAIT whatever the distance, so the walking step in
	/// UpdateJobServer never runs and the creature just waits.
	/// </summary>
	public static void InitStart(Creature creature, TerrainBlock terrainBlock, float endRotation, int index, float waitTime = -1f)
	{
		NTS_CreatureJobGoToTerrainBlockInit nts_CreatureJobGoToTerrainBlockInit = CreatureJobGoToTerrainBlock.CreateNTS(creature, terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, (byte)index, waitTime, -1f);
		nts_CreatureJobGoToTerrainBlockInit.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation = endRotation;
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInit(creature, nts_CreatureJobGoToTerrainBlockInit, nts_CreatureJobGoToTerrainBlockInit.WaitTime, 0L);
		creatureJobGoToTerrainBlock.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
	}

	/// <summary>
	/// Like InitStart but moves the creature onto the block through SetInstantForcedAt before
	/// ReInit. Its current Y rotation, mapped by MapEndRotationOfY, becomes the end rotation. The
	/// init is instant-force, so ReInit also places the creature at the path start block recorded
	/// in the init.
	/// </summary>
	public static void InstantInit(Creature creature, TerrainBlock terrainBlock, long timeStamp, float waitTime = -1f)
	{
		NTS_CreatureJobGoToTerrainBlockInit nts_CreatureJobGoToTerrainBlockInit = CreatureJobGoToTerrainBlock.CreateNTSInstantForce(creature, terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, 0, waitTime, timeStamp, -1f);
		nts_CreatureJobGoToTerrainBlockInit.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation = MathFunctions.MapEndRotationOfY(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentRoatationY());
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		moveController.SetInstantForcedAt(terrainBlock);
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInit(creature, nts_CreatureJobGoToTerrainBlockInit, nts_CreatureJobGoToTerrainBlockInit.WaitTime, 0L);
		creatureJobGoToTerrainBlock.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
	}

	/// <summary>
	/// Applies a jump start received as a network message. Creature and block are resolved by
	/// identity, an instant-force init is rebuilt from the message's command type, wait time,
	/// timestamp and rotation, and the creature is placed on the block with a waiting job. Animals
	/// also pass the message to their static position controller.
	/// </summary>
	public static void NTJumpStart(NTS_JobGoToTerrainBlockJumpStart ntsJump)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(ntsJump.NTIdentityIDCreature);
		TerrainBlock objectAs2 = NTIdentityManager.GetObjectAs<TerrainBlock>(ntsJump.TerrainBlockJobCurrent);
		NTS_CreatureJobGoToTerrainBlockInit nts_CreatureJobGoToTerrainBlockInit = CreatureJobGoToTerrainBlock.CreateNTSInstantForce(objectAs, objectAs2, (CreatureJobGoToTerrainBlock.COMMAND_TYPE)ntsJump.CommandType, 0, ntsJump.WaitTimeJob, ntsJump.TimeStamp, ntsJump.EndRotation);
		nts_CreatureJobGoToTerrainBlockInit.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation = ntsJump.EndRotation;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(objectAs);
		moveController.SetInstantForcedAt(objectAs2);
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInit(objectAs, nts_CreatureJobGoToTerrainBlockInit, nts_CreatureJobGoToTerrainBlockInit.WaitTime, 0L);
		creatureJobGoToTerrainBlock.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
		Animal animal;
		if ((animal = (objectAs as Animal)) != null)
		{
			animal.CreatureStaticPositionController.NTJumpStart(ntsJump);
		}
	}

	/// <summary>
	/// Counterpart for a jump landing. It does the same rebuild at the jump target, then starts the
	/// going-around animation for animals, because the job starts in WAIT and the arrival step that
	/// normally starts it never runs. Finally it tells the animal's static position controller the
	/// jump has ended.
	/// </summary>
	public static void NTJumpFinish(NTS_JobGoToTerrainBlockJumpFinish ntsJump)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(ntsJump.NTIdentityIDCreature);
		TerrainBlock objectAs2 = NTIdentityManager.GetObjectAs<TerrainBlock>(ntsJump.TerrainBlockJumpTarget);
		NTS_CreatureJobGoToTerrainBlockInit nts_CreatureJobGoToTerrainBlockInit = CreatureJobGoToTerrainBlock.CreateNTSInstantForce(objectAs, objectAs2, (CreatureJobGoToTerrainBlock.COMMAND_TYPE)ntsJump.CommandType, 0, ntsJump.WaitTime, ntsJump.TimeStamp, ntsJump.EndRotation);
		nts_CreatureJobGoToTerrainBlockInit.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation = ntsJump.EndRotation;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(objectAs);
		moveController.SetInstantForcedAt(objectAs2);
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInit(objectAs, nts_CreatureJobGoToTerrainBlockInit, nts_CreatureJobGoToTerrainBlockInit.WaitTime, 0L);
		creatureJobGoToTerrainBlock.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
		creatureJobGoToTerrainBlock.TrySetAnimalAnimationState(true);
		Animal animal;
		if ((animal = (objectAs as Animal)) != null)
		{
			animal.CreatureStaticPositionController.NTJumpFinish();
		}
	}

	/// <summary>
	/// Restores what Save wrote, including the timer's own state instead of resetting it, so a
	/// loaded wait carries on from the saved timer. The byte Type holds the command type.
	/// </summary>
	public void Load(SaveCreatureJobGoToTerrainBlock save)
	{
		this.ProgressState = save.ProgressState;
		this.waitTime = save.WaitTime;
		this.ntTimerCD.Load(save.NTTimerCD);
		this.CommandType = (CreatureJobGoToTerrainBlock.COMMAND_TYPE)save.Type;
		this.JobType = save.JobType;
	}

	/// <summary>
	/// Builds the status text in this order: null when client-invalid, then CommandType, then
	/// creature kind and JobType, then ProgressState; most WAIT texts append the remaining timer
	/// value. NORMAL and PLAYERCOMMAND fall through to the base description when nothing matches,
	/// for example in FINISHED, whereas WATCH, FLEE and EAT return null.
	/// </summary>
	public override string GetDescriptionFromJob()
	{
		if (this.IsClientInvalid)
		{
			return null;
		}
		if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL)
		{
			// Both casts read the same byte; only the one matching the creature kind is used
			// below.
			CreatureJobGoToTerrainBlock.JOBTYPE_NPC jobtype_NPC = (CreatureJobGoToTerrainBlock.JOBTYPE_NPC)this.JobType;
			CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL jobtype_ANIMAL = (CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL)this.JobType;
			if (this.CurrentNpc != null)
			{
				if (jobtype_NPC == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.DEFAULT)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_nothing");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_nothing") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
				else if (jobtype_NPC == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.BREAKDOWN_ANGRY)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_breakdown_nothing00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_breakdown_nothing01") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
				else if (jobtype_NPC == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.GOING_TO_COLONY)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_going_to_colony00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_nothing") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
				else if (jobtype_NPC == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.LEAVING_AREA)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
				}
			}
			else if (this.CurrentAnimal != null)
			{
				if (jobtype_ANIMAL == CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL.LEAVING_AREA)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
				}
				else if (jobtype_ANIMAL == CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL.UNHATCH)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
				}
				else
				{
					// Animal kinds other than LEAVING_AREA and UNHATCH take their text from the
					// animal item's going-around infos indexed by JobType: key 0 while walking,
					// key 1 while waiting, followed by the raw JobType in parentheses.
					ItemAnimal itemAnimal = (ItemAnimal)this.CurrentAnimal.ItemCreature;
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry(itemAnimal.PSIAnimalAnimationInfo.PSIAnimalAnimationInfosGoingAround[(int)this.JobType].LanguageKeysDoing[0]) + " (" + this.JobType + ")";
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry(itemAnimal.PSIAnimalAnimationInfo.PSIAnimalAnimationInfosGoingAround[(int)this.JobType].LanguageKeysDoing[1]) + " (" + this.JobType + ")";
					}
				}
			}
		}
		else if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.PLAYERCOMMAND)
		{
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
			{
				return LanguageManager.GetEntry("colonist_doing_going_to_terrainblock");
			}
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
			{
				return LanguageManager.GetEntry("colonist_doing_waiting") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
			}
		}
		else if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
		{
			CreatureJobGoToTerrainBlock.JOBTYPE_NPC jobtype_NPC2 = (CreatureJobGoToTerrainBlock.JOBTYPE_NPC)this.JobType;
			CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL jobtype_ANIMAL2 = (CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL)this.JobType;
			if (this.CurrentNpc != null)
			{
				if (jobtype_NPC2 == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.DEFAULT)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_combatwatch00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_combatwatch01");
					}
				}
				else if (jobtype_NPC2 == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.PREPARING)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_attack_prepare00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_attack_prepare01") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
				else if (jobtype_NPC2 == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.ATTACKING)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_attack_attack00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_attack_attack01") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
				else if (jobtype_NPC2 == CreatureJobGoToTerrainBlock.JOBTYPE_NPC.LEAVING_AREA)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
				}
			}
			else if (this.CurrentAnimal != null)
			{
				ItemAnimal itemAnimal2 = (ItemAnimal)this.CurrentAnimal.ItemCreature;
				if (jobtype_ANIMAL2 == CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL.LEAVING_AREA)
				{
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("colonist_doing_leaving_map00");
					}
				}
				else
				{
					// For watching animals, both phases show the remaining timer, unlike the
					// default NPC watch texts.
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
					{
						return LanguageManager.GetEntry("animal_doing_watch00") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
					if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
					{
						return LanguageManager.GetEntry("animal_doing_watch01") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
					}
				}
			}
			return null;
		}
		else if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
			{
				return LanguageManager.GetEntry("creature_doing_fleeing00");
			}
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
			{
				return LanguageManager.GetEntry("creature_doing_fleeing01") + " (" + NTTimeManager.ConvertToCoolMappedValue(this.ntTimerCD.GetTimeLeftFloat()) + ")";
			}
			return null;
		}
		else if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.EAT)
		{
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
			{
				return LanguageManager.GetEntry("animal_doing_searching_food_default00");
			}
			if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
			{
				return LanguageManager.GetEntry("animal_doing_searching_food_default01");
			}
			return null;
		}
		return base.GetDescriptionFromJob();
	}

	/// <summary>
	/// Switches the animal's going-around animation for the current JobType; it does nothing for
	/// non-animals. Called with true on arrival and at jump landing, and with false in FinishJob.
	/// </summary>
	private void TrySetAnimalAnimationState(bool value)
	{
		if (this.CurrentAnimal != null)
		{
			this.CurrentAnimal.AnimalAnimationContoller.SetGoingAround(this.JobType, value);
		}
	}

	/// <summary>
	/// Server state machine. The three phase checks are separate ifs, not else-ifs, so a creature
	/// that arrives this tick also runs the WAIT step in the same call, and a timer that expires is
	/// handled as FINISHED at once. Every early return skips the remaining steps for this tick.
	/// </summary>
	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			// Advances the walk; IS_INVALID stops this tick, IS_READY means the target block is
			// reached.
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
				this.TrySetAnimalAnimationState(true);
				// A fleeing creature stops its active running on arrival but keeps the fleeing
				// state until FinishJob.
				if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
				{
					this.CurrentCreature.LinkedCreatureCombatController.SetFleeingActiveRunningState(false);
				}
				else if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.EAT)
				{
					// Eating: on arrival the server sends a food update for the creature's status
					// controller with a random value between 600 and 1200.
					StatusManager.NTSendSEFoodControllerUpdateAnimalServer(Creature.TryGetStatusControllerOfCreature(this.CurrentCreature), TRandom.Range(600, 1200));
				}
			}
			// While walking on a WATCH job, an attack job found by AICF whenever the combat
			// controller asks for attack checks ends processing for this tick.
			if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
			{
				CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
				if (linkedCreatureCombatController.IsCheckAttack && AICF.AICF_TrySearchAttackJobWalkingServer(this.CurrentCreature))
				{
					return;
				}
			}
		}
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
		{
			if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
			{
				CreatureCombatController linkedCreatureCombatController2 = this.CurrentCreature.LinkedCreatureCombatController;
				// The standing version of the same attack search runs each tick during the wait,
				// before the timer.
				if (linkedCreatureCombatController2.IsCheckAttack && AICF.AICF_TrySearchAttackJobStandingServer(this.CurrentCreature))
				{
					return;
				}
			}
			// Endless wait: neither the timer nor the finish step runs, so the job lasts until
			// something else ends it.
			if (this.waitTime == -1f)
			{
				return;
			}
			this.ntTimerCD.Update();
			// When CheckWithReset reports the countdown as elapsed, the job moves to FINISHED and
			// is handled below in the same call.
			if (this.ntTimerCD.CheckWithReset())
			{
				this.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.FINISHED)
		{
			// Before finishing, creatures with an AI controller may hand over to AICF: animals
			// with JobType 102 (UNHATCH) or 101 (LEAVING_AREA), NPCs with JobType 3
			// (LEAVING_AREA). A true result returns without FinishJobServer; false falls through
			// to a normal finish.
			if (this.CurrentAnimal != null && this.CurrentAnimal.AIController != null)
			{
				if (this.JobType == 102 && AICF.AICF_OnUnHatchServer(this.CurrentAnimal))
				{
					return;
				}
				if (this.JobType == 101 && AICF.AICF_OnLeaveMapServer(this.CurrentAnimal))
				{
					return;
				}
			}
			if (this.CurrentNpc != null && this.CurrentNpc.AIController != null && this.JobType == 3 && AICF.AICF_OnLeaveMapServer(this.CurrentNpc))
			{
				return;
			}
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Client mirror of the walk and countdown. It runs none of the fleeing, eating or attack logic
	/// and never sets FINISHED, so ending the job is left to the server.
	/// </summary>
	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT;
				this.TrySetAnimalAnimationState(true);
			}
		}
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
		{
			if (this.waitTime == -1f)
			{
				return;
			}
			this.ntTimerCD.Update();
		}
	}

	/// <summary>
	/// Always null, so no validity check on the server ever ends this job.
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
		return null;
	}

	/// <summary>
	/// Undoes what the job switched on, after the base finish: the animal's going-around animation,
	/// and for FLEE both fleeing flags.
	/// </summary>
	public override void FinishJob(JobFinishReason jobFinishReason, JobBase nextJob)
	{
		base.FinishJob(jobFinishReason, nextJob);
		this.TrySetAnimalAnimationState(false);
		if (this.CommandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
			linkedCreatureCombatController.SetFleeingState(false);
			linkedCreatureCombatController.SetFleeingActiveRunningState(false);
		}
	}

	/// <summary>
	/// Installs a job from an init struct. The creature's current job is cleared first with the
	/// finish reason recorded in the init, then the new job is ReInited with the init's wait time
	/// and set as current.
	/// </summary>
	public static CreatureJobGoToTerrainBlock CreateFromNTS(NTS_CreatureJobGoToTerrainBlockInit nts)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInit(objectAs, nts, nts.WaitTime, 0L);
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
		return creatureJobGoToTerrainBlock;
	}

	/// <summary>
	/// Starts a group of animals at once. Each member gets an endless wait (-1) and a time offset
	/// that grows by 275 per member and returns to 0 at each index listed in NewGroupIndices.
	/// Example: five members with NewGroupIndices {0, 3} get offsets 0, 275, 550, 0, 275. Command
	/// type and job type come from each part; the part's wait time is not used.
	/// </summary>
	public static void CreateFromAnimalNTS(NTS_CreatureJobGoToTerrainBlockAnimalTotalInit ntsAnimal)
	{
		long num = 0L;
		for (int i = 0; i < ntsAnimal.NTS_CreatureJobGoToTerrainBlockAnimalPartInit.Length; i++)
		{
			for (int j = 0; j < ntsAnimal.NewGroupIndices.Length; j++)
			{
				if (i == ntsAnimal.NewGroupIndices[j])
				{
					num = 0L;
				}
			}
			NTS_CreatureJobGoToTerrainBlockAnimalPartInit nts_CreatureJobGoToTerrainBlockAnimalPartInit = ntsAnimal.NTS_CreatureJobGoToTerrainBlockAnimalPartInit[i];
			Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts_CreatureJobGoToTerrainBlockAnimalPartInit.NTS_NpcJobNpcInit.NTIdentityID);
			JobFinishReason jobFinishReason = JobBase.GetJobFinishReasonOfIndex(nts_CreatureJobGoToTerrainBlockAnimalPartInit.NTS_NpcJobNpcInit.LastFinishReason);
			Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(null, jobFinishReason);
			CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
			NTS_CreatureJobGoToTerrainBlockInit nts = new NTS_CreatureJobGoToTerrainBlockInit
			{
				NTS_NpcJobNpcInit = nts_CreatureJobGoToTerrainBlockAnimalPartInit.NTS_NpcJobNpcInit,
				CommandType = nts_CreatureJobGoToTerrainBlockAnimalPartInit.CommandType,
				JobType = nts_CreatureJobGoToTerrainBlockAnimalPartInit.JobType
			};
			creatureJobGoToTerrainBlock.ReInit(objectAs, nts, -1f, num);
			Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
			num += 275L;
		}
	}

	/// <summary>
	/// Ends a break-up: each creature's current job is cleared and replaced by a go-to job with the
	/// break-up's command type. Animals wait a random 2.5 to 6 seconds; NPCs wait 2 seconds plus
	/// 0.5 for each earlier NPC, so NPC, animal, NPC, NPC get 2, random, 2.5, 3. The time offset
	/// passed to ReInit stays 0.
	/// </summary>
	public static void CreateFromBreakUpNTS(NTS_CreatureJobBreakUpAndPathInit ntsBreakUp)
	{
		long num = 0L;
		float num2 = 2f;
		for (int i = 0; i < ntsBreakUp.NTS_CreatureJobBreakUpInits.Length; i++)
		{
			NTS_CreatureJobBreakUpInit nts_CreatureJobBreakUpInit = ntsBreakUp.NTS_CreatureJobBreakUpInits[i];
			Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts_CreatureJobBreakUpInit.NTS_NpcJobNpcInit.NTIdentityID);
			JobFinishReason jobFinishReason = JobBase.GetJobFinishReasonOfIndex(nts_CreatureJobBreakUpInit.NTS_NpcJobNpcInit.LastFinishReason);
			Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(null, jobFinishReason);
			CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
			CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock2 = creatureJobGoToTerrainBlock;
			Creature creature = objectAs;
			NTS_CreatureJobGoToTerrainBlockInit ntsInit = new NTS_CreatureJobGoToTerrainBlockInit
			{
				NTS_NpcJobNpcInit = nts_CreatureJobBreakUpInit.NTS_NpcJobNpcInit,
				CommandType = nts_CreatureJobBreakUpInit.Type
			};
			creatureJobGoToTerrainBlock2.ReInit(creature, ntsInit, (objectAs as Animal) ? CreatureJobGoToTerrainBlock.GET_RANDOM_ANIMAL_TIME_BREAKUP() : num2, num);
			Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobGoToTerrainBlock, null);
			Npc npc;
			if ((npc = (objectAs as Npc)) != null)
			{
				num2 += 0.5f;
			}
		}
	}

	/// <summary>
	/// Converts in place without an init struct, so InitNTSAndPath is not called and waitTime stays
	/// at -1. The timer gets timeStamp and a -1000 duration. In WAIT the going-around animation
	/// starts instantly at a random normalized point between 0 and 1, which requires the creature
	/// to be an Animal.
	/// </summary>
	protected void ReInitDirectAnimalConvert(Creature creature, CreatureJobGoToTerrainBlock.PROGESSSTATE progressSate, byte jobType, long timeStamp)
	{
		base.ReInit(creature, CreatureJobGoToTerrainBlock.JobInfo, null);
		this.CommandType = CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL;
		this.ProgressState = progressSate;
		this.JobType = jobType;
		this.ntTimerCD.ReInit(timeStamp, -1000L, null);
		this.ntTimerCD.SetMin();
		if (this.ProgressState == CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT)
		{
			this.CurrentAnimal.AnimalAnimationContoller.SetGoingAroundAnimInstant(jobType, true, UnityEngine.Random.Range(0f, 1f));
		}
	}

	/// <summary>
	/// Replaces a CreatureJobStay with this job for the same creature; the current job is cast
	/// directly, so it must be a CreatureJobStay. A stay still in GOINGTO_OUTSIDE maps to
	/// GOINGTO_TERRAINBLOCK, any other stay phase to WAIT. USE_PATH_FOR_NEXT_JOB is true only
	/// around the swap and reset to false afterward.
	/// </summary>
	public static void ReInitDirectAnimalConvert(Creature creature, byte jobType, long timeStamp)
	{
		JobBase.USE_PATH_FOR_NEXT_JOB = true;
		CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
		CreatureJobStay creatureJobStay = (CreatureJobStay)creatureJobController.CurrentJob;
		creatureJobController.SetNewNpcJob(null, JobBase.JOB_FINISHREASON_FINISHED);
		CreatureJobGoToTerrainBlock creatureJobGoToTerrainBlock = new CreatureJobGoToTerrainBlock();
		creatureJobGoToTerrainBlock.ReInitDirectAnimalConvert(creature, (creatureJobStay.ProgressState != CreatureJobStay.PROGESSSTATE.GOINGTO_OUTSIDE) ? CreatureJobGoToTerrainBlock.PROGESSSTATE.WAIT : CreatureJobGoToTerrainBlock.PROGESSSTATE.GOINGTO_TERRAINBLOCK, jobType, timeStamp);
		creatureJobController.SetNewNpcJob(creatureJobGoToTerrainBlock, null);
		JobBase.USE_PATH_FOR_NEXT_JOB = false;
	}

	/// <summary>
	/// Server check of an init for ownerID. Instant-force inits are accepted before any creature or
	/// path check. Otherwise creature and path are validated, with invalid set on failure, and on
	/// success nts is rebuilt through CreateNTS from the path's target block, keeping command type,
	/// job type, wait time and end rotation, with IsInstantForce false.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_CreatureJobGoToTerrainBlockInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(objectAs);
		if (nts.IsInstantForce)
		{
			return true;
		}
		if (!JVF.CheckCreatureGeneralValid(objectAs, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, moveController.TPNL, ref invalid))
		{
			return false;
		}
		nts = CreatureJobGoToTerrainBlock.CreateNTS(objectAs, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), (CreatureJobGoToTerrainBlock.COMMAND_TYPE)nts.CommandType, nts.JobType, nts.WaitTime, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}

	/// <summary>
	/// Flee target: AIPathManager searches from the creature's current block for a block away from
	/// terrainBlockFleeingFrom within range; CreateJobSelectInfo then validates it, giving RetNull
	/// if nothing was found. JobType is 0.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoFleeing(Creature creature, TerrainBlock terrainBlockFleeingFrom, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchFleeingPath(moveController.GetCurrentTerrainBlock(), out terrainBlockTarget, terrainBlockFleeingFrom, moveController.TPNL, range, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, commandType, 0, waitTime);
	}

	/// <summary>
	/// Keeps the creature where it is: target is its current block, end rotation its current
	/// facing, and the command WATCH in combat or NORMAL otherwise. It returns valid without the
	/// walkable and path checks of CreateJobSelectInfo.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForced(Creature creature, float waitTime)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		CreatureJobGoToTerrainBlock.COMMAND_TYPE command_TYPE = (!Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState) ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL : CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH;
		jobSelectInfo.NTS = CreatureJobGoToTerrainBlock.CreateNTS(creature, Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), command_TYPE, 0, waitTime, MathFunctions.MapEndRotationOfY(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentRoatationY()));
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// Same choice of command for a given block, but as an instant-force init carrying timeStamp,
	/// so applying it places the creature there at once.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForcedInstant(Creature creature, TerrainBlock terrainBlock, long timeStamp, float waitTime)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		CreatureJobGoToTerrainBlock.COMMAND_TYPE command_TYPE = (!Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState) ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL : CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH;
		jobSelectInfo.NTS = CreatureJobGoToTerrainBlock.CreateNTSInstantForce(creature, terrainBlock, command_TYPE, 0, waitTime, timeStamp, MathFunctions.MapEndRotationOfY(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentRoatationY()));
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// Returns nothing: it builds an instant-way init using the creature's current facing as end
	/// rotation and applies it at once through CreateFromNTS. The overload below takes an explicit
	/// end rotation.
	/// </summary>
	public static void CreateJobSelectInfoInstantWay(Creature creature, TerrainBlock terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, long timeStamp, float waitTime)
	{
		NTS_CreatureJobGoToTerrainBlockInit nts = CreatureJobGoToTerrainBlock.CreateNTSInstantWay(creature, terrainBlock, commandType, jobType, waitTime, timeStamp, MathFunctions.MapEndRotationOfY(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentRoatationY()));
		CreatureJobGoToTerrainBlock.CreateFromNTS(nts);
	}

	public static void CreateJobSelectInfoInstantWay(Creature creature, TerrainBlock terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, long timeStamp, float waitTime, float endRotation)
	{
		NTS_CreatureJobGoToTerrainBlockInit nts = CreatureJobGoToTerrainBlock.CreateNTSInstantWay(creature, terrainBlock, commandType, jobType, waitTime, timeStamp, endRotation);
		CreatureJobGoToTerrainBlock.CreateFromNTS(nts);
	}

	/// <summary>
	/// Direct target with NORMAL; all checks happen in CreateJobSelectInfo.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoNpcTarget(Creature creature, TerrainBlock terrainBlockTarget, byte jobType, float waitTime, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, jobType, waitTime);
	}

	public static JobSelectInfo CreateJobSelectInfoNpcTarget(Creature creature, TerrainBlock terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, commandType, jobType, waitTime);
	}

	/// <summary>
	/// Searches around terrainBlockTarget, not around the creature, within range, and uses WATCH
	/// while the creature is in combat.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoNpcTargetRadius(Creature creature, TerrainBlock terrainBlockTarget, byte jobType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget2 = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(terrainBlockTarget, out terrainBlockTarget2, moveController.TPNL, range, blockedPathBlocks);
		CreatureJobGoToTerrainBlock.COMMAND_TYPE command_TYPE = (!Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState) ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL : CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH;
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget2, command_TYPE, jobType, waitTime);
	}

	/// <summary>
	/// Destination from SearchNewTargetTerrainPath within range of the creature's own block, always
	/// NORMAL. The overloads below take a command type or a start block, and WatchCheck picks WATCH
	/// in combat.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoNpc(Creature creature, byte jobType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(moveController.GetCurrentTerrainBlock(), out terrainBlockTarget, moveController.TPNL, range, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, jobType, waitTime);
	}

	public static JobSelectInfo CreateJobSelectInfoNpcWatchCheck(Creature creature, byte jobType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(moveController.GetCurrentTerrainBlock(), out terrainBlockTarget, moveController.TPNL, range, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, (!Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState) ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL : CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH, jobType, waitTime);
	}

	public static JobSelectInfo CreateJobSelectInfoNpc(Creature creature, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(moveController.GetCurrentTerrainBlock(), out terrainBlockTarget, moveController.TPNL, range, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, commandType, jobType, waitTime);
	}

	public static JobSelectInfo CreateJobSelectInfoNpc(Creature creature, TerrainBlock terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(terrainBlock, out terrainBlockTarget, moveController.TPNL, range, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, commandType, jobType, waitTime);
	}

	public static JobSelectInfo CreateJobSelectInfoAnimalTarget(Creature creature, TerrainBlock terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, List<TerrainBlock> blockedPathBlocks = null)
	{
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlock, commandType, jobType, waitTime);
	}

	/// <summary>
	/// Animal search from the creature's own block; AnimalFrom uses only range.y as the search
	/// radius.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoAnimal(Creature creature, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, Vector2Int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfoAnimalFrom(creature, moveController.GetCurrentTerrainBlock(), commandType, jobType, waitTime, range, blockedPathBlocks);
	}

	public static JobSelectInfo CreateJobSelectInfoAnimalFrom(Creature creature, TerrainBlock terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, Vector2Int range, List<TerrainBlock> blockedPathBlocks = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.JobInfo);
		TerrainBlock terrainBlockTarget = null;
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		AIPathManager.SearchNewTargetTerrainPath(terrainBlock, out terrainBlockTarget, moveController.TPNL, range.y, blockedPathBlocks);
		return CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, commandType, jobType, waitTime);
	}

	/// <summary>
	/// Shared check before a go-to job is offered. Null or non-walkable targets give RetNull. FLEE
	/// needs CombatManager to allow fleeing, otherwise the message shows the remaining flee
	/// cooldown. A target without a valid path gives an invalid result with the no-path text. On
	/// success the init has end rotation -1; NORMAL and other command types not handled by
	/// GetRightMsgValid get the text "unknown".
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Creature creature, TerrainBlock terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobGoToTerrainBlock.CreateRightJobInfo(commandType));
		if (terrainBlockTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (!terrainBlockTarget.IsWalkable)
		{
			return jobSelectInfo.RetNull();
		}
		string rightMsgValid = CreatureJobGoToTerrainBlock.GetRightMsgValid(commandType);
		string rightMsgInvalid = CreatureJobGoToTerrainBlock.GetRightMsgInvalid(commandType);
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			CreatureCombatController combatControllerOfCreature = Creature.TryGetCombatControllerOfCreature(creature);
			if (!CombatManager.IsCreateFleeAllowedMelee(creature))
			{
				return jobSelectInfo.RetInvalidWithMsg(rightMsgInvalid + JobSelectInfo.MSG_TIMER(combatControllerOfCreature.NTTimerCDFlee.GetTimeLeftFloat()), JVF.INVALID.UNKNOWN);
			}
		}
		bool flag = TerrainPathManager.IsTerrainPathValidOnly(Creature.TryGetMoveControllerOfCreature(creature), terrainBlockTarget);
		if (!flag)
		{
			return jobSelectInfo.RetInvalidWithMsg(rightMsgInvalid + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = CreatureJobGoToTerrainBlock.CreateNTS(creature, terrainBlockTarget, commandType, jobType, waitTime, -1f);
		return jobSelectInfo.RetValidWithMsg(rightMsgValid);
	}

	/// <summary>
	/// Only the icon type differs between the returned job infos.
	/// </summary>
	private static JobInfo CreateRightJobInfo(CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
	{
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL)
		{
			return CreatureJobGoToTerrainBlock.JobInfo;
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
		{
			return CreatureJobGoToTerrainBlock.JobInfoWatch;
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			return CreatureJobGoToTerrainBlock.JobInfoFlee;
		}
		return CreatureJobGoToTerrainBlock.JobInfo;
	}

	/// <summary>
	/// The valid and invalid texts use the same keys per command type, with "unknown" for any other
	/// type.
	/// </summary>
	private static string GetRightMsgValid(CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
	{
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.PLAYERCOMMAND)
		{
			return LanguageManager.GetEntry("colonist_job_go_to_terrainblock_command");
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
		{
			return LanguageManager.GetEntry("colonist_job_combatwatch_command");
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			return LanguageManager.GetEntry("colonist_job_flee_command");
		}
		return "unknown";
	}

	private static string GetRightMsgInvalid(CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
	{
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.PLAYERCOMMAND)
		{
			return LanguageManager.GetEntry("colonist_job_go_to_terrainblock_command");
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH)
		{
			return LanguageManager.GetEntry("colonist_job_combatwatch_command");
		}
		if (commandType == CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE)
		{
			return LanguageManager.GetEntry("colonist_job_flee_command");
		}
		return "unknown";
	}

	/// <summary>
	/// Walking init: ConvertFrom builds the path part, and IsInstantForce false makes ReInit and
	/// CheckNTSValidServer treat it as a normal walk.
	/// </summary>
	public static NTS_CreatureJobGoToTerrainBlockInit CreateNTS(Creature creature, TerrainBlock terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, float endRotation = -1f)
	{
		return new NTS_CreatureJobGoToTerrainBlockInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation),
			CommandType = (byte)commandType,
			JobType = jobType,
			WaitTime = waitTime,
			IsInstantForce = false
		};
	}

	/// <summary>
	/// Instant-force init: the path part comes from ConvertFromInstantForced with timeStamp;
	/// IsInstantForce true makes ReInit place the creature and start in WAIT, and lets
	/// CheckNTSValidServer accept it unchecked.
	/// </summary>
	public static NTS_CreatureJobGoToTerrainBlockInit CreateNTSInstantForce(Creature creature, TerrainBlock terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, long timeStamp, float endRotation = -1f)
	{
		return new NTS_CreatureJobGoToTerrainBlockInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFromInstantForced(creature, terrainBlockTarget, timeStamp, endRotation),
			CommandType = (byte)commandType,
			JobType = jobType,
			WaitTime = waitTime,
			IsInstantForce = true
		};
	}

	/// <summary>
	/// Instant-way init: the path part comes from ConvertFromInstantWay with timeStamp, and
	/// IsInstantForce is left at its default of false, so ReInit treats it as a walking job.
	/// </summary>
	public static NTS_CreatureJobGoToTerrainBlockInit CreateNTSInstantWay(Creature creature, TerrainBlock terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, byte jobType, float waitTime, long timeStamp, float endRotation = -1f)
	{
		return new NTS_CreatureJobGoToTerrainBlockInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFromInstantWay(creature, terrainBlockTarget, timeStamp, endRotation),
			CommandType = (byte)commandType,
			JobType = jobType,
			WaitTime = waitTime
		};
	}

	/// <summary>
	/// Writes the fields Load restores; CommandType is stored as a byte under Type.
	/// </summary>
	public SaveCreatureJobGoToTerrainBlock Save()
	{
		return new SaveCreatureJobGoToTerrainBlock
		{
			ProgressState = this.ProgressState,
			NTTimerCD = this.ntTimerCD.Save(),
			WaitTime = this.waitTime,
			Type = (byte)this.CommandType,
			JobType = this.JobType
		};
	}
}
