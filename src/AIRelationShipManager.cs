using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relationships between colonists. Every pair of colonists that know each other (same owner, or
/// joined through a group, a trade or a reassignment) has a RelationShipInfo: a base value that
/// grows or sinks with what they do together, and special relationships (SR entries) that add
/// their value until they expire. The love side (partner, marriage, break-up) is stored on each
/// colonist's NpcRelationShipPartnerController; this manager decides whether a step is allowed,
/// how likely it succeeds and sets it on both colonists.
/// </summary>
public static class AIRelationShipManager
{
	/// <summary>
	/// A special relationship on a pair: its SR id, the value it adds and when it runs out.
	/// </summary>
	private class SRInfo
	{
		public int ID;
		public int Value;
		public NTTimerExpire NTTimerExpire = new NTTimerExpire(0L);
	}

	/// <summary>
	/// What one pair of colonists thinks of each other.
	/// </summary>
	private class RelationShipInfo
	{
		public Npc Npc0;
		public Npc Npc1;
		public float BaseValue;
		public long TimeStampStart;
		public List<SRInfo> SRInfos = new List<SRInfo>();

		public bool Contains(Npc npc)
		{
			return this.Npc0 == npc || this.Npc1 == npc;
		}

		public void RemoveExpiredSRs()
		{
			this.SRInfos.RemoveAll((SRInfo sr) => sr.NTTimerExpire.IsFinished());
		}

		/// <summary>
		/// Base value plus every running special relationship, kept in -100..100.
		/// </summary>
		public float GetValue()
		{
			this.RemoveExpiredSRs();
			float value = this.BaseValue;
			foreach (SRInfo sr in this.SRInfos)
			{
				value += sr.Value;
			}
			return Mathf.Clamp(value, VALUE_MIN, VALUE_MAX);
		}
	}

	private const float VALUE_MIN = -100f;
	private const float VALUE_MAX = 100f;

	// Special relationship ids.
	public const int ID_INTERACTION_TRADE = 1;
	private const int ID_SHARE_BED = 2;
	private const int ID_FIGHT = 3;
	private const int ID_NEW_MEMBER = 4;
	private const int ID_BOUGHT = 5;
	private const int ID_SOLD = 6;
	private const int ID_GROUP_MEMBER = 7;
	private const int ID_BREAKUP = 10;
	private const int ID_HOSTILE = 11;

	// Values and lengths (ms of game time; one game day is 1 440 000 ms) of the special relationships.
	private const int VALUE_TRADE = 3;
	private const int VALUE_SHARE_BED = 5;
	private const int VALUE_FIGHT = -15;
	private const int VALUE_NEW_MEMBER = 5;
	private const int VALUE_BOUGHT = -10;
	private const int VALUE_SOLD = -20;
	private const int VALUE_GROUP_MEMBER = 20;
	private const int VALUE_BREAKUP = -40;
	private const int VALUE_HOSTILE = -60;
	private const long TIME_SR_SHORT = 360000L;
	private const long TIME_SR_DAY = 1440000L;
	private const long TIME_SR_LONG = 4320000L;

	/// <summary>
	/// Value a pair needs before a partnership or a marriage can be asked for; a break-up can be
	/// asked for only below BREAKUP_REQUEST_MAX.
	/// </summary>
	private const float PARTNER_REQUEST_MIN = 20f;
	private const float MARRIAGE_REQUEST_MIN = 40f;
	private const float BREAKUP_REQUEST_MAX = 60f;

	/// <summary>
	/// Waits after a player command: a failed request may be asked again only after the again
	/// time; after a break-up both colonists wait before a new partnership.
	/// </summary>
	private const long TIME_ASK = 60000L;
	private const long TIME_ASK_AGAIN = 720000L;
	private const long TIME_QUIT = 60000L;
	private const long TIME_QUIT_AGAIN = 720000L;
	private const long TIME_BREAKUP_WAIT = 2880000L;
	private const long TIME_BREAKUP_WAIT_DIED = 4320000L;
	private const long TIME_FIGHT = 60000L;

	private static List<RelationShipInfo> relationShipInfos = new List<RelationShipInfo>();

	private static Dictionary<Npc, List<RelationShipInfo>> relationShipInfosOfNpc = new Dictionary<Npc, List<RelationShipInfo>>();

	#region relations
	private static RelationShipInfo GetRelationShipInfo(Npc npc0, Npc npc1)
	{
		List<RelationShipInfo> infos;
		if (npc0 == null || npc1 == null || !relationShipInfosOfNpc.TryGetValue(npc0, out infos))
		{
			return null;
		}
		foreach (RelationShipInfo info in infos)
		{
			if (info.Contains(npc1))
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// The pair's info, made (with value 0) when they did not know each other yet.
	/// </summary>
	private static RelationShipInfo GetOrAddRelationShipInfo(Npc npc0, Npc npc1, long timeStamp)
	{
		if (npc0 == null || npc1 == null || npc0 == npc1)
		{
			return null;
		}
		RelationShipInfo info = GetRelationShipInfo(npc0, npc1);
		if (info != null)
		{
			return info;
		}
		info = new RelationShipInfo { Npc0 = npc0, Npc1 = npc1, TimeStampStart = timeStamp };
		relationShipInfos.Add(info);
		GetInfosOfNpc(npc0).Add(info);
		GetInfosOfNpc(npc1).Add(info);
		return info;
	}

	private static List<RelationShipInfo> GetInfosOfNpc(Npc npc)
	{
		List<RelationShipInfo> infos;
		if (!relationShipInfosOfNpc.TryGetValue(npc, out infos))
		{
			infos = new List<RelationShipInfo>();
			relationShipInfosOfNpc.Add(npc, infos);
		}
		return infos;
	}

	/// <summary>
	/// Value of the pair, 0 when they do not know each other.
	/// </summary>
	private static float GetRelationShipValue(Npc npc0, Npc npc1)
	{
		RelationShipInfo info = GetRelationShipInfo(npc0, npc1);
		return info == null ? 0f : info.GetValue();
	}

	/// <summary>
	/// A new colonist gets to know every living colonist of its owner.
	/// </summary>
	public static void AddNpcRelations(Npc npc, long timeStamp)
	{
		foreach (Npc other in NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID))
		{
			GetOrAddRelationShipInfo(npc, other, timeStamp);
		}
	}

	/// <summary>
	/// Members of a group that came together know each other and start as friends.
	/// </summary>
	public static void AddNewNpcGroup(List<Npc> npcs, long timeStamp)
	{
		for (int i = 0; i < npcs.Count; i++)
		{
			for (int j = i + 1; j < npcs.Count; j++)
			{
				AddSR(GetOrAddRelationShipInfo(npcs[i], npcs[j], timeStamp), ID_GROUP_MEMBER, VALUE_GROUP_MEMBER, timeStamp, TIME_SR_LONG);
			}
		}
	}

	/// <summary>
	/// At the start of a new game the colonists of each owner know each other.
	/// </summary>
	public static void AddNpcReleationShipInfosAfterStartNewGame()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NpcStatusController.IsAlive())
			{
				AddNpcRelations(npc, timeStamp);
			}
		}
	}

	/// <summary>
	/// Forgets every pair of the colonist (it is being destroyed).
	/// </summary>
	public static void RemoveNpcRelations(Npc npc)
	{
		List<RelationShipInfo> infos;
		if (npc == null || !relationShipInfosOfNpc.TryGetValue(npc, out infos))
		{
			return;
		}
		foreach (RelationShipInfo info in infos)
		{
			relationShipInfos.Remove(info);
			Npc other = info.Npc0 == npc ? info.Npc1 : info.Npc0;
			List<RelationShipInfo> otherInfos;
			if (relationShipInfosOfNpc.TryGetValue(other, out otherInfos))
			{
				otherInfos.Remove(info);
			}
		}
		relationShipInfosOfNpc.Remove(npc);
	}

	/// <summary>
	/// Adds a special relationship to the pair, unless a trait of either colonist discards it. A
	/// running entry of the same id is restarted instead of stacked.
	/// </summary>
	private static void AddSR(RelationShipInfo info, int id, int value, long timeStamp, long time)
	{
		if (info == null || IsSRExcluded(info.Npc0, id) || IsSRExcluded(info.Npc1, id))
		{
			return;
		}
		info.RemoveExpiredSRs();
		SRInfo sr = info.SRInfos.Find((SRInfo s) => s.ID == id);
		if (sr == null)
		{
			sr = new SRInfo { ID = id };
			info.SRInfos.Add(sr);
		}
		// A trait that impacts the SR doubles its weight.
		sr.Value = (IsSRImpacted(info.Npc0, id) || IsSRImpacted(info.Npc1, id)) ? value * 2 : value;
		sr.NTTimerExpire.ReInit(timeStamp, time);
	}

	private static bool IsSRExcluded(Npc npc, int id)
	{
		return npc.NpcAttributeController != null && npc.NpcAttributeController.IsSRIDExcluded(id);
	}

	private static bool IsSRImpacted(Npc npc, int id)
	{
		return npc.NpcAttributeController != null && npc.NpcAttributeController.IsSRIDImpacted(id);
	}

	/// <summary>
	/// Both colonists remember the interaction (e.g. a trade) for a while.
	/// </summary>
	public static void NTAddSRExpireSelfBoth(Npc npc0, Npc npc1, int id, long timeStamp)
	{
		int value = id == ID_INTERACTION_TRADE ? VALUE_TRADE : 1;
		AddSR(GetOrAddRelationShipInfo(npc0, npc1, timeStamp), id, value, timeStamp, TIME_SR_SHORT);
	}

	/// <summary>
	/// Partners who go to sleep in the same bed grow closer.
	/// </summary>
	public static void TryAddRSShareBed(BuildComponentBed buildComponentBed, long timeStamp)
	{
		if (buildComponentBed == null || !buildComponentBed.IsDoubleBed())
		{
			return;
		}
		Npc npc0 = buildComponentBed.BedSlots[0].ReferencedNpc;
		Npc npc1 = buildComponentBed.BedSlots[1].ReferencedNpc;
		if (npc0 == null || npc1 == null || !npc0.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npc1))
		{
			return;
		}
		AddSR(GetOrAddRelationShipInfo(npc0, npc1, timeStamp), ID_SHARE_BED, VALUE_SHARE_BED, timeStamp, TIME_SR_DAY);
	}

	/// <summary>
	/// A group that turned hostile: its members end their love relationships with colonists of
	/// other owners, and those colonists dislike them.
	/// </summary>
	public static void TurnNpcGroupHostile(List<Npc> npcs, long timeStamp)
	{
		foreach (Npc npc in npcs)
		{
			NpcRelationShipPartnerController partnerController = npc.NpcRelationShipController.NpcRelationShipPartnerController;
			if (partnerController.IsInLoveReleationShip())
			{
				Npc partner = partnerController.GetLoveReleationShipInfo().Npc;
				if (partner.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
				{
					SetBreakUpBoth(npc, partner, timeStamp, TIME_BREAKUP_WAIT);
				}
			}
			List<RelationShipInfo> infos;
			if (!relationShipInfosOfNpc.TryGetValue(npc, out infos))
			{
				continue;
			}
			foreach (RelationShipInfo info in infos)
			{
				Npc other = info.Npc0 == npc ? info.Npc1 : info.Npc0;
				if (other.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
				{
					AddSR(info, ID_HOSTILE, VALUE_HOSTILE, timeStamp, TIME_SR_LONG);
				}
			}
		}
	}

	/// <summary>
	/// A colonist changed owner: it meets the colonists of its new owner, and the one who took
	/// it in (or sold/bought it) is remembered.
	/// </summary>
	public static void TryMakeReassignNpcRSAction(Npc npc, Npc npcAssigner, AINpcManager.ASSIGN_TYPE assignType, long timeStamp)
	{
		if (npc == null)
		{
			return;
		}
		AddNpcRelations(npc, timeStamp);
		if (npcAssigner == null || npcAssigner == npc)
		{
			return;
		}
		RelationShipInfo info = GetOrAddRelationShipInfo(npc, npcAssigner, timeStamp);
		switch (assignType)
		{
			case AINpcManager.ASSIGN_TYPE.NEW_MEMBER:
				AddSR(info, ID_NEW_MEMBER, VALUE_NEW_MEMBER, timeStamp, TIME_SR_DAY);
				break;
			case AINpcManager.ASSIGN_TYPE.BUY:
				AddSR(info, ID_BOUGHT, VALUE_BOUGHT, timeStamp, TIME_SR_DAY);
				break;
			case AINpcManager.ASSIGN_TYPE.SELL:
				AddSR(info, ID_SOLD, VALUE_SOLD, timeStamp, TIME_SR_LONG);
				break;
		}
	}

	/// <summary>
	/// Two colonists fight: both are in a fight for a while and like each other less.
	/// </summary>
	public static void CreateRSFight(Npc npc0, Npc npc1)
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		npc0.NpcRelationShipController.NpcRelationShipConversationController.SetFight(timeStamp, TIME_FIGHT);
		npc1.NpcRelationShipController.NpcRelationShipConversationController.SetFight(timeStamp, TIME_FIGHT);
		AddSR(GetOrAddRelationShipInfo(npc0, npc1, timeStamp), ID_FIGHT, VALUE_FIGHT, timeStamp, TIME_SR_DAY);
	}
	#endregion

	#region love
	/// <summary>
	/// A colonist leaves (dies, leaves the map, flies off): its partner's relationship is over
	/// on both sides; a partner left behind by death waits longer before a new one.
	/// </summary>
	public static void TrySetReleationShipLoveOverOnDespawnBoth(Npc npc, long timeStamp, AINpcManager.DESPAWN_TYPE despawnType)
	{
		if (npc == null)
		{
			return;
		}
		NpcRelationShipPartnerController.LoveReleationShipInfo info = npc.NpcRelationShipController.NpcRelationShipPartnerController.GetLoveReleationShipInfo();
		if (info == null || info.Npc == null)
		{
			return;
		}
		long wait = despawnType == AINpcManager.DESPAWN_TYPE.NULL ? TIME_BREAKUP_WAIT_DIED : TIME_BREAKUP_WAIT;
		SetBreakUpBoth(npc, info.Npc, timeStamp, wait);
	}

	private static void SetBreakUpBoth(Npc npc0, Npc npc1, long timeStamp, long wait)
	{
		npc0.NpcRelationShipController.NpcRelationShipPartnerController.SetBreakUp(timeStamp, wait);
		if (npc1.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npc0))
		{
			npc1.NpcRelationShipController.NpcRelationShipPartnerController.SetBreakUp(timeStamp, wait);
		}
	}

	/// <summary>
	/// Two different living colonists that are not hostile to each other can become partners.
	/// </summary>
	public static bool IsReleationShipPartnerAllowed(Npc npc, Npc npcTarget)
	{
		if (npc == null || npcTarget == null || npc == npcTarget)
		{
			return false;
		}
		if (!npc.NpcStatusController.IsAlive() || !npcTarget.NpcStatusController.IsAlive())
		{
			return false;
		}
		return GetRelationShipValue(npc, npcTarget) > VALUE_HOSTILE;
	}

	public static bool IsReleationShipMarriageAllowed(Npc npc, Npc npcTarget)
	{
		return IsReleationShipPartnerAllowed(npc, npcTarget) && npc.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npcTarget) && npcTarget.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npc) && !npc.NpcRelationShipController.NpcRelationShipPartnerController.IsMarried();
	}

	public static bool IsReleationShipBreakUpAllowed(Npc npc, Npc npcTarget)
	{
		return npc != null && npcTarget != null && npc.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npcTarget);
	}

	public static bool IsReleationShipPartnerPlayerCommandInRequestRange(Npc npc, Npc npcTarget)
	{
		return GetRelationShipValue(npc, npcTarget) >= PARTNER_REQUEST_MIN;
	}

	public static bool IsReleationShipMarriagePlayerCommandInRequestRange(Npc npc, Npc npcTarget)
	{
		return GetRelationShipValue(npc, npcTarget) >= MARRIAGE_REQUEST_MIN;
	}

	public static bool IsReleationShipBreakUpPlayerCommandInRequestRange(Npc npc, Npc npcTarget)
	{
		return GetRelationShipValue(npc, npcTarget) < BREAKUP_REQUEST_MAX;
	}

	public static bool IsNpcInBreakUp(Npc npc)
	{
		return !npc.NpcRelationShipController.NpcRelationShipPartnerController.NTTimerBreakUpWait.IsFinished();
	}

	/// <summary>
	/// Seconds until the colonist may start a new relationship.
	/// </summary>
	public static float GetNpcInBreakUpTime(Npc npc)
	{
		return npc.NpcRelationShipController.NpcRelationShipPartnerController.NTTimerBreakUpWait.GetTimeLeftFloat();
	}

	/// <summary>
	/// Partnership and marriage requests share the ask timers of both colonists.
	/// </summary>
	public static bool IsReleationShipPartnerPlayerCommandValid(Npc npc, Npc npcTarget)
	{
		return IsAskFinished(npc) && IsAskFinished(npcTarget);
	}

	public static float GetReleationShipPartnerPlayerCommandTime(Npc npc, Npc npcTarget)
	{
		return Mathf.Max(GetAskTime(npc), GetAskTime(npcTarget));
	}

	public static bool IsReleationShipMarriagePlayerCommandValid(Npc npc, Npc npcTarget)
	{
		return IsReleationShipPartnerPlayerCommandValid(npc, npcTarget);
	}

	public static float GetReleationShipMarriagePlayerCommandTime(Npc npc, Npc npcTarget)
	{
		return GetReleationShipPartnerPlayerCommandTime(npc, npcTarget);
	}

	/// <summary>
	/// Break-up requests use the quit timers of both colonists.
	/// </summary>
	public static bool IsReleationShipBreakUpPlayerCommandValid(Npc npc, Npc npcTarget)
	{
		return IsQuitFinished(npc) && IsQuitFinished(npcTarget);
	}

	public static float GetReleationShipBreakUpPlayerCommandTime(Npc npc, Npc npcTarget)
	{
		return Mathf.Max(GetQuitTime(npc), GetQuitTime(npcTarget));
	}

	private static bool IsAskFinished(Npc npc)
	{
		NpcRelationShipPartnerController p = npc.NpcRelationShipController.NpcRelationShipPartnerController;
		return p.NTTimerPartnerShipAsk.IsFinished() && p.NTTimerPartnerShipAskAgain.IsFinished();
	}

	private static float GetAskTime(Npc npc)
	{
		NpcRelationShipPartnerController p = npc.NpcRelationShipController.NpcRelationShipPartnerController;
		return Mathf.Max(p.NTTimerPartnerShipAsk.GetTimeLeftFloat(), p.NTTimerPartnerShipAskAgain.GetTimeLeftFloat());
	}

	private static bool IsQuitFinished(Npc npc)
	{
		NpcRelationShipPartnerController p = npc.NpcRelationShipController.NpcRelationShipPartnerController;
		return p.NTTimerPartnerShipQuit.IsFinished() && p.NTTimerPartnerShipQuitAgain.IsFinished();
	}

	private static float GetQuitTime(Npc npc)
	{
		NpcRelationShipPartnerController p = npc.NpcRelationShipController.NpcRelationShipPartnerController;
		return Mathf.Max(p.NTTimerPartnerShipQuit.GetTimeLeftFloat(), p.NTTimerPartnerShipQuitAgain.GetTimeLeftFloat());
	}

	/// <summary>
	/// Chance (0..1) that a partnership request succeeds: the pair's value from the request
	/// minimum (20 %) up to the maximum (95 %).
	/// </summary>
	public static float GetRelationShipPartnerChance(Npc npc, Npc npcTarget)
	{
		return GetChance(GetRelationShipValue(npc, npcTarget), PARTNER_REQUEST_MIN, 0.2f, 0.95f);
	}

	public static float GetRelationShipMarriageChance(Npc npc, Npc npcTarget)
	{
		return GetChance(GetRelationShipValue(npc, npcTarget), MARRIAGE_REQUEST_MIN, 0.3f, 0.98f);
	}

	/// <summary>
	/// A break-up succeeds more likely the less the pair likes each other.
	/// </summary>
	public static float GetRelationShipBreakUpChance(Npc npc, Npc npcTarget)
	{
		float value = GetRelationShipValue(npc, npcTarget);
		return Mathf.Lerp(0.95f, 0.2f, Mathf.InverseLerp(VALUE_MIN, BREAKUP_REQUEST_MAX, value));
	}

	private static float GetChance(float value, float min, float chanceMin, float chanceMax)
	{
		return Mathf.Lerp(chanceMin, chanceMax, Mathf.InverseLerp(min, VALUE_MAX, value));
	}

	/// <summary>
	/// Rolls a request on the server with the pair's chance. A failed request starts the ask
	/// (or quit) timers of both colonists so it cannot be repeated at once.
	/// </summary>
	public static bool TryRequestServer(Npc npc, Npc npcTarget, CreatureJobInteract.SUB_TYPE subType, long timeStamp)
	{
		float chance;
		switch (subType)
		{
			case CreatureJobInteract.SUB_TYPE.RS_PARTNER:
				chance = GetRelationShipPartnerChance(npc, npcTarget);
				break;
			case CreatureJobInteract.SUB_TYPE.RS_MARRIAGE:
				chance = GetRelationShipMarriageChance(npc, npcTarget);
				break;
			case CreatureJobInteract.SUB_TYPE.RS_BREAKUP:
				chance = GetRelationShipBreakUpChance(npc, npcTarget);
				break;
			default:
				return false;
		}
		if (TRandom.GetRandomCheck01(chance))
		{
			if (subType == CreatureJobInteract.SUB_TYPE.RS_PARTNER)
			{
				NTSetReleationShipPartnerServer(npc, npcTarget);
			}
			else if (subType == CreatureJobInteract.SUB_TYPE.RS_MARRIAGE)
			{
				NTSetReleationShipMarriageServer(npc, npcTarget);
			}
			else
			{
				NTSetReleationShipBreakUpServer(npc, npcTarget);
			}
			return true;
		}
		foreach (Npc n in new Npc[] { npc, npcTarget })
		{
			NpcRelationShipPartnerController p = n.NpcRelationShipController.NpcRelationShipPartnerController;
			if (subType == CreatureJobInteract.SUB_TYPE.RS_BREAKUP)
			{
				p.NTTimerPartnerShipQuit.ReInit(timeStamp, TIME_QUIT);
				p.NTTimerPartnerShipQuitAgain.ReInit(timeStamp, TIME_QUIT_AGAIN);
			}
			else
			{
				p.NTTimerPartnerShipAsk.ReInit(timeStamp, TIME_ASK);
				p.NTTimerPartnerShipAskAgain.ReInit(timeStamp, TIME_ASK_AGAIN);
			}
		}
		return false;
	}

	/// <summary>
	/// Makes the two colonists partners (ending any earlier relationship of either).
	/// </summary>
	public static void NTSetReleationShipPartnerServer(Npc npc0, Npc npc1)
	{
		NTSendReleationShipServer(npc0, npc1, AIEventRelationShip.TYPE.PARTNER);
	}

	/// <summary>
	/// Marries the two colonists; they become partners first when they were not.
	/// </summary>
	public static void NTSetReleationShipMarriageServer(Npc npc0, Npc npc1)
	{
		NTSendReleationShipServer(npc0, npc1, AIEventRelationShip.TYPE.MARRIAGE);
	}

	/// <summary>
	/// Ends the pair's relationship: both wait before a new one and remember the break-up.
	/// </summary>
	public static void NTSetReleationShipBreakUpServer(Npc npc0, Npc npc1)
	{
		NTSendReleationShipServer(npc0, npc1, AIEventRelationShip.TYPE.BREAKUP);
	}

	/// <summary>
	/// Server: the change on every peer, logged, and its event for the players of the pair.
	/// </summary>
	private static void NTSendReleationShipServer(Npc npc0, Npc npc1, AIEventRelationShip.TYPE type)
	{
		NTS_AIRSManagerNpcRelationShipPartner nts = new NTS_AIRSManagerNpcRelationShipPartner
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			NpcID0 = npc0.NTIdentity.ID,
			NpcID1 = npc1.NTIdentity.ID,
			Type = (byte)type
		};
		if (!NTSetReleationShip(nts))
		{
			return;
		}
		NetworkAIEventManager.SendAIRSManagerNpcRelationShipPartnerServer(nts);
		Log.Writeln(Log.INFO, "RelationShip " + type + ": " + npc0.CreatureControlInfo.GetFullName() + " & " + npc1.CreatureControlInfo.GetFullName());
		AIEventManager.AddAIEventRelationShipServer(type, new List<Npc> { npc0, npc1 }, AIEventManager.ITEMID_RELATIONSHIP, AIEventManager.GetItemAIEventByID(AIEventManager.ITEMID_RELATIONSHIP)?.MinTime ?? 0f);
	}

	public static void NTSetReleationShipClient(NTS_AIRSManagerNpcRelationShipPartner nts)
	{
		NTSetReleationShip(nts);
	}

	/// <summary>
	/// False when there is nothing to change (a break-up of colonists who are no partners).
	/// </summary>
	private static bool NTSetReleationShip(NTS_AIRSManagerNpcRelationShipPartner nts)
	{
		Npc npc0 = NTIdentityManager.GetObjectAs<Npc>(nts.NpcID0);
		Npc npc1 = NTIdentityManager.GetObjectAs<Npc>(nts.NpcID1);
		if (npc0 == null || npc1 == null)
		{
			return false;
		}
		long timeStamp = nts.TimeStamp;
		bool isPartners = npc0.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npc1);
		AIEventRelationShip.TYPE type = (AIEventRelationShip.TYPE)nts.Type;
		if (type == AIEventRelationShip.TYPE.BREAKUP)
		{
			if (!isPartners)
			{
				return false;
			}
			SetBreakUpBoth(npc0, npc1, timeStamp, TIME_BREAKUP_WAIT);
			AddSR(GetOrAddRelationShipInfo(npc0, npc1, timeStamp), ID_BREAKUP, VALUE_BREAKUP, timeStamp, TIME_SR_LONG);
			MoodFunctions.AddRelationShipMood(npc0, npc1, MoodIDs.ID_RELATIONSHIP_BREAKUP, timeStamp);
			return true;
		}
		if (type == AIEventRelationShip.TYPE.PARTNER || !isPartners || !npc1.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npc0))
		{
			foreach (Npc n in new Npc[] { npc0, npc1 })
			{
				NpcRelationShipPartnerController.LoveReleationShipInfo old = n.NpcRelationShipController.NpcRelationShipPartnerController.GetLoveReleationShipInfo();
				if (old != null && old.Npc != null && old.Npc != npc0 && old.Npc != npc1)
				{
					SetBreakUpBoth(n, old.Npc, timeStamp, 0L);
				}
			}
			npc0.NpcRelationShipController.NpcRelationShipPartnerController.SetLoveReleationShip(npc1, timeStamp);
			npc1.NpcRelationShipController.NpcRelationShipPartnerController.SetLoveReleationShip(npc0, timeStamp);
			GetOrAddRelationShipInfo(npc0, npc1, timeStamp).BaseValue += 20f;
		}
		if (type == AIEventRelationShip.TYPE.MARRIAGE)
		{
			npc0.NpcRelationShipController.NpcRelationShipPartnerController.SetMarried(timeStamp);
			npc1.NpcRelationShipController.NpcRelationShipPartnerController.SetMarried(timeStamp);
			GetOrAddRelationShipInfo(npc0, npc1, timeStamp).BaseValue += 20f;
		}
		MoodFunctions.AddRelationShipMood(npc0, npc1, type == AIEventRelationShip.TYPE.MARRIAGE ? MoodIDs.ID_RELATIONSHIP_MARRIAGE : MoodIDs.ID_RELATIONSHIP_PARTNER, timeStamp);
		return true;
	}
	#endregion
}
