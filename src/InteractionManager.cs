using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// --- SERVER ---
/// Starts and ends interactions between two colonists (talks, relationship requests, trades at a
/// market table). The walking colonist's CreatureJobInteract asks every update whether the
/// interaction can start; once both stand next to each other the partner gets a forced interact
/// job (already in the interact state) and the pair is kept here until one side's job ends,
/// which then also ends the other side's job.
/// </summary>
public static class InteractionManager
{
	/// <summary>
	/// Blocks (on each axis) between two colonists for a talk to start.
	/// </summary>
	private const int INTERACTION_RANGE = 1;

	/// <summary>
	/// Running interactions, both directions: colonist -> partner.
	/// </summary>
	private static Dictionary<Npc, Npc> interactions = new Dictionary<Npc, Npc>();

	private static bool IsInInteraction(Npc npc)
	{
		return npc != null && interactions.ContainsKey(npc);
	}

	private static Npc GetInteractionPartner(Npc npc)
	{
		Npc partner;
		return npc != null && interactions.TryGetValue(npc, out partner) ? partner : null;
	}

	/// <summary>
	/// Whether the two colonists stand within range blocks (on each axis) of each other.
	/// </summary>
	private static bool IsInInteractionRange(Npc npc, Npc npcInteract, int range)
	{
		TerrainBlock terrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock();
		TerrainBlock terrainBlockInteract = npcInteract.NpcMoveController.GetCurrentTerrainBlock();
		if (terrainBlock == null || terrainBlockInteract == null)
		{
			return false;
		}
		Vector3Int d = terrainBlock.TerrainBlockIndex - terrainBlockInteract.TerrainBlockIndex;
		return Mathf.Abs(d.x) <= range && Mathf.Abs(d.y) <= range && Mathf.Abs(d.z) <= range;
	}

	/// <summary>
	/// Starts a talk when the walker reached its partner: the partner gets a forced interact job
	/// pointing back at the walker, and the walker's own job turns to INTERACT.
	/// </summary>
	public static bool TryForceNpcInteractionServer(Npc npc, Npc npcInteract, TerrainBlock terrainBlockTarget, CreatureJobInteract.TYPE type, CreatureJobInteract.SUB_TYPE subType)
	{
		if (!CanStart(npc, npcInteract, terrainBlockTarget))
		{
			return false;
		}
		CreatureJobInteract job = npc.NpcJobController.CurrentJob as CreatureJobInteract;
		if (job != null && type == CreatureJobInteract.TYPE.TALK)
		{
			// A talk with a visitor opens the visitor's dialog (its event); either job's end removes it.
			job.EventID = AIEventManager.TryAddAIEventInteractionServer(npc, npcInteract, type);
		}
		int eventID = job == null ? -1 : job.EventID;
		TerrainBlock terrainBlockPartner = npcInteract.NpcMoveController.GetCurrentTerrainBlock();
		JobSelectInfo jobSelectInfo = CreatureJobInteract.CreateJobSelectInfoForcedInteraction(npcInteract, npc, terrainBlockPartner, type, subType, false, eventID);
		if (jobSelectInfo.IsInvalid())
		{
			return false;
		}
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobInteractInit((NTS_CreatureJobInteractInit)jobSelectInfo.NTS, false);
		SetInteracting(npc, npcInteract);
		if (job != null)
		{
			job.ProgressState = CreatureJobInteract.PROGESSSTATE.INTERACT;
		}
		return true;
	}

	/// <summary>
	/// A relationship request starts like a talk; the request itself (partnership, marriage or
	/// break-up) is rolled on the server once both stand together.
	/// </summary>
	public static bool TryForceNpcInteractionRelationShipServer(Npc npc, Npc npcInteract, TerrainBlock terrainBlockTarget, CreatureJobInteract.TYPE type, CreatureJobInteract.SUB_TYPE subType)
	{
		if (!TryForceNpcInteractionServer(npc, npcInteract, terrainBlockTarget, type, subType))
		{
			return false;
		}
		AIRelationShipManager.TryRequestServer(npc, npcInteract, subType, NTTimeManager.NTTimeGame);
		return true;
	}

	/// <summary>
	/// The visitor reached the market table: the trader standing at the table turns to the
	/// visitor. Fails when there is no trader or the trader is busy with someone else.
	/// </summary>
	public static bool TryForceNpcInteractionMarketTableServer(Npc npcYou, Npc npcTrader, BuildComponentInteraction buildComponentInteraction, TerrainBlock terrainBlockTarget)
	{
		if (npcYou == null || npcTrader == null || buildComponentInteraction == null || buildComponentInteraction.NpcTrader != npcTrader)
		{
			return false;
		}
		if (!npcTrader.NpcStatusController.IsAlive() || IsInInteraction(npcTrader))
		{
			return false;
		}
		CreatureJobInteract jobTrader = npcTrader.NpcJobController.CurrentJob as CreatureJobInteract;
		if (jobTrader == null || jobTrader.Type != CreatureJobInteract.TYPE.MARKETTABLE_TRADER || jobTrader.ProgressState != CreatureJobInteract.PROGESSSTATE.INTERACT)
		{
			return false;
		}
		// The talk's event opens the trade for the visitor's player; either job's end removes it.
		int eventID = AIEventManager.TryAddAIEventInteractionServer(npcYou, npcTrader, CreatureJobInteract.TYPE.MARKETTABLE_YOU);
		((CreatureJobInteract)npcYou.NpcJobController.CurrentJob).EventID = eventID;
		JobSelectInfo jobSelectInfo = CreatureJobInteract.CreateJobSelectInfoForcedMarketTableInteraction(npcTrader, npcYou, buildComponentInteraction, npcTrader.NpcMoveController.GetCurrentTerrainBlock(), CreatureJobInteract.TYPE.MARKETTABLE_TRADER, CreatureJobInteract.SUB_TYPE.NULL, false, eventID);
		if (jobSelectInfo.IsInvalid())
		{
			return false;
		}
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobInteractInit((NTS_CreatureJobInteractInit)jobSelectInfo.NTS, false);
		SetInteracting(npcYou, npcTrader);
		return true;
	}

	/// <summary>
	/// One side's job ended: the pair is over and the partner's interaction ends too (a trader
	/// keeps its table job and goes back to waiting there for the next visitor).
	/// </summary>
	public static void TryStopNpcInteractionServer(Npc npc, Npc npcInteract)
	{
		if (!NTSettings.IsServer() || npc == null)
		{
			return;
		}
		Npc partner = GetInteractionPartner(npc);
		if (partner == null)
		{
			return;
		}
		interactions.Remove(npc);
		if (interactions.ContainsKey(partner) && interactions[partner] == npc)
		{
			interactions.Remove(partner);
		}
		if (npcInteract != null && npcInteract != partner)
		{
			return;
		}
		partner.NpcInteractController.IsInteracting = false;
		CreatureJobInteract jobPartner = partner.NpcJobController.CurrentJob as CreatureJobInteract;
		if (jobPartner == null || jobPartner.NpcInteract != npc)
		{
			return;
		}
		if (jobPartner.Type == CreatureJobInteract.TYPE.MARKETTABLE_TRADER)
		{
			JobSelectInfo back = CreatureJobInteract.CreateJobSelectInfoForcedBackToMarketTableTrader(partner, jobPartner.BuildComponentInteraction, partner.NpcMoveController.GetCurrentTerrainBlock(), CreatureJobInteract.TYPE.MARKETTABLE_TRADER, CreatureJobInteract.SUB_TYPE.NULL);
			MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobInteractInit((NTS_CreatureJobInteractInit)back.NTS, false);
			return;
		}
		NpcJobManager.FinishJobServer(partner, JobBase.JOB_FINISHREASON_FINISHED);
	}

	/// <summary>
	/// A relationship interaction ended: the pair is released and its AI event (if any) is
	/// removed.
	/// </summary>
	public static void TryStopNpcInteractionReleationShipServer(Npc npc, Npc npcInteract, int eventID)
	{
		if (!NTSettings.IsServer())
		{
			return;
		}
		TryStopNpcInteractionServer(npc, npcInteract);
		if (eventID >= 0)
		{
			AIEventManager.TryRemoveAIEventInteractionServer(eventID);
		}
	}

	/// <summary>
	/// Server only; both free; and the walker stands next to its partner, or on the block its
	/// path led to (next to where the partner stood) while the partner is at most one block
	/// further.
	/// </summary>
	private static bool CanStart(Npc npc, Npc npcInteract, TerrainBlock terrainBlockTarget)
	{
		if (!NTSettings.IsServer() || npc == null || npcInteract == null || npc == npcInteract)
		{
			return false;
		}
		if (IsInInteraction(npc) || IsInInteraction(npcInteract))
		{
			return false;
		}
		if (!npcInteract.NpcStatusController.IsAlive() || npcInteract.NpcInteractController.IsInteracting)
		{
			return false;
		}
		if (IsInInteractionRange(npc, npcInteract, INTERACTION_RANGE))
		{
			return true;
		}
		return terrainBlockTarget != null && npc.NpcMoveController.GetCurrentTerrainBlock() == terrainBlockTarget && IsInInteractionRange(npc, npcInteract, INTERACTION_RANGE + 1);
	}

	private static void SetInteracting(Npc npc, Npc npcInteract)
	{
		interactions[npc] = npcInteract;
		interactions[npcInteract] = npc;
		npc.NpcInteractController.IsInteracting = true;
	}
}
