using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> MOOD MANAGER <<<
//
//  Script Info:
//  --------------
//      Moods (SM) of the creatures: keeps the moods each creature has, adds them (respecting the moods
//      its traits discard, stacking and resetting repeated ones), lets them run out and sums them into
//      the creature's mood value. Traits and expectations hand their moods over through their events.
//
//******************************************************************************************************************************

public static class MoodManager
{
	/// <summary>
	/// Game time (ms) between two runs of the expiry and mood sum.
	/// </summary>
	public const long UPDATE_INTERVAL = 1000L;

	/// <summary>
	/// Game milliseconds per unit of an SM's TimeExpire (one game minute).
	/// </summary>
	public const long MS_PER_EXPIRE_UNIT = 1000L;

	private static readonly Dictionary<StatusController, List<SMBase>> sms = new Dictionary<StatusController, List<SMBase>>();

	private static long timeStampLastUpdate;

	private static bool isLinked;

	/// <summary>
	/// Moods of a creature (empty when it has none).
	/// </summary>
	public static List<SMBase> GetSMs(StatusController statusController)
	{
		List<SMBase> list;
		if (!sms.TryGetValue(statusController, out list))
		{
			list = new List<SMBase>();
			sms[statusController] = list;
		}
		return list;
	}

	/// <summary>
	/// After a world is loaded or created: the update starts anew and traits and expectations give
	/// their moods here.
	/// </summary>
	public static void ReInit()
	{
		timeStampLastUpdate = NTTimeManager.NTTimeGame;
		if (!isLinked)
		{
			NpcTraitManager.TraitMoodAdded += OnTraitMood;
			NpcExpectationManager.ExpectationMoodAdded += OnExpectationMood;
			isLinked = true;
		}
	}

	public static void DestroyAll()
	{
		sms.Clear();
	}

	private static void OnTraitMood(Npc npc, int smID, long timeStamp)
	{
		TryADDSMSelf(npc.NpcStatusController, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.TRAIT, -1, int.MinValue);
	}

	private static void OnExpectationMood(Npc npc, int smID, long timeStamp)
	{
		TryADDSMSelf(npc.NpcStatusController, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.EXPECTATION, -1, int.MinValue);
	}

	/// <summary>
	/// Adds a mood to the creature of the status controller; false when the creature's traits
	/// discard it or the id is unknown. value int.MinValue takes the mood's own value. The same mood
	/// from the same cause stacks (up to its MaxStackCount) and restarts its time when it resets on
	/// trigger; moods with a TimeExpire run out after it, others stay until removed.
	/// </summary>
	public static bool TryADDSMSelf(StatusController statusController, int smID, long timeStamp, SMBase.CAUSEOBJECTTYPE causeObjectType, int causeID, int value)
	{
		if (statusController == null)
		{
			return false;
		}
		CreatureAttributeController attributeController = Creature.TryGetCreatureAttributeController(statusController.ReferencedObject);
		if (attributeController != null && attributeController.IsMoodIDExcluded(smID))
		{
			return false;
		}
		ItemSM itemSM = ItemDataBase.GetItemSMByID(smID);
		if (itemSM == null)
		{
			return false;
		}

		long expire = GetExpireTime(itemSM);
		List<SMBase> list = GetSMs(statusController);
		foreach (SMBase sm in list)
		{
			if (sm.ID != smID || sm.CauseObjectType != causeObjectType || sm.CauseID != causeID)
			{
				continue;
			}
			ItemSMExpire itemSMExpire = itemSM as ItemSMExpire;
			if (itemSMExpire != null && sm.StackCount < itemSMExpire.MaxStackCount)
			{
				sm.StackCount++;
			}
			if (itemSMExpire == null || itemSMExpire.IsResetOnTrigger)
			{
				sm.TimeStampStart = timeStamp;
				sm.TimeStampExpire = expire < 0L ? -1L : timeStamp + expire;
			}
			RecalculateMood(statusController, list);
			return true;
		}

		list.Add(new SMBase
		{
			ItemSM = itemSM,
			Value = value == int.MinValue ? itemSM.MoodValue : value,
			TimeStampStart = timeStamp,
			TimeStampExpire = expire < 0L ? -1L : timeStamp + expire,
			CauseObjectType = causeObjectType,
			CauseID = causeID
		});
		RecalculateMood(statusController, list);
		return true;
	}

	/// <summary>
	/// Server: adds a mood that only the server decides (what a colonist ate, the console) and sends
	/// it to the clients, which add it with TryADDSMSelf.
	/// </summary>
	public static bool NTSendADDSMServer(StatusController statusController, int smID, long timeStamp, SMBase.CAUSEOBJECTTYPE causeObjectType, int causeID, int value)
	{
		bool isAdded = TryADDSMSelf(statusController, smID, timeStamp, causeObjectType, causeID, value);
		if (isAdded)
		{
			MainManager.NetworkMainManager.NetworkStatusManager.SendSMTemporaryServer(new NTS_SMTemporary { NTIdentityIDObject = NTIdentityManager.GetIDOfObject(statusController.ReferencedObject), SMIDServer = smID, SMIDClient = -1, ItemID = smID, MoodValue = value, NTCauseType = (byte)causeObjectType, NTCauseObjectID = causeID });
		}
		return isAdded;
	}

	/// <summary>
	/// Removes every entry of the mood from the creature; true when one was there.
	/// </summary>
	public static bool TryRemoveSM(StatusController statusController, int smID)
	{
		if (statusController == null)
		{
			return false;
		}
		List<SMBase> list = GetSMs(statusController);
		bool isRemoved = list.RemoveAll(x => x.ID == smID) > 0;
		if (isRemoved)
		{
			RecalculateMood(statusController, list);
		}
		return isRemoved;
	}

	public static bool HasSM(StatusController statusController, int smID)
	{
		List<SMBase> list;
		return statusController != null && sms.TryGetValue(statusController, out list) && list.Exists(x => x.ID == smID);
	}

	/// <summary>
	/// Run time of a mood in game ms, -1 when it does not run out.
	/// </summary>
	private static long GetExpireTime(ItemSM itemSM)
	{
		ItemSMExpire itemSMExpire = itemSM as ItemSMExpire;
		if (itemSMExpire != null && itemSMExpire.TimeExpire > 0f)
		{
			return (long)(itemSMExpire.TimeExpire * MS_PER_EXPIRE_UNIT);
		}
		ItemSMSpecial itemSMSpecial = itemSM as ItemSMSpecial;
		if (itemSMSpecial != null && itemSMSpecial.TimeExpire > 0f)
		{
			return (long)(itemSMSpecial.TimeExpire * MS_PER_EXPIRE_UNIT);
		}
		return -1L;
	}

	/// <summary>
	/// The creature's mood value is the sum of its moods.
	/// </summary>
	private static void RecalculateMood(StatusController statusController, List<SMBase> list)
	{
		CreatureStatusController creatureStatusController = statusController as CreatureStatusController;
		if (creatureStatusController == null)
		{
			return;
		}
		int sum = 0;
		foreach (SMBase sm in list)
		{
			sum += sm.GetMoodValue();
		}
		creatureStatusController.StatusMoodController.SetValue(sum);
	}

	/// <summary>
	/// Once per UPDATE_INTERVAL of game time: moods that ran out are removed, destroyed creatures
	/// are dropped and the mood values are summed anew.
	/// </summary>
	public static void UpdateMoodManager()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		if (timeStamp - timeStampLastUpdate < UPDATE_INTERVAL && timeStamp >= timeStampLastUpdate)
		{
			return;
		}
		timeStampLastUpdate = timeStamp;

		List<StatusController> gone = null;
		foreach (KeyValuePair<StatusController, List<SMBase>> pair in sms)
		{
			if (pair.Key == null || pair.Key.IsDestroyed)
			{
				if (gone == null)
				{
					gone = new List<StatusController>();
				}
				gone.Add(pair.Key);
				continue;
			}
			pair.Value.RemoveAll(x => x.IsExpired(timeStamp));
			RecalculateMood(pair.Key, pair.Value);
		}
		if (gone != null)
		{
			foreach (StatusController statusController in gone)
			{
				sms.Remove(statusController);
			}
		}
	}

	/// <summary>
	/// Start of a new game: every colonist gets the start mood of a lone colonist or of a group,
	/// by the size of its owner's colony.
	/// </summary>
	public static void AddStartNewGameMoods()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		Dictionary<int, int> counts = new Dictionary<int, int>();
		foreach (Npc npc in NpcManager.Npcs)
		{
			int count;
			counts.TryGetValue(npc.NTIdentity.OwnerID, out count);
			counts[npc.NTIdentity.OwnerID] = count + 1;
		}
		foreach (Npc npc in NpcManager.Npcs)
		{
			int smID = counts[npc.NTIdentity.OwnerID] <= 1 ? MoodIDs.ID_COLONISTSTART_SINGLE : MoodIDs.ID_COLONISTSTART_MULTI;
			TryADDSMSelf(npc.NpcStatusController, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.NULL, -1, int.MinValue);
		}
	}
}
