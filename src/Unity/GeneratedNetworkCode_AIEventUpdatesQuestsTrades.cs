/*
 * Converts AI event, trade, quest, end-event and animal-spawn messages to and from the byte stream
 * of Unity's UNet NetworkWriter and NetworkReader, one static write or read method per message
 * type. Each writer emits fields in a fixed order, and its matching reader must consume them in
 * exactly that order, because the stream carries no field names or tags. Integers go out as packed
 * unsigned varints, timestamps as packed 64-bit values, booleans as one byte and floats as four
 * bytes. Variable-length lists are written as a 16-bit count followed by the elements, so nested
 * item lists and skill-sync blocks sit inline inside their parent message.
 */
using System;
using UnityEngine.Networking;

namespace Unity
{
	public partial class GeneratedNetworkCode
	{
		/// <summary>
		/// Builds the message by reading its fields in this order, ending with the nested
		/// skill-sync block, so whatever wrote the data must emit them in the same order. The
		/// byte-typed Type and ActionType arrive as packed uints and are narrowed with a cast that
		/// keeps only the low 8 bits. The two booleans take one byte each, and the four ActionIDs
		/// follow as separate packed values.
		/// </summary>
		public static NTS_AIEventInteractionAction _ReadNTS_AIEventInteractionAction_None(NetworkReader reader)
		{
			return new NTS_AIEventInteractionAction
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				OwnerID = (int)reader.ReadPackedUInt32(),
				EventID = (int)reader.ReadPackedUInt32(),
				Type = (byte)reader.ReadPackedUInt32(),
				ActionType = (byte)reader.ReadPackedUInt32(),
				ActionValue = (int)reader.ReadPackedUInt32(),
				NotChangeWFSV = reader.ReadBoolean(),
				IsInvalid = reader.ReadBoolean(),
				ActionID0 = (int)reader.ReadPackedUInt32(),
				ActionID1 = (int)reader.ReadPackedUInt32(),
				ActionID2 = (int)reader.ReadPackedUInt32(),
				ActionID3 = (int)reader.ReadPackedUInt32(),
				NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader),
			};
		}

		/// <summary>
		/// Writes an int array as a 16-bit count followed by each element as a packed uint. A null
		/// array is sent as count 0, so a receiver cannot tell null from empty. Example: {7, 300}
		/// becomes count 2 in two bytes, then 7 in one byte and 300 in two bytes, five bytes in
		/// total.
		/// </summary>
		public static void _WriteRelationShipOwnerIDs(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			// The prefix is a ushort, so the count field holds at most 65535.
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				// A negative int becomes a large uint in the default unchecked context, so -1 is
				// sent as 0xFFFFFFFF in the longest packed form and turns back into -1 when the
				// reader casts it to int.
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Produces exactly the same bytes as the OwnerIDs array writer; only the field it is
		/// called for differs.
		/// </summary>
		public static void _WriteRelationShipNpcIDs(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Field order is EventID, ItemEventID, TimeStamp, Type, the two count-prefixed arrays,
		/// then Time as a fixed four-byte float. The arrays sit in the middle, so their counts
		/// decide where Time starts in the stream.
		/// </summary>
		public static void _WriteNTS_AIEventRelationShip_None(NetworkWriter writer, NTS_AIEventRelationShip value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.WritePackedUInt32((uint)value.ItemEventID);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			// Type is widened to uint and packed, so it takes one byte for small values. The
			// reader narrows it back to byte.
			writer.WritePackedUInt32((uint)value.Type);
			GeneratedNetworkCode._WriteRelationShipOwnerIDs(writer, value.OwnerIDs);
			GeneratedNetworkCode._WriteRelationShipNpcIDs(writer, value.NTIdentityIDsNpc);
			writer.Write(value.Time);
		}

		/// <summary>
		/// Mirrors the writer's order. Each _ReadArrayInt32_None call must consume the 16-bit count
		/// and the packed elements written by the array helpers, or Time and every later message
		/// field would be read from the wrong offset.
		/// </summary>
		public static NTS_AIEventRelationShip _ReadNTS_AIEventRelationShip_None(NetworkReader reader)
		{
			return new NTS_AIEventRelationShip
			{
				EventID = (int)reader.ReadPackedUInt32(),
				ItemEventID = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				Type = (byte)reader.ReadPackedUInt32(),
				OwnerIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
				NTIdentityIDsNpc = GeneratedNetworkCode._ReadArrayInt32_None(reader),
				Time = reader.ReadSingle(),
			};
		}

		/// <summary>
		/// Writes an item entry as two packed values, ItemID then Count, with no prefix. ItemID 12
		/// with Count 3 takes two bytes.
		/// </summary>
		public static void _WriteNTS_ItemCountInfo_None(NetworkWriter writer, NTS_ItemCountInfo value)
		{
			writer.WritePackedUInt32((uint)value.ItemID);
			writer.WritePackedUInt32((uint)value.Count);
		}

		/// <summary>
		/// Writes the item list as a 16-bit count followed by each entry through the item writer. A
		/// null list is written as count 0.
		/// </summary>
		public static void _WriteArrayNTS_ItemCountInfo_None(NetworkWriter writer, NTS_ItemCountInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				GeneratedNetworkCode._WriteNTS_ItemCountInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The server-side trade result carries the requester, both NPC identities, IsInvalid as a
		/// packed int rather than a bool, the traded items, the trader's new currency count, and
		/// then two skill-sync blocks, "You" before "Trader". Reversing the two skill-sync calls
		/// would not break decoding, but each side's data would land in the other side's field.
		/// </summary>
		public static void _WriteNTS_AIEventTradeActionFromServer_None(NetworkWriter writer, NTS_AIEventTradeActionFromServer value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpcYou);
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpcTrader);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			// The item list comes before NewCurrencyCountTrader, so the reader finds the currency
			// value only after walking every item entry.
			GeneratedNetworkCode._WriteArrayNTS_ItemCountInfo_None(writer, value.NTS_ItemCountInfos);
			writer.WritePackedUInt32((uint)value.NewCurrencyCountTrader);
			GeneratedNetworkCode._WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfoYou);
			GeneratedNetworkCode._WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfoTrader);
		}

		/// <summary>
		/// Reads ItemID and then Count, matching the item writer's two packed values.
		/// </summary>
		public static NTS_ItemCountInfo _ReadNTS_ItemCountInfo_None(NetworkReader reader)
		{
			return new NTS_ItemCountInfo
			{
				ItemID = (int)reader.ReadPackedUInt32(),
				Count = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Reads the 16-bit count and returns a new zero-length array when it is 0, so a list sent
		/// as null arrives as an empty array, not null. Every item-list writer in this group uses
		/// the same count-plus-entries layout, so this single reader decodes all of them, and a
		/// layout change has to be made in every writer at once.
		/// </summary>
		public static NTS_ItemCountInfo[] _ReadArrayNTS_ItemCountInfo_None(NetworkReader reader)
		{
			int num = (int)reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_ItemCountInfo[0];
			}
			NTS_ItemCountInfo[] array = new NTS_ItemCountInfo[num];
			// Example: count 2 reads two entries of two packed values each, filling array[0] and
			// array[1] in the order they were written.
			for (int i = 0; i < num; i++)
			{
				array[i] = GeneratedNetworkCode._ReadNTS_ItemCountInfo_None(reader);
			}
			return array;
		}

		/// <summary>
		/// Reads fields in the same order as the server trade writer. Both skill-sync blocks are
		/// decoded last, "You" first.
		/// </summary>
		public static NTS_AIEventTradeActionFromServer _ReadNTS_AIEventTradeActionFromServer_None(NetworkReader reader)
		{
			return new NTS_AIEventTradeActionFromServer
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				NTIdentityIDNpcYou = (int)reader.ReadPackedUInt32(),
				NTIdentityIDNpcTrader = (int)reader.ReadPackedUInt32(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				NTS_ItemCountInfos = GeneratedNetworkCode._ReadArrayNTS_ItemCountInfo_None(reader),
				NewCurrencyCountTrader = (int)reader.ReadPackedUInt32(),
				NTS_NpcSkillSyncInfoYou = GeneratedNetworkCode._ReadNTS_NpcSkillSyncInfo_None(reader),
				NTS_NpcSkillSyncInfoTrader = GeneratedNetworkCode._ReadNTS_NpcSkillSyncInfo_None(reader),
			};
		}

		/// <summary>
		/// Writes the same byte layout as _WriteArrayNTS_ItemCountInfo_None, so the player-trade
		/// item list is read back with the shared item-array reader.
		/// </summary>
		public static void _WritePlayerTradeServerItemCountInfos(NetworkWriter writer, NTS_ItemCountInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				GeneratedNetworkCode._WriteNTS_ItemCountInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The server-side player trade starts with the offer ID and the ID of a counter-offer to
		/// delete, then the timestamp and the three player IDs. CurrencyCount and IsInvalid are
		/// packed ints, CurrencyFactor is a fixed four-byte float, and ExecuteType is a byte sent
		/// as a packed uint. The item list closes the message.
		/// </summary>
		public static void _WriteNTS_AIEventPlayerTradeActionFromServer_None(NetworkWriter writer, NTS_AIEventPlayerTradeActionFromServer value)
		{
			writer.WritePackedUInt32((uint)value.ID);
			writer.WritePackedUInt32((uint)value.IDDeleteCounterOffer);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.WritePackedUInt32((uint)value.AIPlayerIDOffer);
			writer.WritePackedUInt32((uint)value.AIPlayerIDReceive);
			writer.WritePackedUInt32((uint)value.CurrencyCount);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			// CurrencyFactor is the only float here. Moving it changes the offsets of ExecuteType
			// and the item list that follow it.
			writer.Write(value.CurrencyFactor);
			writer.WritePackedUInt32((uint)value.ExecuteType);
			GeneratedNetworkCode._WritePlayerTradeServerItemCountInfos(writer, value.NTS_ItemCountInfos);
		}

		/// <summary>
		/// Mirrors the writer field by field. IsInvalid is read as an int, and ExecuteType is
		/// narrowed back to byte.
		/// </summary>
		public static NTS_AIEventPlayerTradeActionFromServer _ReadNTS_AIEventPlayerTradeActionFromServer_None(NetworkReader reader)
		{
			return new NTS_AIEventPlayerTradeActionFromServer
			{
				ID = (int)reader.ReadPackedUInt32(),
				IDDeleteCounterOffer = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				AIPlayerIDOffer = (int)reader.ReadPackedUInt32(),
				AIPlayerIDReceive = (int)reader.ReadPackedUInt32(),
				CurrencyCount = (int)reader.ReadPackedUInt32(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				CurrencyFactor = reader.ReadSingle(),
				ExecuteType = (byte)reader.ReadPackedUInt32(),
				NTS_ItemCountInfos = GeneratedNetworkCode._ReadArrayNTS_ItemCountInfo_None(reader),
			};
		}

		/// <summary>
		/// Sends a timed influence entry: the player ID, a start and an end timestamp as packed
		/// 64-bit values, a byte Type, and Influence as a four-byte float.
		/// </summary>
		public static void _WriteNTS_AITradeInfluence_None(NetworkWriter writer, NTS_AITradeInfluence value)
		{
			writer.WritePackedUInt32((uint)value.AIPlayerID);
			writer.WritePackedUInt64((ulong)value.TimeStampStart);
			writer.WritePackedUInt64((ulong)value.TimeStampEnd);
			writer.WritePackedUInt32((uint)value.Type);
			writer.Write(value.Influence);
		}

		/// <summary>
		/// Reads both timestamps as packed 64-bit values in the same start-then-end order. Swapping
		/// them on one side only would silently swap the interval bounds.
		/// </summary>
		public static NTS_AITradeInfluence _ReadNTS_AITradeInfluence_None(NetworkReader reader)
		{
			return new NTS_AITradeInfluence
			{
				AIPlayerID = (int)reader.ReadPackedUInt32(),
				TimeStampStart = (long)reader.ReadPackedUInt64(),
				TimeStampEnd = (long)reader.ReadPackedUInt64(),
				Type = (byte)reader.ReadPackedUInt32(),
				Influence = reader.ReadSingle(),
			};
		}

		/// <summary>
		/// Seven packed values with no arrays, so the message length depends only on the size of
		/// each value. Example: all small non-negative IDs with a timestamp that fits in one packed
		/// byte take seven bytes.
		/// </summary>
		public static void _WriteNTS_AIEventPlayerTrade_None(NetworkWriter writer, NTS_AIEventPlayerTrade value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.Type);
			writer.WritePackedUInt32((uint)value.OwnerID);
			writer.WritePackedUInt32((uint)value.AIPlayerIDOffer);
			writer.WritePackedUInt32((uint)value.AIPlayerIDReceive);
			writer.WritePackedUInt32((uint)value.AIPlayerTradeID);
		}

		/// <summary>
		/// Reads the seven values in the writer's order, casting TimeStamp back to long and Type to
		/// byte.
		/// </summary>
		public static NTS_AIEventPlayerTrade _ReadNTS_AIEventPlayerTrade_None(NetworkReader reader)
		{
			return new NTS_AIEventPlayerTrade
			{
				EventID = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				Type = (byte)reader.ReadPackedUInt32(),
				OwnerID = (int)reader.ReadPackedUInt32(),
				AIPlayerIDOffer = (int)reader.ReadPackedUInt32(),
				AIPlayerIDReceive = (int)reader.ReadPackedUInt32(),
				AIPlayerTradeID = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Same count-prefixed packed-int layout as the other int-array writers, used for the
		/// quest's owner list.
		/// </summary>
		public static void _WriteQuestOwnerIDs(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Identical layout again, used for the quest's identity list, which is written last in the
		/// quest message.
		/// </summary>
		public static void _WriteQuestIdentityIDs(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// The owner array comes between Type and the two controller IDs, and the identity array
		/// ends the message. AIQuestControllerID and AIControllerID are both plain ints, so their
		/// order can only be checked by matching this writer against the reader.
		/// </summary>
		public static void _WriteNTS_AIEventQuest_None(NetworkWriter writer, NTS_AIEventQuest value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.WritePackedUInt32((uint)value.ItemEventID);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.Type);
			GeneratedNetworkCode._WriteQuestOwnerIDs(writer, value.OwnerIDs);
			writer.WritePackedUInt32((uint)value.AIQuestControllerID);
			writer.WritePackedUInt32((uint)value.AIControllerID);
			GeneratedNetworkCode._WriteQuestIdentityIDs(writer, value.NTIdentityIDs);
		}

		/// <summary>
		/// Reads the two arrays through _ReadArrayInt32_None at the same positions the writer used,
		/// keeping the controller IDs between them aligned.
		/// </summary>
		public static NTS_AIEventQuest _ReadNTS_AIEventQuest_None(NetworkReader reader)
		{
			return new NTS_AIEventQuest
			{
				EventID = (int)reader.ReadPackedUInt32(),
				ItemEventID = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				Type = (byte)reader.ReadPackedUInt32(),
				OwnerIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
				AIQuestControllerID = (int)reader.ReadPackedUInt32(),
				AIControllerID = (int)reader.ReadPackedUInt32(),
				NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
			};
		}

		/// <summary>
		/// Writes the quest-takers list with the shared count-prefixed int layout. A null list is
		/// sent as count 0.
		/// </summary>
		public static void _WriteQuestTakers(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Writes the accepted-takers list with the same layout, immediately after the takers list
		/// in the select message.
		/// </summary>
		public static void _WriteQuestTakersAccept(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// The quest-select message sends the header values, the takers list, the accepted-takers
		/// list, then the IsMPAccept byte and the packed invite event ID. Because the two lists are
		/// adjacent and have the same format, a swap between them would decode without error but
		/// reverse their meaning.
		/// </summary>
		public static void _WriteNTS_AIEventQuestSelect_None(NetworkWriter writer, NTS_AIEventQuestSelect value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIQuestControllerID);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			writer.WritePackedUInt32((uint)value.ExecuteType);
			GeneratedNetworkCode._WriteQuestTakers(writer, value.QuestTakers);
			GeneratedNetworkCode._WriteQuestTakersAccept(writer, value.QuestTakersAccept);
			writer.Write(value.IsMPAccept);
			writer.WritePackedUInt32((uint)value.AIEventIDMPInvite);
		}

		/// <summary>
		/// Reads the two lists in writer order and then the trailing bool and invite ID, which sit
		/// after both lists' variable-length data.
		/// </summary>
		public static NTS_AIEventQuestSelect _ReadNTS_AIEventQuestSelect_None(NetworkReader reader)
		{
			return new NTS_AIEventQuestSelect
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				AIQuestControllerID = (int)reader.ReadPackedUInt32(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				ExecuteType = (byte)reader.ReadPackedUInt32(),
				QuestTakers = GeneratedNetworkCode._ReadArrayInt32_None(reader),
				QuestTakersAccept = GeneratedNetworkCode._ReadArrayInt32_None(reader),
				IsMPAccept = reader.ReadBoolean(),
				AIEventIDMPInvite = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// A two-field message: a packed controller ID followed by one completion byte.
		/// </summary>
		public static void _WriteNTS_AIEventQuestCompleteState_None(NetworkWriter writer, NTS_AIEventQuestCompleteState value)
		{
			writer.WritePackedUInt32((uint)value.AIQuestControllerID);
			writer.Write(value.IsCompleted);
		}

		/// <summary>
		/// Reads the controller ID and then the completion flag.
		/// </summary>
		public static NTS_AIEventQuestCompleteState _ReadNTS_AIEventQuestCompleteState_None(NetworkReader reader)
		{
			return new NTS_AIEventQuestCompleteState
			{
				AIQuestControllerID = (int)reader.ReadPackedUInt32(),
				IsCompleted = reader.ReadBoolean(),
			};
		}

		/// <summary>
		/// After the header values come two one-byte flags, cancel before fail, and then the fail
		/// reason as a packed byte value.
		/// </summary>
		public static void _WriteNTS_AIEventQuestComplete_None(NetworkWriter writer, NTS_AIEventQuestComplete value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIQuestControllerID);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			writer.Write(value.IsCancelQuest);
			writer.Write(value.IsFailQuest);
			writer.WritePackedUInt32((uint)value.QuestFailReason);
		}

		/// <summary>
		/// Reads the two flags in the writer's cancel-then-fail order. Swapping them would exchange
		/// the two meanings without any decoding error.
		/// </summary>
		public static NTS_AIEventQuestComplete _ReadNTS_AIEventQuestComplete_None(NetworkReader reader)
		{
			return new NTS_AIEventQuestComplete
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				AIQuestControllerID = (int)reader.ReadPackedUInt32(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				IsCancelQuest = reader.ReadBoolean(),
				IsFailQuest = reader.ReadBoolean(),
				QuestFailReason = (byte)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// EventID comes before TimeStamp here, unlike the update messages, which start with the
		/// timestamp. The layout ends with the IsIgnoreAudioStart byte.
		/// </summary>
		public static void _WriteNTS_AIEventEndEvent_None(NetworkWriter writer, NTS_AIEventEndEvent value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.State);
			writer.WritePackedUInt32((uint)value.DemoState);
			writer.WritePackedUInt32((uint)value.OwnerID);
			writer.Write(value.IsIgnoreAudioStart);
		}

		/// <summary>
		/// Reads the two states as packed ints and the trailing flag as one byte, in the writer's
		/// order.
		/// </summary>
		public static NTS_AIEventEndEvent _ReadNTS_AIEventEndEvent_None(NetworkReader reader)
		{
			return new NTS_AIEventEndEvent
			{
				EventID = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				State = (int)reader.ReadPackedUInt32(),
				DemoState = (int)reader.ReadPackedUInt32(),
				OwnerID = (int)reader.ReadPackedUInt32(),
				IsIgnoreAudioStart = reader.ReadBoolean(),
			};
		}

		/// <summary>
		/// The five flags are consecutive one-byte booleans. A reordering on one side still decodes
		/// but assigns each flag to the wrong meaning, so writer and reader must change together.
		/// State follows them as a packed int.
		/// </summary>
		public static void _WriteNTS_AIEventEndEventUpdate_None(NetworkWriter writer, NTS_AIEventEndEventUpdate value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.Write(value.IsStartTestPhase);
			writer.Write(value.IsFinishTestPhase);
			writer.Write(value.IsResetDefendEvent);
			writer.Write(value.IsLaunch);
			writer.Write(value.IsCompleted);
			writer.WritePackedUInt32((uint)value.State);
		}

		/// <summary>
		/// Reads the same sequence: timestamp, IsInvalid, requester, five flags, State.
		/// </summary>
		public static NTS_AIEventEndEventUpdate _ReadNTS_AIEventEndEventUpdate_None(NetworkReader reader)
		{
			return new NTS_AIEventEndEventUpdate
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				IsStartTestPhase = reader.ReadBoolean(),
				IsFinishTestPhase = reader.ReadBoolean(),
				IsResetDefendEvent = reader.ReadBoolean(),
				IsLaunch = reader.ReadBoolean(),
				IsCompleted = reader.ReadBoolean(),
				State = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Shares the first five fields with the end-event update but stops after two flags before
		/// State. The two messages cannot be decoded with each other's reader.
		/// </summary>
		public static void _WriteNTS_AIEventDemoEndEventUpdate_None(NetworkWriter writer, NTS_AIEventDemoEndEventUpdate value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.IsInvalid);
			writer.WritePackedUInt32((uint)value.AIPlayerIDRequest);
			writer.Write(value.IsStartTestPhase);
			writer.Write(value.IsFinishTestPhase);
			writer.WritePackedUInt32((uint)value.State);
		}

		/// <summary>
		/// Reads the shorter flag sequence of the demo variant, then State.
		/// </summary>
		public static NTS_AIEventDemoEndEventUpdate _ReadNTS_AIEventDemoEndEventUpdate_None(NetworkReader reader)
		{
			return new NTS_AIEventDemoEndEventUpdate
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				IsInvalid = (int)reader.ReadPackedUInt32(),
				AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
				IsStartTestPhase = reader.ReadBoolean(),
				IsFinishTestPhase = reader.ReadBoolean(),
				State = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Sends EventID and a byte Type, both packed, typically two bytes for small values.
		/// </summary>
		public static void _WriteNTS_AIEventOwnerTypeAction_None(NetworkWriter writer, NTS_AIEventOwnerTypeAction value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.WritePackedUInt32((uint)value.Type);
		}

		/// <summary>
		/// Reads EventID and narrows Type back to byte.
		/// </summary>
		public static NTS_AIEventOwnerTypeAction _ReadNTS_AIEventOwnerTypeAction_None(NetworkReader reader)
		{
			return new NTS_AIEventOwnerTypeAction
			{
				EventID = (int)reader.ReadPackedUInt32(),
				Type = (byte)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Sends EventID followed by one seen-flag byte.
		/// </summary>
		public static void _WriteNTS_AIEventOwnerSeenAction_None(NetworkWriter writer, NTS_AIEventOwnerSeenAction value)
		{
			writer.WritePackedUInt32((uint)value.EventID);
			writer.Write(value.IsSeen);
		}

		/// <summary>
		/// Reads EventID and then IsSeen.
		/// </summary>
		public static NTS_AIEventOwnerSeenAction _ReadNTS_AIEventOwnerSeenAction_None(NetworkReader reader)
		{
			return new NTS_AIEventOwnerSeenAction
			{
				EventID = (int)reader.ReadPackedUInt32(),
				IsSeen = reader.ReadBoolean(),
			};
		}

		/// <summary>
		/// Same item-list layout as the other item writers, read back by the shared item-array
		/// reader.
		/// </summary>
		public static void _WriteTradeClientItemCountInfos(NetworkWriter writer, NTS_ItemCountInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				GeneratedNetworkCode._WriteNTS_ItemCountInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The client-side trade request carries only the two NPC identities, the IsNpcTrader byte
		/// and the item list. The timestamp, requester, validity and skill-sync fields appear only
		/// in the server-side trade message.
		/// </summary>
		public static void _WriteNTS_AIEventTradeActionFromClient_None(NetworkWriter writer, NTS_AIEventTradeActionFromClient value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpcYou);
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpcTrader);
			writer.Write(value.IsNpcTrader);
			GeneratedNetworkCode._WriteTradeClientItemCountInfos(writer, value.NTS_ItemCountInfos);
		}

		/// <summary>
		/// Reads the identities, the flag, and the item list through the shared item-array reader.
		/// </summary>
		public static NTS_AIEventTradeActionFromClient _ReadNTS_AIEventTradeActionFromClient_None(NetworkReader reader)
		{
			return new NTS_AIEventTradeActionFromClient
			{
				NTIdentityIDNpcYou = (int)reader.ReadPackedUInt32(),
				NTIdentityIDNpcTrader = (int)reader.ReadPackedUInt32(),
				IsNpcTrader = reader.ReadBoolean(),
				NTS_ItemCountInfos = GeneratedNetworkCode._ReadArrayNTS_ItemCountInfo_None(reader),
			};
		}

		/// <summary>
		/// Writes the player-trade item list in the shared count-plus-entries layout.
		/// </summary>
		public static void _WritePlayerTradeClientItemCountInfos(NetworkWriter writer, NTS_ItemCountInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				GeneratedNetworkCode._WriteNTS_ItemCountInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The client-side player trade omits TimeStamp, AIPlayerIDRequest and IsInvalid from the
		/// server layout, so CurrencyFactor here directly follows CurrencyCount. The item list is
		/// still last.
		/// </summary>
		public static void _WriteNTS_AIEventPlayerTradeActionFromClient_None(NetworkWriter writer, NTS_AIEventPlayerTradeActionFromClient value)
		{
			writer.WritePackedUInt32((uint)value.ID);
			writer.WritePackedUInt32((uint)value.IDDeleteCounterOffer);
			writer.WritePackedUInt32((uint)value.AIPlayerIDOffer);
			writer.WritePackedUInt32((uint)value.AIPlayerIDReceive);
			writer.WritePackedUInt32((uint)value.CurrencyCount);
			writer.Write(value.CurrencyFactor);
			writer.WritePackedUInt32((uint)value.ExecuteType);
			GeneratedNetworkCode._WritePlayerTradeClientItemCountInfos(writer, value.NTS_ItemCountInfos);
		}

		/// <summary>
		/// Reads the client player-trade fields in writer order and ends with the shared item-array
		/// reader.
		/// </summary>
		public static NTS_AIEventPlayerTradeActionFromClient _ReadNTS_AIEventPlayerTradeActionFromClient_None(NetworkReader reader)
		{
			return new NTS_AIEventPlayerTradeActionFromClient
			{
				ID = (int)reader.ReadPackedUInt32(),
				IDDeleteCounterOffer = (int)reader.ReadPackedUInt32(),
				AIPlayerIDOffer = (int)reader.ReadPackedUInt32(),
				AIPlayerIDReceive = (int)reader.ReadPackedUInt32(),
				CurrencyCount = (int)reader.ReadPackedUInt32(),
				CurrencyFactor = reader.ReadSingle(),
				ExecuteType = (byte)reader.ReadPackedUInt32(),
				NTS_ItemCountInfos = GeneratedNetworkCode._ReadArrayNTS_ItemCountInfo_None(reader),
			};
		}

		/// <summary>
		/// Sends a packed timestamp followed by the controller ID, with the field spelled
		/// AIConrollerID as declared.
		/// </summary>
		public static void _WriteNTS_AIDestroyGroup_None(NetworkWriter writer, NTS_AIDestroyGroup value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIConrollerID);
		}

		/// <summary>
		/// Reads the timestamp and then the controller ID.
		/// </summary>
		public static NTS_AIDestroyGroup _ReadNTS_AIDestroyGroup_None(NetworkReader reader)
		{
			return new NTS_AIDestroyGroup
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				AIConrollerID = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Most fields are packed, but RotationType is cast to int and written as a fixed four-byte
		/// value. AIInfoKey is written as a string, and AIInfoIndex follows it.
		/// </summary>
		public static void _WriteNTS_AIAnimalHerdSpawn_None(NetworkWriter writer, NTS_AIAnimalHerdSpawn value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.Seed);
			writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
			writer.WritePackedUInt32((uint)value.TerrainBlock);
			writer.Write((int)value.RotationType);
			writer.WritePackedUInt32((uint)value.ItemCreatureID);
			writer.WritePackedUInt32((uint)value.AIPlayerThis);
			// The string's encoded length varies, so AIInfoIndex can only be located after the
			// string has been read in full.
			writer.Write(value.AIInfoKey);
			writer.WritePackedUInt32((uint)value.AIInfoIndex);
		}

		/// <summary>
		/// RotationType is read with ReadInt32 to match the fixed-width write and then cast to the
		/// enum. Any int value is accepted by that cast.
		/// </summary>
		public static NTS_AIAnimalHerdSpawn _ReadNTS_AIAnimalHerdSpawn_None(NetworkReader reader)
		{
			return new NTS_AIAnimalHerdSpawn
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				Seed = (int)reader.ReadPackedUInt32(),
				NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
				TerrainBlock = (int)reader.ReadPackedUInt32(),
				RotationType = (BuildComponentBase.ROATATION_TYPE)reader.ReadInt32(),
				ItemCreatureID = (int)reader.ReadPackedUInt32(),
				AIPlayerThis = (int)reader.ReadPackedUInt32(),
				AIInfoKey = reader.ReadString(),
				AIInfoIndex = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Writes the herd's controller-ID list with the shared count-prefixed int layout.
		/// </summary>
		public static void _WriteHerdControllerIDs(NetworkWriter writer, System.Int32[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 += 1)
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Sends the timestamp, a byte Type, the RandomSeem value and the controller-ID list last,
		/// so the list's length does not affect the other fields' offsets.
		/// </summary>
		public static void _WriteNTS_AIAnimalHerdUpdateMode_None(NetworkWriter writer, NTS_AIAnimalHerdUpdateMode value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.Type);
			writer.WritePackedUInt32((uint)value.RandomSeem);
			GeneratedNetworkCode._WriteHerdControllerIDs(writer, value.AIControllerIDs);
		}

		/// <summary>
		/// Reads the list through _ReadArrayInt32_None, which must consume the count-prefixed
		/// layout written above.
		/// </summary>
		public static NTS_AIAnimalHerdUpdateMode _ReadNTS_AIAnimalHerdUpdateMode_None(NetworkReader reader)
		{
			return new NTS_AIAnimalHerdUpdateMode
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				Type = (byte)reader.ReadPackedUInt32(),
				RandomSeem = (int)reader.ReadPackedUInt32(),
				AIControllerIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
			};
		}

		/// <summary>
		/// Six packed values in this order, with ItemCreatureID ahead of Seed. In the herd spawn
		/// message those two fields appear in the reverse order.
		/// </summary>
		public static void _WriteNTS_AISpawnAnimal_None(NetworkWriter writer, NTS_AISpawnAnimal value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.ItemCreatureID);
			writer.WritePackedUInt32((uint)value.Seed);
			writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
			writer.WritePackedUInt32((uint)value.TerrainBlock);
			writer.WritePackedUInt32((uint)value.AIControllerID);
		}

		/// <summary>
		/// Reads the six values in the writer's order.
		/// </summary>
		public static NTS_AISpawnAnimal _ReadNTS_AISpawnAnimal_None(NetworkReader reader)
		{
			return new NTS_AISpawnAnimal
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				ItemCreatureID = (int)reader.ReadPackedUInt32(),
				Seed = (int)reader.ReadPackedUInt32(),
				NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
				TerrainBlock = (int)reader.ReadPackedUInt32(),
				AIControllerID = (int)reader.ReadPackedUInt32(),
			};
		}

		/// <summary>
		/// Sends the timestamp, the creature and butcher identities, then one nested skill-sync
		/// block.
		/// </summary>
		public static void _WriteNTS_AIDismantelAnimalStatic_None(NetworkWriter writer, NTS_AIDismantelAnimalStatic value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
			writer.WritePackedUInt32((uint)value.NTIdentityIDButcher);
			GeneratedNetworkCode._WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
		}

		/// <summary>
		/// Reads the nested skill-sync block last, matching the writer.
		/// </summary>
		public static NTS_AIDismantelAnimalStatic _ReadNTS_AIDismantelAnimalStatic_None(NetworkReader reader)
		{
			return new NTS_AIDismantelAnimalStatic
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
				NTIdentityIDButcher = (int)reader.ReadPackedUInt32(),
				NTS_NpcSkillSyncInfo = GeneratedNetworkCode._ReadNTS_NpcSkillSyncInfo_None(reader),
			};
		}

		/// <summary>
		/// Writes a nest spawn as packed IDs, seed, equipment points and two terrain blocks, a
		/// fixed four-byte rotation, the AINestKey string, and then the index and difficulty. As in
		/// the herd spawn message, the fields after the string can only be located once the string
		/// has been fully read.
		/// </summary>
		public static void _WriteNTS_AISpawnAnimalNest_None(NetworkWriter writer, NTS_AISpawnAnimalNest value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.AIPlayerIDThis);
			writer.WritePackedUInt32((uint)value.AIPlayerIDTarget);
			writer.WritePackedUInt32((uint)value.Seed);
			writer.WritePackedUInt32((uint)value.EquipmentPoints);
			writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
			writer.WritePackedUInt32((uint)value.TerrainBlockStart);
			writer.WritePackedUInt32((uint)value.TerrainBlockTarget);
			writer.Write((int)value.RotationType);
			writer.Write(value.AINestKey);
			writer.WritePackedUInt32((uint)value.AIInfoIndex);
			writer.WritePackedUInt32((uint)value.DifficultyLevel);
		}
	}
}
