/*
 * Runs the shared per-activity state machines for creature jobs: collecting items, dropping them
 * at a terrain zone, walking to a terrain block, delivering items to build component targets and
 * walking to a build component. A subclass calls one Update method per tick; each method moves
 * from its walking state to its action state once IsNextTerrainPathTargetReached reports arrival,
 * and in the same call does the action and returns IS_READY, IS_GOING or NULL. Server variants
 * move the items through ItemContainerManager or BuildComponentPre, while client variants only
 * advance the path and the next target, so both sides step through the same states. ReInit or Load
 * must run first to set CurrentNpc, which the item and build methods dereference.
 */
using UnityEngine;

public abstract class CreatureJob : JobBase 
{
	/// <summary>
	/// Set from the creature's runtime type in ReInit and Load; it is null when the creature is not
	/// an Npc.
	/// </summary>
	public Npc CurrentNpc;
	/// <summary>
	/// Null unless the creature is an Animal; only the icon setup in ReInit and the warning log
	/// read it.
	/// </summary>
	public Animal CurrentAnimal;

	/// <summary>
	/// Enum fields default to their first member, so each state machine starts in its walking step.
	/// </summary>
	public PROGESSSTATE_ITEMCONTAINERCOLLECTOR ProgressStateItemContainerCollector;
	PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET ProgressStateItemContainerTerrainZoneTarget;
	public PROGESSSTATE_GOING_TO_TERRAINBLOCK ProgressStateGoingToTerrainBlock;
	public PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS ProgressStateBuildComponentPreNpcTargets;
	PROGESSSTATE_BUILDCOMPONENT_NPCJOB ProgressStateBuildComponentNpcJob;

	/// <summary>
	/// When false, the collector updates report IS_READY on arrival without picking up or choosing
	/// another target.
	/// </summary>
	public bool IsItemPickUp = true;

	public enum PROGESSSTATE_ITEMCONTAINERCOLLECTOR
	{
		GOING_TO_ITEM,
		PICK_UP_ITEM
	}

	public enum PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET
	{
		GOING_TO_ZONE,
		PUT_DOWN_ITEM
	}

	public enum PROGESSSTATE_GOING_TO_TERRAINBLOCK
	{
		GOING_TO_TERRAINBLOCK
	}

	/// <summary>
	/// Fills the creature references before Init so the icon step can tell an Npc from an Animal.
	/// </summary>
	protected virtual void ReInit(Creature creature, JobInfo jobInfo)
	{
		CurrentNpc = creature as Npc ? (Npc) creature : null;
		CurrentAnimal = creature as Animal ? (Animal) creature : null;

		Init(creature, jobInfo);			
		if(CurrentNpc != null)
		{
			// A custom job brings its own valid and invalid sprites, and any other job looks them
			// up by NpcJobIconType.
			if(jobInfo.IsCustom)
			{
				CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(jobInfo.SpriteValid, jobInfo.SpriteInvalid);
			}
			else
			{
				CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid);
			}
		}

		if(CurrentAnimal != null)
		{
			// An Animal always gets the looked-up sprites, even for a custom job, through
			// TryReInitWorkIcon.
			CurrentAnimal.TryReInitWorkIcon(MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid);
		}
	}

	/// <summary>
	/// Unlike ReInit, loading sets the icon only for an Npc and always from the NpcJobIconType
	/// lookup, whatever IsCustom is.
	/// </summary>
	public override void Load (Creature creature, JobInfo jobInfo, SaveJobBase save)
	{
		base.Load(creature, jobInfo, save);

		CurrentNpc = creature as Npc ? (Npc) creature : null;
		CurrentAnimal = creature as Animal ? (Animal) creature : null;

		if(CurrentNpc != null)
		{			
			CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid);
		}
	}

	public override void FinishJob (JobFinishReason jobFinishReason, JobBase nextJob)
	{
		if(CurrentNpc != null)
		{			
		}
		base.FinishJob(jobFinishReason, nextJob);		
	}

	protected override void SetIsClientInvalid ()
	{
		base.SetIsClientInvalid ();
		if(CurrentNpc != null)
		{
			// The warning names the creature by its first name and appends the job's string form.
			Log.Writeln(Log.WARN, "Job invalid on client: " + CurrentNpc.CreatureControlInfo.FirstName + " Job: " + this);
		}
		if(CurrentAnimal != null)
		{
			Log.Writeln(Log.WARN, "Job invalid on client: " + CurrentAnimal.CreatureControlInfo.FirstName + " Job: " + this);
		}
	}	

	/// <summary>
	/// Example: arrival at the first item switches to PICK_UP_ITEM in that same call, which picks
	/// the item up. If SetNext returns true, the state goes back to GOING_TO_ITEM and the call
	/// returns NULL. A later arrival where SetNext returns false returns IS_READY.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobItemContainerCollectorServer(ItemContainerCollector itemContainerCollector, bool multiLock = false)
	{
		if(ProgressStateItemContainerCollector == PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM && IsNextTerrainPathTargetReached())
		{
			ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.PICK_UP_ITEM;
		}
		if(ProgressStateItemContainerCollector == PROGESSSTATE_ITEMCONTAINERCOLLECTOR.PICK_UP_ITEM)
		{
			if(!IsItemPickUp)
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
			// The pickup runs before the path target and the collector advance, so it acts on the
			// stop just reached.
			ItemContainerManager.ItemContainerCollectorActionServer(itemContainerCollector, CurrentNpc);
			NextTerrainPathTarget();
			if(itemContainerCollector.SetNext(CurrentNpc, CurrentNpc.NTIdentity.OwnerID, multiLock))
			{
				ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	/// <summary>
	/// Mirrors the server version but skips the pickup action, so the client's path and collector
	/// advance in step with the server.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobItemContainerCollectorClient(ItemContainerCollector itemContainerCollector, bool multiLock = false)
	{
		if(ProgressStateItemContainerCollector == PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM && IsNextTerrainPathTargetReached())
		{
			ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.PICK_UP_ITEM;
		}
		if(ProgressStateItemContainerCollector == PROGESSSTATE_ITEMCONTAINERCOLLECTOR.PICK_UP_ITEM)
		{
			if(!IsItemPickUp)
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
			NextTerrainPathTarget();
			if(itemContainerCollector.SetNext(CurrentNpc, CurrentNpc.NTIdentity.OwnerID, multiLock))
			{
				ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	/// <summary>
	/// A single drop: on arrival it hands the Npc's transported item unit to the zone target and
	/// returns IS_READY without choosing another target.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobItemContainerTerrainZoneTargetServer(ItemContainerTerrainZoneTarget itemContainerTerrainZoneTarget)
	{
		if(ProgressStateItemContainerTerrainZoneTarget == PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.GOING_TO_ZONE && IsNextTerrainPathTargetReached())
		{
			ProgressStateItemContainerTerrainZoneTarget = PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.PUT_DOWN_ITEM;
		}
		if(ProgressStateItemContainerTerrainZoneTarget == PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.PUT_DOWN_ITEM)
		{
			ItemContainerManager.ItemContainerTerrainZoneTargetAction(itemContainerTerrainZoneTarget, CurrentNpc.NpcItemUseController.ItemUnitTransport, CurrentNpc);
			// Cleared after the zone action has read ItemUnitTransport, so the handover sees the
			// carried unit.
			CurrentNpc.NpcItemUseController.Clear();
			return STATUS_PROGRESSSTATE.IS_READY;
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	protected STATUS_PROGRESSSTATE UpdateNpcJobItemContainerTerrainZoneTargetClient(ItemContainerTerrainZoneTarget itemContainerTerrainZoneTarget)
	{
		if(ProgressStateItemContainerTerrainZoneTarget == PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.GOING_TO_ZONE && IsNextTerrainPathTargetReached())
		{
			ProgressStateItemContainerTerrainZoneTarget = PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.PUT_DOWN_ITEM;
		}
		if(ProgressStateItemContainerTerrainZoneTarget == PROGESSSTATE_ITEMCONTAINERTERRAINZONETARGET.PUT_DOWN_ITEM)
		{
			// The client only clears its carried item; the placement itself happens on the server.
			CurrentNpc.NpcItemUseController.Clear();
			return STATUS_PROGRESSSTATE.IS_READY;
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	/// <summary>
	/// Returns IS_GOING while the path target is not yet reached and IS_READY on arrival, without
	/// changing the state.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobGoingToTerrainBlock()
	{
		if(ProgressStateGoingToTerrainBlock == PROGESSSTATE_GOING_TO_TERRAINBLOCK.GOING_TO_TERRAINBLOCK)
		{
			if(IsNextTerrainPathTargetReached())
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_GOING;
			}
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	/// <summary>
	/// Performs the same checks and returns as the parameterless overload above.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobGoingToTerrainBlock(TerrainBlock terrainBlock)
	{
		if(ProgressStateGoingToTerrainBlock == PROGESSSTATE_GOING_TO_TERRAINBLOCK.GOING_TO_TERRAINBLOCK)
		{
			if(IsNextTerrainPathTargetReached())
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_GOING;
			}
		}

		return STATUS_PROGRESSSTATE.NULL;
	}

	public enum PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS
	{
		GOING_TO_BUILDCOMPONENTPRE,
		ADD_ITEM
	}

	/// <summary>
	/// Same loop as the collector: on each arrival the items go into the current target, then the
	/// next target is chosen or IS_READY is returned.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobBuildComponentPreNpcTargetsServer(BuildComponentsPreNpcTargets buildComponentPreNpcTargets, ItemContainerCollector itemContainerCollector)
	{
		if(ProgressStateBuildComponentPreNpcTargets == PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.GOING_TO_BUILDCOMPONENTPRE && IsNextTerrainPathTargetReached())
		{
			ProgressStateBuildComponentPreNpcTargets = PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.ADD_ITEM;
		}
		if(ProgressStateBuildComponentPreNpcTargets == PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.ADD_ITEM)
		{
			BuildComponentsPreNpcTargets.BCMultiInfo bcmultiInfo = buildComponentPreNpcTargets.GetCurrentBCMultiInfo();
			// Takes ItemUnitTransport by ref, so the call can change the Npc's carried unit
			// directly.
			BuildComponentPre.AddFromItemContainerCollectorMultiServer(bcmultiInfo, itemContainerCollector, ref CurrentNpc.NpcItemUseController.ItemUnitTransport);
			NextTerrainPathTarget();
			if(buildComponentPreNpcTargets.SetNext(CurrentNpc, CurrentNpc.NTIdentity.OwnerID))
			{
				ProgressStateBuildComponentPreNpcTargets = PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.GOING_TO_BUILDCOMPONENTPRE;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	/// <summary>
	/// Advances the path and the build target list without adding items, keeping the client in step
	/// with the server.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobBuildComponentPreNpcTargetsClient(BuildComponentsPreNpcTargets buildComponentPreNpcTargets, ItemContainerCollector itemContainerCollector)
	{
		if(ProgressStateBuildComponentPreNpcTargets == PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.GOING_TO_BUILDCOMPONENTPRE && IsNextTerrainPathTargetReached())
		{
			ProgressStateBuildComponentPreNpcTargets = PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.ADD_ITEM;
		}
		if(ProgressStateBuildComponentPreNpcTargets == PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.ADD_ITEM)
		{
			NextTerrainPathTarget();
			if(buildComponentPreNpcTargets.SetNext(CurrentNpc, CurrentNpc.NTIdentity.OwnerID))
			{
				ProgressStateBuildComponentPreNpcTargets = PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.GOING_TO_BUILDCOMPONENTPRE;
			}
			else
			{
				return STATUS_PROGRESSSTATE.IS_READY;
			}
		}
		return STATUS_PROGRESSSTATE.NULL;
	}

	enum PROGESSSTATE_BUILDCOMPONENT_NPCJOB
	{
		GOING_TO_BUILDCOMPONENT
	}

	/// <summary>
	/// Unlike the terrain block walk, this returns NULL while the Npc is still walking and IS_READY
	/// only on arrival.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobBuildComponentNpcJobServer(BuildComponent buildComponent, BUILDCOMPONENT_ACTION_TYPE BuildComponentActionType)
	{
		if(ProgressStateBuildComponentNpcJob != PROGESSSTATE_BUILDCOMPONENT_NPCJOB.GOING_TO_BUILDCOMPONENT)
		{
			return STATUS_PROGRESSSTATE.NULL;
		}
		if(IsNextTerrainPathTargetReached())
		{
			return STATUS_PROGRESSSTATE.IS_READY;
		}

		return STATUS_PROGRESSSTATE.NULL;
	}
	/// <summary>
	/// Gives the same results as the server version; neither one moves any items.
	/// </summary>
	protected STATUS_PROGRESSSTATE UpdateNpcJobBuildComponentNpcJobClient(BuildComponent buildComponent, BUILDCOMPONENT_ACTION_TYPE BuildComponentActionType)
	{
		if(ProgressStateBuildComponentNpcJob != PROGESSSTATE_BUILDCOMPONENT_NPCJOB.GOING_TO_BUILDCOMPONENT)
		{
			return STATUS_PROGRESSSTATE.NULL;
		}
		if(IsNextTerrainPathTargetReached())
		{
			return STATUS_PROGRESSSTATE.IS_READY;
		}
		
		return STATUS_PROGRESSSTATE.NULL;
	}
}
