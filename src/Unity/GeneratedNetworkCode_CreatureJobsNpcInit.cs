/*
 * Converts creature, NPC and job state structs to and from the byte stream of UNET's NetworkWriter
 * and NetworkReader, as one part of the partial GeneratedNetworkCode class. Each _Write method
 * emits fields in a fixed order, and its _Read partner must consume them in exactly that order,
 * because the stream carries no field names or tags. Larger messages are built by calling smaller
 * writers in sequence: NPC init info nests clothes, skill and integer-array blocks, and each job
 * init message starts with the shared NTS_CreatureJobNpcInit block. Arrays go out as a 16-bit
 * count followed by the elements, and the array readers turn a zero count into an empty array.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
	public partial class GeneratedNetworkCode
	{
		/// <summary>
		/// Writes a ushort element count and then each int as a packed uint. A null array is
		/// written as count 0, so the receiver, which decodes this field with _ReadArrayInt32_None,
		/// gets an empty array rather than null. A negative entry such as -1 is cast to 4294967295,
		/// takes the packed form's longest encoding, and comes back as -1 after the reader's cast
		/// to int.
		/// </summary>
		public static void _WriteArrayInt32MentalValues_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			// The count prefix is 16 bits wide, so it can describe at most 65535 elements.
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Writes one skill entry as Value and then TalentLevel, both packed, followed by the Types
		/// byte array with its own length prefix via WriteBytesFull. _ReadNTS_NpcSkillSetInfo_None
		/// reads them back in the same order.
		/// </summary>
		public static void _WriteNTS_NpcSkillSetInfo_None(NetworkWriter writer, NTS_NpcSkillSetInfo value)
		{
			writer.WritePackedUInt32((uint)value.Value);
			writer.WritePackedUInt32((uint)value.TalentLevel);
			writer.WriteBytesFull(value.Types);
		}

		/// <summary>
		/// Uses the same count-then-elements layout as the int arrays, but each element is a full
		/// skill entry. Element bodies therefore vary in length, and the reader can only find the
		/// next element by fully decoding the previous one.
		/// </summary>
		public static void _WriteArrayNTS_NpcSkillSetInfo_None(NetworkWriter writer, NTS_NpcSkillSetInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_NpcSkillSetInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// Traits use the same wire shape as MentalValues: a ushort count, packed ints, and null
		/// written as zero.
		/// </summary>
		public static void _WriteArrayInt32Traits_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// The field order here is the wire contract for one NPC, and _ReadNTS_NpcInitInfo_None
		/// assigns fields in the same sequence. The names go first as strings, Age as a 4-byte
		/// float, the four colours as Color32, and the hair and face set IDs as packed ints before
		/// the nested clothes block.
		/// </summary>
		public static void _WriteNTS_NpcInitInfo_None(NetworkWriter writer, NTS_NpcInitInfo value)
		{
			writer.Write(value.FirstName);
			writer.Write(value.LastName);
			writer.Write(value.Age);
			writer.Write(value.ColorSkin);
			writer.Write(value.ColorSkinDiseased);
			writer.Write(value.ColorSkinDead);
			writer.Write(value.ColorHeadHair);
			writer.WritePackedUInt32((uint)value.NpcHairSetID);
			writer.WritePackedUInt32((uint)value.NpcFaceSetID);
			_WriteNTS_NpcClothesSetInfo_None(writer, value.NTS_NpcClothesSetInitInfo);
			// Gender is an enum sent as a fixed 4-byte int, not packed, which matches the reader's
			// ReadInt32 and its cast back to Creature.GENDER.
			writer.Write((int)value.Gender);
			// The three arrays come last, and each carries its own count prefix, so their lengths
			// can differ from one NPC to the next.
			_WriteArrayInt32MentalValues_None(writer, value.MentalValues);
			_WriteArrayNTS_NpcSkillSetInfo_None(writer, value.SkillValues);
			_WriteArrayInt32Traits_None(writer, value.Traits);
		}

		/// <summary>
		/// Writes a list of NPC init entries; each entry is itself variable length because of its
		/// strings and arrays.
		/// </summary>
		public static void _WriteArrayNTS_NpcInitInfo_None(NetworkWriter writer, NTS_NpcInitInfo[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_NpcInitInfo_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The sequence type wraps a single array, so its encoding is identical to the bare array
		/// encoding.
		/// </summary>
		public static void _WriteNTS_NpcInitInfosSequenz_None(NetworkWriter writer, NTS_NpcInitInfosSequenz value)
		{
			_WriteArrayNTS_NpcInitInfo_None(writer, value.NTS_NpcInitInfos);
		}

		/// <summary>
		/// Element encoding is handed to _WriteNTS_ItemUnitResource_None; only the ushort count and
		/// the null handling live here.
		/// </summary>
		public static void _WriteArrayNTS_ItemUnitResource_None(NetworkWriter writer, NTS_ItemUnitResource[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_ItemUnitResource_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// As with the NPC sequence, the item sequence adds no bytes of its own around the array.
		/// </summary>
		public static void _WriteNTS_ItemUnitSequenz_None(NetworkWriter writer, NTS_ItemUnitSequenz value)
		{
			_WriteArrayNTS_ItemUnitResource_None(writer, value.NTS_ItemUnits);
		}

		/// <summary>
		/// Reads the clothes block as five slots, each a packed item ID followed by three Color32
		/// values, and then a final boolean. The writer for this block must produce exactly these
		/// twenty-one fields in this order.
		/// </summary>
		public static NTS_NpcClothesSetInfo _ReadNTS_NpcClothesSetInfo_None(NetworkReader reader)
		{
			return new NTS_NpcClothesSetInfo
			{
				ItemIDH = (int)reader.ReadPackedUInt32(),
				ColorHR = reader.ReadColor32(),
				ColorHG = reader.ReadColor32(),
				ColorHB = reader.ReadColor32(),
				ItemIDS = (int)reader.ReadPackedUInt32(),
				ColorSR = reader.ReadColor32(),
				ColorSG = reader.ReadColor32(),
				ColorSB = reader.ReadColor32(),
				ItemIDT = (int)reader.ReadPackedUInt32(),
				ColorTR = reader.ReadColor32(),
				ColorTG = reader.ReadColor32(),
				ColorTB = reader.ReadColor32(),
				ItemID0 = (int)reader.ReadPackedUInt32(),
				Color0R = reader.ReadColor32(),
				Color0G = reader.ReadColor32(),
				Color0B = reader.ReadColor32(),
				ItemID1 = (int)reader.ReadPackedUInt32(),
				Color1R = reader.ReadColor32(),
				Color1G = reader.ReadColor32(),
				Color1B = reader.ReadColor32(),
				IsC0Out = reader.ReadBoolean()
			};
		}

		/// <summary>
		/// TalentLevel travels as a packed uint and is narrowed to byte here, so only its low 8
		/// bits survive; a value of 300 would arrive as 44.
		/// </summary>
		public static NTS_NpcSkillSetInfo _ReadNTS_NpcSkillSetInfo_None(NetworkReader reader)
		{
			return new NTS_NpcSkillSetInfo
			{
				Value = (int)reader.ReadPackedUInt32(),
				TalentLevel = (byte)reader.ReadPackedUInt32(),
				Types = reader.ReadBytesAndSize()
			};
		}

		/// <summary>
		/// Reads the ushort count written by _WriteArrayNTS_NpcSkillSetInfo_None. A count of zero,
		/// which is also how a null array was written, yields an empty array and never null.
		/// </summary>
		public static NTS_NpcSkillSetInfo[] _ReadArrayNTS_NpcSkillSetInfo_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_NpcSkillSetInfo[0];
			}
			NTS_NpcSkillSetInfo[] array = new NTS_NpcSkillSetInfo[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = _ReadNTS_NpcSkillSetInfo_None(reader);
			}
			return array;
		}

		/// <summary>
		/// Mirrors _WriteNTS_NpcInitInfo_None field for field. MentalValues and Traits come from
		/// two differently named writers, but both use the count-plus-packed-int layout, so both
		/// are read with _ReadArrayInt32_None.
		/// </summary>
		public static NTS_NpcInitInfo _ReadNTS_NpcInitInfo_None(NetworkReader reader)
		{
			return new NTS_NpcInitInfo
			{
				FirstName = reader.ReadString(),
				LastName = reader.ReadString(),
				Age = reader.ReadSingle(),
				ColorSkin = reader.ReadColor32(),
				ColorSkinDiseased = reader.ReadColor32(),
				ColorSkinDead = reader.ReadColor32(),
				ColorHeadHair = reader.ReadColor32(),
				NpcHairSetID = (int)reader.ReadPackedUInt32(),
				NpcFaceSetID = (int)reader.ReadPackedUInt32(),
				NTS_NpcClothesSetInitInfo = _ReadNTS_NpcClothesSetInfo_None(reader),
				Gender = (Creature.GENDER)reader.ReadInt32(),
				MentalValues = _ReadArrayInt32_None(reader),
				SkillValues = _ReadArrayNTS_NpcSkillSetInfo_None(reader),
				Traits = _ReadArrayInt32_None(reader)
			};
		}

		/// <summary>
		/// Allocates exactly the received count and fills it by decoding entries back to back from
		/// the stream.
		/// </summary>
		public static NTS_NpcInitInfo[] _ReadArrayNTS_NpcInitInfo_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_NpcInitInfo[0];
			}
			NTS_NpcInitInfo[] array = new NTS_NpcInitInfo[num];
			for (int i = 0; i < num; i++)
			{
				// The entry is stored through a ref to the array slot, which has the same effect
				// as assigning array[i] directly.
				ref NTS_NpcInitInfo reference = ref array[i];
				reference = _ReadNTS_NpcInitInfo_None(reader);
			}
			return array;
		}

		/// <summary>
		/// Counterpart of _WriteNTS_NpcInitInfosSequenz_None: the whole payload is the NPC array.
		/// </summary>
		public static NTS_NpcInitInfosSequenz _ReadNTS_NpcInitInfosSequenz_None(NetworkReader reader)
		{
			return new NTS_NpcInitInfosSequenz
			{
				NTS_NpcInitInfos = _ReadArrayNTS_NpcInitInfo_None(reader)
			};
		}

		/// <summary>
		/// A zero count returns an empty array; otherwise _ReadNTS_ItemUnitResource_None decodes
		/// each element in stream order.
		/// </summary>
		public static NTS_ItemUnitResource[] _ReadArrayNTS_ItemUnitResource_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_ItemUnitResource[0];
			}
			NTS_ItemUnitResource[] array = new NTS_ItemUnitResource[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = _ReadNTS_ItemUnitResource_None(reader);
			}
			return array;
		}

		/// <summary>
		/// Reads the item sequence as nothing but its array, matching the writer, which adds no
		/// bytes around it.
		/// </summary>
		public static NTS_ItemUnitSequenz _ReadNTS_ItemUnitSequenz_None(NetworkReader reader)
		{
			return new NTS_ItemUnitSequenz
			{
				NTS_ItemUnits = _ReadArrayNTS_ItemUnitResource_None(reader)
			};
		}

		/// <summary>
		/// Writes a start-position update. OwnerID, Difficulty, TechSpeed and PeaceDays are packed,
		/// Position goes as a Vector2 and IsHost as a boolean, in the order the reader below
		/// expects.
		/// </summary>
		public static void _WriteNTS_NewGameStartPositionsUpdate_None(NetworkWriter writer, NTS_NewGameStartPositionsUpdate value)
		{
			writer.WritePackedUInt32((uint)value.OwnerID);
			writer.Write(value.Position);
			writer.Write(value.IsHost);
			writer.WritePackedUInt32((uint)value.Difficulty);
			writer.WritePackedUInt32((uint)value.TechSpeed);
			writer.WritePackedUInt32((uint)value.PeaceDays);
		}

		/// <summary>
		/// TechSpeed is narrowed to byte on read, so it round-trips only for values from 0 to 255.
		/// </summary>
		public static NTS_NewGameStartPositionsUpdate _ReadNTS_NewGameStartPositionsUpdate_None(NetworkReader reader)
		{
			return new NTS_NewGameStartPositionsUpdate
			{
				OwnerID = (int)reader.ReadPackedUInt32(),
				Position = reader.ReadVector2(),
				IsHost = reader.ReadBoolean(),
				Difficulty = (int)reader.ReadPackedUInt32(),
				TechSpeed = (byte)reader.ReadPackedUInt32(),
				PeaceDays = (int)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Same layout as the other int-array writers: a ushort count, packed elements, and null
		/// written as zero.
		/// </summary>
		public static void _WriteArrayInt32SkillSync_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// TimeStamp is a long sent through the packed 64-bit form. The reader casts the ulong back
		/// to long, so negative stamps round-trip but take the longest encoding.
		/// </summary>
		public static void _WriteNTS_NpcSkillLevelSync_None(NetworkWriter writer, NTS_NpcSkillLevelSync value)
		{
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
			writer.WritePackedUInt32((uint)value.Type);
			writer.WritePackedUInt32((uint)value.Level);
		}

		/// <summary>
		/// Type and Level are narrowed to byte on read, so values above 255 keep only their low 8
		/// bits.
		/// </summary>
		public static NTS_NpcSkillLevelSync _ReadNTS_NpcSkillLevelSync_None(NetworkReader reader)
		{
			return new NTS_NpcSkillLevelSync
			{
				TimeStamp = (long)reader.ReadPackedUInt64(),
				NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
				Type = (byte)reader.ReadPackedUInt32(),
				Level = (byte)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Identifies an NPC, a skill type and an attribute, then sends a boolean Value; the reader
		/// narrows SkillType and AttributeID to byte.
		/// </summary>
		public static void _WriteNTS_NpcSkillAttributeSet_None(NetworkWriter writer, NTS_NpcSkillAttributeSet value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
			writer.WritePackedUInt32((uint)value.SkillType);
			writer.WritePackedUInt32((uint)value.AttributeID);
			writer.Write(value.Value);
		}

		public static NTS_NpcSkillAttributeSet _ReadNTS_NpcSkillAttributeSet_None(NetworkReader reader)
		{
			return new NTS_NpcSkillAttributeSet
			{
				NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
				SkillType = (byte)reader.ReadPackedUInt32(),
				AttributeID = (byte)reader.ReadPackedUInt32(),
				Value = reader.ReadBoolean()
			};
		}

		/// <summary>
		/// Writes four packed ints followed by a float Value at its fixed 4-byte size.
		/// </summary>
		public static void _WriteNTS_NpcAttributeSyncInfo_None(NetworkWriter writer, NTS_NpcAttributeSyncInfo value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
			writer.WritePackedUInt32((uint)value.ID);
			writer.WritePackedUInt32((uint)value.Type0);
			writer.WritePackedUInt32((uint)value.Type1);
			writer.Write(value.Value);
		}

		/// <summary>
		/// Reads the five fields in the writer's order; Value is the only field that is not packed.
		/// </summary>
		public static NTS_NpcAttributeSyncInfo _ReadNTS_NpcAttributeSyncInfo_None(NetworkReader reader)
		{
			return new NTS_NpcAttributeSyncInfo
			{
				NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
				ID = (int)reader.ReadPackedUInt32(),
				Type0 = (int)reader.ReadPackedUInt32(),
				Type1 = (int)reader.ReadPackedUInt32(),
				Value = reader.ReadSingle()
			};
		}

		/// <summary>
		/// Writes two packed ints: the NPC identity and a Reason code.
		/// </summary>
		public static void _WriteNTS_NpcAttributesInvalid_None(NetworkWriter writer, NTS_NpcAttributesInvalid value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
			writer.WritePackedUInt32((uint)value.Reason);
		}

		public static NTS_NpcAttributesInvalid _ReadNTS_NpcAttributesInvalid_None(NetworkReader reader)
		{
			return new NTS_NpcAttributesInvalid
			{
				NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
				Reason = (int)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Writes one progress record. ObjectType is read back as a byte, while Value and
		/// FailChance are floats and Type is a boolean, so the reader must consume float, bool,
		/// float in that order.
		/// </summary>
		public static void _WriteNTS_NTProgressControllerSync_None(NetworkWriter writer, NTS_NTProgressControllerSync value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentidyIDObject);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.WritePackedUInt32((uint)value.ObjectType);
			writer.Write(value.Value);
			writer.Write(value.Type);
			writer.Write(value.FailChance);
		}

		public static NTS_NTProgressControllerSync _ReadNTS_NTProgressControllerSync_None(NetworkReader reader)
		{
			return new NTS_NTProgressControllerSync
			{
				NTIdentidyIDObject = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				ObjectType = (byte)reader.ReadPackedUInt32(),
				Value = reader.ReadSingle(),
				Type = reader.ReadBoolean(),
				FailChance = reader.ReadSingle()
			};
		}

		/// <summary>
		/// Used by the multi-sync message so that several progress records travel in one message
		/// behind a single ushort count.
		/// </summary>
		public static void _WriteArrayNTS_NTProgressControllerSync_None(NetworkWriter writer, NTS_NTProgressControllerSync[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_NTProgressControllerSync_None(writer, value[(int)num2]);
			}
		}

		public static void _WriteNTS_NTProgressControllerMultiSync_None(NetworkWriter writer, NTS_NTProgressControllerMultiSync value)
		{
			_WriteArrayNTS_NTProgressControllerSync_None(writer, value.NTS_NTProgressControllerSync);
		}

		/// <summary>
		/// Each record has a fixed set of fields, but packed ints make its byte length vary, so
		/// elements are decoded one after another.
		/// </summary>
		public static NTS_NTProgressControllerSync[] _ReadArrayNTS_NTProgressControllerSync_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_NTProgressControllerSync[0];
			}
			NTS_NTProgressControllerSync[] array = new NTS_NTProgressControllerSync[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = _ReadNTS_NTProgressControllerSync_None(reader);
			}
			return array;
		}

		public static NTS_NTProgressControllerMultiSync _ReadNTS_NTProgressControllerMultiSync_None(NetworkReader reader)
		{
			return new NTS_NTProgressControllerMultiSync
			{
				NTS_NTProgressControllerSync = _ReadArrayNTS_NTProgressControllerSync_None(reader)
			};
		}

		/// <summary>
		/// Invalid is an enum sent as a raw 4-byte int and cast back to JVF.INVALID on read.
		/// </summary>
		public static void _WriteNTS_NpcJobInvalid_None(NetworkWriter writer, NTS_NpcJobInvalid value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityID);
			writer.Write((int)value.Invalid);
		}

		public static NTS_NpcJobInvalid _ReadNTS_NpcJobInvalid_None(NetworkReader reader)
		{
			return new NTS_NpcJobInvalid
			{
				NTIdentityID = (int)reader.ReadPackedUInt32(),
				Invalid = (JVF.INVALID)reader.ReadInt32()
			};
		}

		/// <summary>
		/// Writes two packed ints: the creature identity and TerrainBlockAfterDestroyed.
		/// </summary>
		public static void _WriteNTS_JobGoToTerrainBlockInstantInit_None(NetworkWriter writer, NTS_JobGoToTerrainBlockInstantInit value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
			writer.WritePackedUInt32((uint)value.TerrainBlockAfterDestroyed);
		}

		public static NTS_JobGoToTerrainBlockInstantInit _ReadNTS_JobGoToTerrainBlockInstantInit_None(NetworkReader reader)
		{
			return new NTS_JobGoToTerrainBlockInstantInit
			{
				NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
				TerrainBlockAfterDestroyed = (int)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Writes three terrain-block ints and a packed timestamp, then five float wait times, a
		/// despawn flag, a packed CommandType and a float EndRotation. The reader narrows
		/// CommandType to byte.
		/// </summary>
		public static void _WriteNTS_JobGoToTerrainBlockJumpStart_None(NetworkWriter writer, NTS_JobGoToTerrainBlockJumpStart value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
			writer.WritePackedUInt32((uint)value.TerrainBlockJobCurrent);
			writer.WritePackedUInt32((uint)value.TerrainBlockJumpTarget);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.Write(value.WaitTimeJob);
			writer.Write(value.WaitTimeJobAfter);
			writer.Write(value.WaitTimeJump);
			writer.Write(value.WaitTimeJumpActive);
			writer.Write(value.WaitTimeTrigger);
			writer.Write(value.IsDespawnOnTrigger);
			writer.WritePackedUInt32((uint)value.CommandType);
			writer.Write(value.EndRotation);
		}

		/// <summary>
		/// The five wait times are read in the sequence they were written. Because all of them are
		/// plain floats, swapping any two writes would silently exchange their values on the
		/// receiver.
		/// </summary>
		public static NTS_JobGoToTerrainBlockJumpStart _ReadNTS_JobGoToTerrainBlockJumpStart_None(NetworkReader reader)
		{
			return new NTS_JobGoToTerrainBlockJumpStart
			{
				NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
				TerrainBlockJobCurrent = (int)reader.ReadPackedUInt32(),
				TerrainBlockJumpTarget = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				WaitTimeJob = reader.ReadSingle(),
				WaitTimeJobAfter = reader.ReadSingle(),
				WaitTimeJump = reader.ReadSingle(),
				WaitTimeJumpActive = reader.ReadSingle(),
				WaitTimeTrigger = reader.ReadSingle(),
				IsDespawnOnTrigger = reader.ReadBoolean(),
				CommandType = (byte)reader.ReadPackedUInt32(),
				EndRotation = reader.ReadSingle()
			};
		}

		/// <summary>
		/// A shorter sibling of the jump-start message, with a single WaitTime and no despawn flag.
		/// </summary>
		public static void _WriteNTS_JobGoToTerrainBlockJumpFinish_None(NetworkWriter writer, NTS_JobGoToTerrainBlockJumpFinish value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
			writer.WritePackedUInt32((uint)value.TerrainBlockJumpCurrent);
			writer.WritePackedUInt32((uint)value.TerrainBlockJumpTarget);
			writer.WritePackedUInt64((ulong)value.TimeStamp);
			writer.Write(value.WaitTime);
			writer.WritePackedUInt32((uint)value.CommandType);
			writer.Write(value.EndRotation);
		}

		public static NTS_JobGoToTerrainBlockJumpFinish _ReadNTS_JobGoToTerrainBlockJumpFinish_None(NetworkReader reader)
		{
			return new NTS_JobGoToTerrainBlockJumpFinish
			{
				NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
				TerrainBlockJumpCurrent = (int)reader.ReadPackedUInt32(),
				TerrainBlockJumpTarget = (int)reader.ReadPackedUInt32(),
				TimeStamp = (long)reader.ReadPackedUInt64(),
				WaitTime = reader.ReadSingle(),
				CommandType = (byte)reader.ReadPackedUInt32(),
				EndRotation = reader.ReadSingle()
			};
		}

		/// <summary>
		/// TerrainBlock is packed; CurrentPosition is a Vector3, which
		/// _ReadNTS_MoveControllerInit_None reads with ReadVector3.
		/// </summary>
		public static void _WriteNTS_MoveControllerInit_None(NetworkWriter writer, NTS_MoveControllerInit value)
		{
			writer.WritePackedUInt32((uint)value.TerrainBlock);
			writer.Write(value.CurrentPosition);
		}

		/// <summary>
		/// Writes the path end blocks in the shared int-array layout, so
		/// _ReadNTS_PathNavigatorInit_None can decode them with _ReadArrayInt32_None.
		/// </summary>
		public static void _WriteArrayInt32TerrainBlocks_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}

		/// <summary>
		/// Writes the start block, then the variable-length end-block array, then EndRotation as a
		/// float and TargetsReached as a packed value that the reader narrows to byte.
		/// </summary>
		public static void _WriteNTS_PathNavigatorInit_None(NetworkWriter writer, NTS_PathNavigatorInit value)
		{
			writer.WritePackedUInt32((uint)value.TerrainBlockStart);
			_WriteArrayInt32TerrainBlocks_None(writer, value.TerrainBlocksEnd);
			writer.Write(value.EndRotation);
			writer.WritePackedUInt32((uint)value.TargetsReached);
		}

		/// <summary>
		/// Writes the common job header: identity, init time as packed 64-bit, LastFinishReason,
		/// then the move controller and path navigator blocks. Each job init writer here that
		/// embeds NTS_NpcJobNpcInit writes this header first, so the readers decode it before the
		/// job-specific fields.
		/// </summary>
		public static void _WriteNTS_CreatureJobNpcInit_None(NetworkWriter writer, NTS_CreatureJobNpcInit value)
		{
			writer.WritePackedUInt32((uint)value.NTIdentityID);
			writer.WritePackedUInt64((ulong)value.NTTimeInit);
			writer.WritePackedUInt32((uint)value.LastFinishReason);
			_WriteNTS_MoveControllerInit_None(writer, value.NTS_MoveControllerInit);
			_WriteNTS_PathNavigatorInit_None(writer, value.NTS_PathNavigatorInit);
		}

		/// <summary>
		/// Appends CommandType, JobType, a float WaitTime and the IsInstantForce flag after the
		/// header.
		/// </summary>
		public static void _WriteNTS_CreatureJobGoToTerrainBlockInit_None(NetworkWriter writer, NTS_CreatureJobGoToTerrainBlockInit value)
		{
			_WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
			writer.WritePackedUInt32((uint)value.CommandType);
			writer.WritePackedUInt32((uint)value.JobType);
			writer.Write(value.WaitTime);
			writer.Write(value.IsInstantForce);
		}

		/// <summary>
		/// Reads TerrainBlock and then the position, mirroring _WriteNTS_MoveControllerInit_None.
		/// </summary>
		public static NTS_MoveControllerInit _ReadNTS_MoveControllerInit_None(NetworkReader reader)
		{
			return new NTS_MoveControllerInit
			{
				TerrainBlock = (int)reader.ReadPackedUInt32(),
				CurrentPosition = reader.ReadVector3()
			};
		}

		public static NTS_PathNavigatorInit _ReadNTS_PathNavigatorInit_None(NetworkReader reader)
		{
			return new NTS_PathNavigatorInit
			{
				TerrainBlockStart = (int)reader.ReadPackedUInt32(),
				TerrainBlocksEnd = _ReadArrayInt32_None(reader),
				EndRotation = reader.ReadSingle(),
				TargetsReached = (byte)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Reads the header in the writer's order and hands off the two nested blocks, whose own
		/// fields follow immediately in the stream.
		/// </summary>
		public static NTS_CreatureJobNpcInit _ReadNTS_CreatureJobNpcInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobNpcInit
			{
				NTIdentityID = (int)reader.ReadPackedUInt32(),
				NTTimeInit = (long)reader.ReadPackedUInt64(),
				LastFinishReason = (byte)reader.ReadPackedUInt32(),
				NTS_MoveControllerInit = _ReadNTS_MoveControllerInit_None(reader),
				NTS_PathNavigatorInit = _ReadNTS_PathNavigatorInit_None(reader)
			};
		}

		/// <summary>
		/// Reads the header first, then CommandType and JobType narrowed to byte, then WaitTime and
		/// IsInstantForce.
		/// </summary>
		public static NTS_CreatureJobGoToTerrainBlockInit _ReadNTS_CreatureJobGoToTerrainBlockInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobGoToTerrainBlockInit
			{
				NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
				CommandType = (byte)reader.ReadPackedUInt32(),
				JobType = (byte)reader.ReadPackedUInt32(),
				WaitTime = reader.ReadSingle(),
				IsInstantForce = reader.ReadBoolean()
			};
		}

		/// <summary>
		/// An animal part init carries only the header plus CommandType and JobType.
		/// </summary>
		public static void _WriteNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(NetworkWriter writer, NTS_CreatureJobGoToTerrainBlockAnimalPartInit value)
		{
			_WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
			writer.WritePackedUInt32((uint)value.CommandType);
			writer.WritePackedUInt32((uint)value.JobType);
		}

		public static void _WriteArrayNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(NetworkWriter writer, NTS_CreatureJobGoToTerrainBlockAnimalPartInit[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// Writes all part inits behind one ushort count, then NewGroupIndices as a length-prefixed
		/// byte array.
		/// </summary>
		public static void _WriteNTS_CreatureJobGoToTerrainBlockAnimalTotalInit_None(NetworkWriter writer, NTS_CreatureJobGoToTerrainBlockAnimalTotalInit value)
		{
			_WriteArrayNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(writer, value.NTS_CreatureJobGoToTerrainBlockAnimalPartInit);
			writer.WriteBytesFull(value.NewGroupIndices);
		}

		public static NTS_CreatureJobGoToTerrainBlockAnimalPartInit _ReadNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobGoToTerrainBlockAnimalPartInit
			{
				NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
				CommandType = (byte)reader.ReadPackedUInt32(),
				JobType = (byte)reader.ReadPackedUInt32()
			};
		}

		public static NTS_CreatureJobGoToTerrainBlockAnimalPartInit[] _ReadArrayNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_CreatureJobGoToTerrainBlockAnimalPartInit[0];
			}
			NTS_CreatureJobGoToTerrainBlockAnimalPartInit[] array = new NTS_CreatureJobGoToTerrainBlockAnimalPartInit[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = _ReadNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(reader);
			}
			return array;
		}

		/// <summary>
		/// Reads the parts first and the group index bytes second, the order in which they were
		/// written.
		/// </summary>
		public static NTS_CreatureJobGoToTerrainBlockAnimalTotalInit _ReadNTS_CreatureJobGoToTerrainBlockAnimalTotalInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobGoToTerrainBlockAnimalTotalInit
			{
				NTS_CreatureJobGoToTerrainBlockAnimalPartInit = _ReadArrayNTS_CreatureJobGoToTerrainBlockAnimalPartInit_None(reader),
				NewGroupIndices = reader.ReadBytesAndSize()
			};
		}

		/// <summary>
		/// A part carries only the creature identity, as a packed int.
		/// </summary>
		public static void _WriteNTS_CreatureJobStayAnimalConvertPartInit_None(NetworkWriter writer, NTS_CreatureJobStayAnimalConvertPartInit value)
		{
			writer.WritePackedUInt32((uint)value.NTItentidyIDCreature);
		}

		public static void _WriteArrayNTS_CreatureJobStayAnimalConvertPartInit_None(NetworkWriter writer, NTS_CreatureJobStayAnimalConvertPartInit[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				_WriteNTS_CreatureJobStayAnimalConvertPartInit_None(writer, value[(int)num2]);
			}
		}

		/// <summary>
		/// The total message is just the part array, with null written as count 0.
		/// </summary>
		public static void _WriteNTS_CreatureJobStayAnimalConvertTotalInit_None(NetworkWriter writer, NTS_CreatureJobStayAnimalConvertTotalInit value)
		{
			_WriteArrayNTS_CreatureJobStayAnimalConvertPartInit_None(writer, value.NTS_CreatureJobStayAnimalConvertPartInit);
		}

		public static NTS_CreatureJobStayAnimalConvertPartInit _ReadNTS_CreatureJobStayAnimalConvertPartInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobStayAnimalConvertPartInit
			{
				NTItentidyIDCreature = (int)reader.ReadPackedUInt32()
			};
		}

		public static NTS_CreatureJobStayAnimalConvertPartInit[] _ReadArrayNTS_CreatureJobStayAnimalConvertPartInit_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NTS_CreatureJobStayAnimalConvertPartInit[0];
			}
			NTS_CreatureJobStayAnimalConvertPartInit[] array = new NTS_CreatureJobStayAnimalConvertPartInit[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = _ReadNTS_CreatureJobStayAnimalConvertPartInit_None(reader);
			}
			return array;
		}

		public static NTS_CreatureJobStayAnimalConvertTotalInit _ReadNTS_CreatureJobStayAnimalConvertTotalInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobStayAnimalConvertTotalInit
			{
				NTS_CreatureJobStayAnimalConvertPartInit = _ReadArrayNTS_CreatureJobStayAnimalConvertPartInit_None(reader)
			};
		}

		/// <summary>
		/// After the shared header, writes four packed type codes that the reader narrows to byte,
		/// then the build component identity and slot index as packed ints.
		/// </summary>
		public static void _WriteNTS_CreatureJobStayInit_None(NetworkWriter writer, NTS_CreatureJobStayInit value)
		{
			_WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
			writer.WritePackedUInt32((uint)value.Type);
			writer.WritePackedUInt32((uint)value.ForceType);
			writer.WritePackedUInt32((uint)value.JobType);
			writer.WritePackedUInt32((uint)value.CheckType);
			writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
			writer.WritePackedUInt32((uint)value.SlotIndex);
		}

		public static NTS_CreatureJobStayInit _ReadNTS_CreatureJobStayInit_None(NetworkReader reader)
		{
			return new NTS_CreatureJobStayInit
			{
				NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
				Type = (byte)reader.ReadPackedUInt32(),
				ForceType = (byte)reader.ReadPackedUInt32(),
				JobType = (byte)reader.ReadPackedUInt32(),
				CheckType = (byte)reader.ReadPackedUInt32(),
				NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
				SlotIndex = (int)reader.ReadPackedUInt32()
			};
		}

		/// <summary>
		/// Same count-then-packed-int layout as the other int-array writers; null is written as
		/// count 0.
		/// </summary>
		public static void _WriteArrayInt32JobStay_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort num2 = 0; num2 < value.Length; num2 = (ushort)(num2 + 1))
			{
				writer.WritePackedUInt32((uint)value[(int)num2]);
			}
		}
	}
}
