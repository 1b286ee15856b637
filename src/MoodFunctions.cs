using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The moods (SM, ids in MoodIDs) colonists get on events of their colony: a colonist died or its
/// body was destroyed, new colonists joined, were bought or sold, a join request was denied, and
/// whether the colony is defended by armed colonists.
/// </summary>
public static class MoodFunctions
{
	/// <summary>
	/// How the body of a colonist was destroyed.
	/// </summary>
	public enum NPC_DESTROY_TYPE
	{
		NULL,
		BUTCHERED,
		RESOURCE_BURNED
	}

	/// <summary>
	/// Why a colonist request was not answered with a join: refused or run out of time.
	/// </summary>
	public enum CR_DENIEDTYPEE
	{
		DENIED,
		TIMEOUT
	}

	private static void AddMood(Npc npc, int smID, long timeStamp, SMBase.CAUSEOBJECTTYPE causeObjectType = SMBase.CAUSEOBJECTTYPE.NULL, int causeID = -1)
	{
		if (npc != null && npc.NpcStatusController.IsAlive())
		{
			MoodManager.TryADDSMSelf(npc.NpcStatusController, smID, timeStamp, causeObjectType, causeID, int.MinValue);
		}
	}

	private static void AddMoodToOthers(int ownerID, Npc except, int smID, long timeStamp, SMBase.CAUSEOBJECTTYPE causeObjectType = SMBase.CAUSEOBJECTTYPE.NULL, int causeID = -1)
	{
		foreach (Npc npc in NpcManager.GetAllAliveNpcsOfOwner(ownerID))
		{
			if (npc != except)
			{
				AddMood(npc, smID, timeStamp, causeObjectType, causeID);
			}
		}
	}

	/// <summary>
	/// The colonists of the owner feel defended (SM_ITEMID_DEFENCE) while at least one of them
	/// carries a weapon; without one the mood is removed. isForce re-adds it even when present.
	/// </summary>
	public static void CheckGlobalDefenceColonists(int ownerID, bool isForce)
	{
		List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(ownerID);
		bool isDefended = false;
		foreach (Npc npc in npcs)
		{
			if (npc.NpcItemUseController.EquipmentBaseWeapon != null)
			{
				isDefended = true;
				break;
			}
		}
		long timeStamp = NTTimeManager.NTTimeGame;
		foreach (Npc npc in npcs)
		{
			bool has = MoodManager.HasSM(npc.NpcStatusController, MoodIDs.SM_ITEMID_DEFENCE);
			if (isDefended && (!has || isForce))
			{
				AddMood(npc, MoodIDs.SM_ITEMID_DEFENCE, timeStamp);
			}
			else if (!isDefended && has)
			{
				MoodManager.TryRemoveSM(npc.NpcStatusController, MoodIDs.SM_ITEMID_DEFENCE);
			}
		}
	}

	/// <summary>
	/// A colonist died: the other colonists of its owner mourn it.
	/// </summary>
	public static void CheckNpcDied(Creature creature, long timeStamp)
	{
		Npc npc = creature as Npc;
		if (npc == null)
		{
			return;
		}
		AddMoodToOthers(npc.NTIdentity.OwnerID, npc, MoodIDs.ID_COLONIST_DIED, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
		NpcRelationShipPartnerController.LoveReleationShipInfo partner = npc.NpcRelationShipController.NpcRelationShipPartnerController.GetLoveReleationShipInfo();
		if (partner != null)
		{
			AddMood(partner.Npc, MoodIDs.ID_RELATIONSHIP_PARTNER_DIED, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
		}
	}

	/// <summary>
	/// Two colonists became partners, married or broke up: both get the mood of it.
	/// </summary>
	public static void AddRelationShipMood(Npc npc0, Npc npc1, int smID, long timeStamp)
	{
		AddMood(npc0, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc1.NTIdentity.ID);
		AddMood(npc1, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc0.NTIdentity.ID);
	}

	/// <summary>
	/// The body of a colonist was destroyed (butchered or burned): its colony is shocked, except
	/// cannibals, who are pleased by a butchered body.
	/// </summary>
	public static void CheckNpcDestroyed(Creature creature, object destroyer, Vector3 position, long timeStamp, NPC_DESTROY_TYPE destroyType)
	{
		Npc npc = creature as Npc;
		if (npc == null || destroyType == NPC_DESTROY_TYPE.NULL)
		{
			return;
		}
		int smID = destroyType == NPC_DESTROY_TYPE.BUTCHERED ? MoodIDs.ID_COLONISTOWN_DESTROYED_BUTCHER : MoodIDs.ID_COLONISTOWN_DESTROYED_RB;
		foreach (Npc other in NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID))
		{
			if (other == npc)
			{
				continue;
			}
			if (destroyType == NPC_DESTROY_TYPE.BUTCHERED && other.NpcAttributeController.HasTrait(NpcTraitManager.TRAIT_TYPE.CANNIBAL))
			{
				AddMood(other, MoodIDs.ID_CANNIBAL_POSITIVE, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
				continue;
			}
			AddMood(other, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
		}
	}

	/// <summary>
	/// A new colonist spawned for its owner: it joins as an unknown, and the colony greets it (the
	/// single or the group mood by how many were there already).
	/// </summary>
	public static void AddNewColonistSpawnMood(Npc npc, AINpcManager.SPAWN_TYPE spawnType, long timeStamp)
	{
		if (spawnType != AINpcManager.SPAWN_TYPE.NEW_MEMBER)
		{
			return;
		}
		AddMood(npc, MoodIDs.ID_COLONISTUNKNOWN_JOIN, timeStamp);
		int others = NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID).Count - 1;
		AddMoodToOthers(npc.NTIdentity.OwnerID, npc, others <= 1 ? MoodIDs.ID_COLONISTNEWJOINED_SINGLE : MoodIDs.ID_COLONISTNEWJOINED_MULTI, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
	}

	/// <summary>
	/// A colonist joined the owner on a request, by purchase or by sale: it gets the mood of the way
	/// it came, and on a purchase or sale the colony its own.
	/// </summary>
	public static void AddNewColonistRequestAnswerMood(Npc npc, int ownerID, AINpcManager.ASSIGN_TYPE assignType, long timeStamp)
	{
		switch (assignType)
		{
			case AINpcManager.ASSIGN_TYPE.NEW_MEMBER:
				AddMood(npc, MoodIDs.ID_COLONISTREQUEST_JOIN, timeStamp);
				break;
			case AINpcManager.ASSIGN_TYPE.BUY:
				AddMood(npc, MoodIDs.ID_COLONIST_BUY_JOIN, timeStamp);
				AddMoodToOthers(ownerID, npc, MoodIDs.ID_COLONIST_BUY_JOIN_OTHERS, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
				break;
			case AINpcManager.ASSIGN_TYPE.SELL:
				AddMood(npc, MoodIDs.ID_COLONIST_SELL_JOIN, timeStamp);
				AddMoodToOthers(ownerID, npc, MoodIDs.ID_COLONIST_SELL_JOIN_OTHERS, timeStamp, SMBase.CAUSEOBJECTTYPE.CREATURE, npc.NTIdentity.ID);
				break;
		}
	}

	/// <summary>
	/// Server: the colonists whose join request was refused or ran out get the matching mood.
	/// </summary>
	public static void AddColonistRequestDeniedMoodServer(List<Npc> npcs, CR_DENIEDTYPEE deniedType)
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		int smID = deniedType == CR_DENIEDTYPEE.TIMEOUT ? MoodIDs.ID_COLONISTREQUEST_TIMEOUT : MoodIDs.ID_COLONISTREQUEST_DENIED;
		foreach (Npc npc in npcs)
		{
			AddMood(npc, smID, timeStamp);
		}
	}
}
