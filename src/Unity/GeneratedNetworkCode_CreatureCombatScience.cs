using UnityEngine.Networking;                     // NetworkReader, NetworkWriter

namespace Unity
{
public partial class GeneratedNetworkCode
{
    /// <summary>
    /// Reads the nested CreatureJobNpcInit block first, then target, type, execute flag and seed.
    /// Whatever writes this message must emit the fields in exactly that order.
    /// </summary>
    public static void _WriteNTS_NpcJobCombatRangeInit_None(NetworkWriter writer, NTS_NpcJobCombatRangeInit value)
    {
        _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
        writer.WritePackedUInt32((uint)value.NTIdentityIDTarget);
        writer.WritePackedUInt32((uint)value.Type);
        writer.Write(value.IsExecute);
        writer.WritePackedUInt32((uint)value.RandomSeed);
    }
    public static NTS_NpcJobCombatRangeInit _ReadNTS_NpcJobCombatRangeInit_None(NetworkReader reader)
    {
        return new NTS_NpcJobCombatRangeInit
        {
           NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader), NTIdentityIDTarget = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32(), IsExecute = reader.ReadBoolean(), RandomSeed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_NpcJobCombatRangePathUpdate_None(NetworkWriter writer, NTS_NpcJobCombatRangePathUpdate value)
    {
        // This message carries only the nested init block, so its bytes are the same as a bare
        // CreatureJobNpcInit.
        _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_CreatureJobNpcInit);
    }
    public static NTS_NpcJobCombatRangePathUpdate _ReadNTS_NpcJobCombatRangePathUpdate_None(NetworkReader reader)
    {
        return new NTS_NpcJobCombatRangePathUpdate
        {
           NTS_CreatureJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader)        };
    }
    public static void _WriteNTS_NpcJobCombatRangeTargetUpdate_None(NetworkWriter writer, NTS_NpcJobCombatRangeTargetUpdate value)
    {
        // The long timestamp goes through ulong for packing and back through long on read. The
        // cast pair restores every value, negative ones included.
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        // Signed ints are cast to uint for packing, and the reader casts them back to int, so
        // every value round-trips. For example, -1 is written as 0xFFFFFFFF in the widest packed
        // form and is read back as -1.
        writer.WritePackedUInt32((uint)value.NTIdentityCreature);
        writer.WritePackedUInt32((uint)value.NTIdentityTarget);
        // Type is written packed from a value the reader narrows to byte. Any value from 0 to 255
        // round-trips and takes at most two bytes on the wire.
        writer.WritePackedUInt32((uint)value.Type);
        writer.WritePackedUInt32((uint)value.RandomSeed);
    }
    public static NTS_NpcJobCombatRangeTargetUpdate _ReadNTS_NpcJobCombatRangeTargetUpdate_None(NetworkReader reader)
    {
        return new NTS_NpcJobCombatRangeTargetUpdate
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityCreature = (int)reader.ReadPackedUInt32(), NTIdentityTarget = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32(), RandomSeed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_NpcJobCombatRangeAimingUpdate_None(NetworkWriter writer, NTS_NpcJobCombatRangeAimingUpdate value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityCreature);
        writer.Write(value.IsAiming);
        writer.WritePackedUInt32((uint)value.RandomSeed);
    }
    public static NTS_NpcJobCombatRangeAimingUpdate _ReadNTS_NpcJobCombatRangeAimingUpdate_None(NetworkReader reader)
    {
        return new NTS_NpcJobCombatRangeAimingUpdate
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityCreature = (int)reader.ReadPackedUInt32(), IsAiming = reader.ReadBoolean(), RandomSeed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_NpcJobCombatMeleePathUpdate_None(NetworkWriter writer, NTS_NpcJobCombatMeleePathUpdate value)
    {
        _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_CreatureJobNpcInit);
        // Unlike the other Type fields, this one is a fixed four-byte int rather than a packed
        // value. The reader matches it with ReadInt32, so switching it to packed means changing
        // both methods.
        writer.Write((int)value.Type);
    }
    public static NTS_NpcJobCombatMeleePathUpdate _ReadNTS_NpcJobCombatMeleePathUpdate_None(NetworkReader reader)
    {
        return new NTS_NpcJobCombatMeleePathUpdate
        {
           NTS_CreatureJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader), Type = (NTS_NpcJobCombatMeleePathUpdate.TYPE)reader.ReadInt32()        };
    }
    public static void _WriteNTS_CreatureJobOffStateInit_None(NetworkWriter writer, NTS_CreatureJobOffStateInit value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.Type);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
        writer.WritePackedUInt32((uint)value.SlotIndex);
        // RecheckPos is the last field, after the slot index. The reader reads it last as well.
        writer.Write(value.RecheckPos);
    }
    public static NTS_CreatureJobOffStateInit _ReadNTS_CreatureJobOffStateInit_None(NetworkReader reader)
    {
        return new NTS_CreatureJobOffStateInit
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), Type = (byte)reader.ReadPackedUInt32(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(), SlotIndex = (int)reader.ReadPackedUInt32(), RecheckPos = reader.ReadBoolean()        };
    }
    public static void _WriteNTS_CreatureChangePosition_None(NetworkWriter writer, NTS_CreatureChangePosition value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.NTIdentityIDTerrainBlock);
    }
    public static NTS_CreatureChangePosition _ReadNTS_CreatureChangePosition_None(NetworkReader reader)
    {
        return new NTS_CreatureChangePosition
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), NTIdentityIDTerrainBlock = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_CreatureJobCombatMeleeInit_None(NetworkWriter writer, NTS_CreatureJobCombatMeleeInit value)
    {
        // The nested init block comes first. Target, type, combat flag and seed follow in the
        // order the reader below expects.
        _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
        writer.WritePackedUInt32((uint)value.NTIdentityIDTarget);
        writer.WritePackedUInt32((uint)value.Type);
        writer.Write(value.IsInCombat);
        writer.WritePackedUInt32((uint)value.RandomSeed);
    }
    /// <summary>
    /// The order is nested init block, target, type, combat flag, seed. It must match
    /// _WriteNTS_CreatureJobCombatMeleeInit_None.
    /// </summary>
    public static NTS_CreatureJobCombatMeleeInit _ReadNTS_CreatureJobCombatMeleeInit_None(NetworkReader reader)
    {
        return new NTS_CreatureJobCombatMeleeInit
        {
           NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader), NTIdentityIDTarget = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32(), IsInCombat = reader.ReadBoolean(), RandomSeed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_CreatureJobCombatMeleeControllerSync_None(NetworkWriter writer, NTS_CreatureJobCombatMeleeControllerSync value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.RandomSeed);
    }
    public static NTS_CreatureJobCombatMeleeControllerSync _ReadNTS_CreatureJobCombatMeleeControllerSync_None(NetworkReader reader)
    {
        return new NTS_CreatureJobCombatMeleeControllerSync
        {
           TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), RandomSeed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_NpcJobBurningInit_None(NetworkWriter writer, NTS_NpcJobBurningInit value)
    {
        _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
    }
    public static NTS_NpcJobBurningInit _ReadNTS_NpcJobBurningInit_None(NetworkReader reader)
    {
        return new NTS_NpcJobBurningInit
        {
           NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader)        };
    }
    public static void _WriteNTS_CreatureUnequipItem_None(NetworkWriter writer, NTS_CreatureUnequipItem value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.Type);
        // The spawn block is the last part of this message, after the header fields. The reader
        // likewise reads it last.
        _WriteNTS_ItemContainersSpawn_None(writer, value.NTS_ItemContainersSpawn);
    }
    public static NTS_CreatureUnequipItem _ReadNTS_CreatureUnequipItem_None(NetworkReader reader)
    {
        return new NTS_CreatureUnequipItem
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32(), NTS_ItemContainersSpawn = _ReadNTS_ItemContainersSpawn_None(reader)        };
    }
    public static void _WriteNTS_CreaturePickUpItemContainer_None(NetworkWriter writer, NTS_CreaturePickUpItemContainer value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.NTIdentityIDItemContainer);
        // Count is packed like the identities, so a negative count round-trips through the int
        // casts.
        writer.WritePackedUInt32((uint)value.Count);
    }
    public static NTS_CreaturePickUpItemContainer _ReadNTS_CreaturePickUpItemContainer_None(NetworkReader reader)
    {
        return new NTS_CreaturePickUpItemContainer
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), NTIdentityIDItemContainer = (int)reader.ReadPackedUInt32(), Count = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_CreaturePickUpItemUnit_None(NetworkWriter writer, NTS_CreaturePickUpItemUnit value)
    {
        // This message has no timestamp. The creature identity leads, and the resource block
        // follows.
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnitResource);
    }
    public static NTS_CreaturePickUpItemUnit _ReadNTS_CreaturePickUpItemUnit_None(NetworkReader reader)
    {
        return new NTS_CreaturePickUpItemUnit
        {
           NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), NTS_ItemUnitResource = _ReadNTS_ItemUnitResource_None(reader)        };
    }
    public static void _WriteNTS_NpcClothesSetSetState_None(NetworkWriter writer, NTS_NpcClothesSetSetState value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
        writer.WritePackedUInt32((uint)value.HairSetID);
        // Color32 is written as its raw channel bytes, not packed, and read back with ReadColor32.
        writer.Write(value.HairSetColor);
        _WriteNTS_NpcClothesSetInfo_None(writer, value.NTS_NpcClothesSetInfo);
    }
    public static NTS_NpcClothesSetSetState _ReadNTS_NpcClothesSetSetState_None(NetworkReader reader)
    {
        return new NTS_NpcClothesSetSetState
        {
           NTIdentityIDNpc = (int)reader.ReadPackedUInt32(), HairSetID = (int)reader.ReadPackedUInt32(), HairSetColor = reader.ReadColor32(), NTS_NpcClothesSetInfo = _ReadNTS_NpcClothesSetInfo_None(reader)        };
    }
    public static void _WriteNTS_CreatureEquipItem_None(NetworkWriter writer, NTS_CreatureEquipItem value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.Type);
        // Four nested blocks are written in a fixed order: resource, change, destroy, spawn. The
        // reader takes them in the same sequence before the trailing build-component fields.
        // Reordering any one of them shifts every later field.
        _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnitResource);
        _WriteNTS_ItemContainersChange_None(writer, value.NTS_ItemContainersChange);
        _WriteNTS_ItemContainersDestroy_None(writer, value.NTS_ItemContainersDestroy);
        _WriteNTS_ItemContainersSpawn_None(writer, value.NTS_ItemContainersSpawn);
        writer.Write(value.IsEquipFromBuildComponent);
        writer.WritePackedUInt32((uint)value.NTItendityIDBuildComponent);
        writer.WritePackedUInt32((uint)value.SlotIndex);
        writer.WritePackedUInt32((uint)value.RemoveCount);
    }
    public static NTS_CreatureEquipItem _ReadNTS_CreatureEquipItem_None(NetworkReader reader)
    {
        // This field order mirrors _WriteNTS_CreatureEquipItem_None exactly, including the four
        // nested blocks between Type and IsEquipFromBuildComponent.
        return new NTS_CreatureEquipItem
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32(), NTS_ItemUnitResource = _ReadNTS_ItemUnitResource_None(reader), NTS_ItemContainersChange = _ReadNTS_ItemContainersChange_None(reader), NTS_ItemContainersDestroy = _ReadNTS_ItemContainersDestroy_None(reader), NTS_ItemContainersSpawn = _ReadNTS_ItemContainersSpawn_None(reader), IsEquipFromBuildComponent = reader.ReadBoolean(), NTItendityIDBuildComponent = (int)reader.ReadPackedUInt32(), SlotIndex = (int)reader.ReadPackedUInt32(), RemoveCount = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_CreatureUnequipItemInvalid_None(NetworkWriter writer, NTS_CreatureUnequipItemInvalid value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        writer.WritePackedUInt32((uint)value.Type);
    }
    public static NTS_CreatureUnequipItemInvalid _ReadNTS_CreatureUnequipItemInvalid_None(NetworkReader reader)
    {
        return new NTS_CreatureUnequipItemInvalid
        {
           NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), Type = (byte)reader.ReadPackedUInt32()        };
    }
    /// <summary>
    /// This block carries no creature identity of its own. In the main status update it is written
    /// right after the creature identity.
    /// </summary>
    public static void _WriteNTS_CreatureStatusState_None(NetworkWriter writer, NTS_CreatureStatusState value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.Type);
        writer.WritePackedUInt32((uint)value.SEIDMortal);
        writer.WritePackedUInt32((uint)value.KillType);
        writer.Write(value.IsInBed);
    }
    public static void _WriteNTS_CreatureMainStatusUpdate_None(NetworkWriter writer, NTS_CreatureMainStatusUpdate value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityIDCreature);
        // The nested status, spawn and skill blocks sit between the creature identity and the
        // killer identity. The reader follows the same order, so none of them can move
        // independently.
        _WriteNTS_CreatureStatusState_None(writer, value.NTS_CreatureStatusState);
        _WriteNTS_ItemContainersSpawn_None(writer, value.NTS_ItemContainersSpawn);
        _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        writer.WritePackedUInt32((uint)value.NTIdentityIDKiller);
        // The rotation is a raw Vector3 of three floats and closes the message.
        writer.Write(value.ItemContainerRotation);
    }
    public static NTS_CreatureStatusState _ReadNTS_CreatureStatusState_None(NetworkReader reader)
    {
        return new NTS_CreatureStatusState
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), Type = (byte)reader.ReadPackedUInt32(), SEIDMortal = (int)reader.ReadPackedUInt32(), KillType = (byte)reader.ReadPackedUInt32(), IsInBed = reader.ReadBoolean()        };
    }
    public static NTS_CreatureMainStatusUpdate _ReadNTS_CreatureMainStatusUpdate_None(NetworkReader reader)
    {
        // The field order matches _WriteNTS_CreatureMainStatusUpdate_None: identity, status block,
        // spawn block, skill block, killer, rotation.
        return new NTS_CreatureMainStatusUpdate
        {
           NTIdentityIDCreature = (int)reader.ReadPackedUInt32(), NTS_CreatureStatusState = _ReadNTS_CreatureStatusState_None(reader), NTS_ItemContainersSpawn = _ReadNTS_ItemContainersSpawn_None(reader), NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader), NTIdentityIDKiller = (int)reader.ReadPackedUInt32(), ItemContainerRotation = reader.ReadVector3()        };
    }
    public static void _WriteNTS_PowerSystemBatteryUpdate_None(NetworkWriter writer, NTS_PowerSystemBatteryUpdate value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
        // Power units are written as a raw four-byte float and read with ReadSingle.
        writer.Write(value.CurrentPowerUnits);
    }
    public static void _WriteArrayNTS_PowerSystemBatteryUpdate_None(NetworkWriter writer, NTS_PowerSystemBatteryUpdate[] value)
    {
        // A null array is written as a zero count, and the array readers turn a zero count into a
        // new empty array. So a null list arrives on the other side as an empty array, never as
        // null.
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        // The count prefix is a plain two-byte ushort, not a packed value. The matching readers
        // take it back with ReadUInt16, so both sides must keep the same width.
        ushort count = (ushort)value.Length;
        writer.Write(count);
        // Elements follow the count back to back with no length of their own. The reader can only
        // find the next element if each element's write and read keep the same field order.
        for (ushort index = 0; index < value.Length; index += 1)
        {
            _WriteNTS_PowerSystemBatteryUpdate_None(writer, value[(int)index]);
        }
    }
    public static void _WriteNTS_PowerSystemBatteriesUpdate_None(NetworkWriter writer, NTS_PowerSystemBatteriesUpdate value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        // The timestamp precedes the battery list. The list's own count prefix follows it
        // directly.
        _WriteArrayNTS_PowerSystemBatteryUpdate_None(writer, value.NTS_PowerSystemBatteryUpdates);
    }
    public static NTS_PowerSystemBatteryUpdate _ReadNTS_PowerSystemBatteryUpdate_None(NetworkReader reader)
    {
        return new NTS_PowerSystemBatteryUpdate
        {
           NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(), CurrentPowerUnits = reader.ReadSingle()        };
    }
    public static NTS_PowerSystemBatteryUpdate[] _ReadArrayNTS_PowerSystemBatteryUpdate_None(NetworkReader reader)
    {
        // This reads the two-byte count written by _WriteArrayNTS_PowerSystemBatteryUpdate_None; a
        // change to the prefix width must be made in both places.
        int count = (int)reader.ReadUInt16();
        // Zero returns early with a fresh empty array, so callers of this reader always get a
        // non-null array.
        if (count == 0)
        {
            return new NTS_PowerSystemBatteryUpdate[0];
        }
        NTS_PowerSystemBatteryUpdate[] array = new NTS_PowerSystemBatteryUpdate[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = _ReadNTS_PowerSystemBatteryUpdate_None(reader);
        }
        return array;
    }
    public static NTS_PowerSystemBatteriesUpdate _ReadNTS_PowerSystemBatteriesUpdate_None(NetworkReader reader)
    {
        return new NTS_PowerSystemBatteriesUpdate
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), NTS_PowerSystemBatteryUpdates = _ReadArrayNTS_PowerSystemBatteryUpdate_None(reader)        };
    }
    public static void _WriteNTS_ScienceSetProgressInfo_None(NetworkWriter writer, NTS_ScienceSetProgressInfo value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.OwnerID);
        writer.WritePackedUInt32((uint)value.ID);
    }
    public static NTS_ScienceSetProgressInfo _ReadNTS_ScienceSetProgressInfo_None(NetworkReader reader)
    {
        return new NTS_ScienceSetProgressInfo
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), OwnerID = (int)reader.ReadPackedUInt32(), ID = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteArrayNTS_NpcSkillSyncInfo_None(NetworkWriter writer, NTS_NpcSkillSyncInfo[] value)
    {
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        ushort count = (ushort)value.Length;
        writer.Write(count);
        for (ushort index = 0; index < value.Length; index += 1)
        {
            _WriteNTS_NpcSkillSyncInfo_None(writer, value[(int)index]);
        }
    }
    public static void _WriteNTS_ScienceAddSciencePoint_None(NetworkWriter writer, NTS_ScienceAddSciencePoint value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.OwnerID);
        writer.WritePackedUInt32((uint)value.ScienceFieldID);
        writer.WritePackedUInt32((uint)value.ScienceType);
        writer.Write(value.IsValid);
        // COF is a raw four-byte float, read back with ReadSingle.
        writer.Write(value.COF);
        // The skill list is the final field, so its count and entries take up the rest of this
        // message's bytes.
        _WriteArrayNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfos);
    }
    public static NTS_NpcSkillSyncInfo[] _ReadArrayNTS_NpcSkillSyncInfo_None(NetworkReader reader)
    {
        // Same layout as the battery list: a two-byte count, then that many skill entries. An
        // empty or null list on the writing side both come back as an empty array.
        int count = (int)reader.ReadUInt16();
        if (count == 0)
        {
            return new NTS_NpcSkillSyncInfo[0];
        }
        NTS_NpcSkillSyncInfo[] array = new NTS_NpcSkillSyncInfo[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = _ReadNTS_NpcSkillSyncInfo_None(reader);
        }
        return array;
    }
    public static NTS_ScienceAddSciencePoint _ReadNTS_ScienceAddSciencePoint_None(NetworkReader reader)
    {
        return new NTS_ScienceAddSciencePoint
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), OwnerID = (int)reader.ReadPackedUInt32(), ScienceFieldID = (int)reader.ReadPackedUInt32(), ScienceType = (int)reader.ReadPackedUInt32(), IsValid = reader.ReadBoolean(), COF = reader.ReadSingle(), NTS_NpcSkillSyncInfos = _ReadArrayNTS_NpcSkillSyncInfo_None(reader)        };
    }
    public static void _WriteNTS_ScienceSetNpcWorkingOnPoint_None(NetworkWriter writer, NTS_ScienceSetNpcWorkingOnPoint value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.OwnerID);
        writer.WritePackedUInt32((uint)value.ScienceType);
        writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
        writer.WritePackedUInt32((uint)value.NTIdentityIDTable);
        writer.Write(value.IsWorking);
        // There are two raw floats here, project value first and COF value second. The reader
        // assigns them in that same order, so swapping them would cross the values.
        writer.Write(value.AchievedValueProject);
        writer.Write(value.AchievedValueCOF);
    }
    public static NTS_ScienceSetNpcWorkingOnPoint _ReadNTS_ScienceSetNpcWorkingOnPoint_None(NetworkReader reader)
    {
        return new NTS_ScienceSetNpcWorkingOnPoint
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), OwnerID = (int)reader.ReadPackedUInt32(), ScienceType = (int)reader.ReadPackedUInt32(), NTIdentityIDNpc = (int)reader.ReadPackedUInt32(), NTIdentityIDTable = (int)reader.ReadPackedUInt32(), IsWorking = reader.ReadBoolean(), AchievedValueProject = reader.ReadSingle(), AchievedValueCOF = reader.ReadSingle()        };
    }
    public static void _WriteNTS_ScienceActionInvalid_None(NetworkWriter writer, NTS_ScienceActionInvalid value)
    {
        writer.WritePackedUInt32((uint)value.OwnerID);
        writer.WritePackedUInt32((uint)value.Reason);
    }
    public static NTS_ScienceActionInvalid _ReadNTS_ScienceActionInvalid_None(NetworkReader reader)
    {
        return new NTS_ScienceActionInvalid
        {
           OwnerID = (int)reader.ReadPackedUInt32(), Reason = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_RecheckAITechKeys_None(NetworkWriter writer, NTS_RecheckAITechKeys value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.Seed);
    }
    public static NTS_RecheckAITechKeys _ReadNTS_RecheckAITechKeys_None(NetworkReader reader)
    {
        return new NTS_RecheckAITechKeys
        {
           TimeStamp = (long)reader.ReadPackedUInt64(), Seed = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_AISettingsChangeDifficulty_None(NetworkWriter writer, NTS_AISettingsChangeDifficulty value)
    {
        writer.WritePackedUInt64((ulong)value.TimeStamp);
        writer.WritePackedUInt32((uint)value.Difficulty);
    }
    public static NTS_AISettingsChangeDifficulty _ReadNTS_AISettingsChangeDifficulty_None(NetworkReader reader)
    {
        return new NTS_AISettingsChangeDifficulty
        {
            TimeStamp = (long)reader.ReadPackedUInt64(), Difficulty = (int)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_AISettingsChangePeaceMode_None(NetworkWriter writer, NTS_AISettingsChangePeaceMode value)
    {
        // The peace-mode message is a single bool with no timestamp. By contrast, the difficulty
        // change above does carry a timestamp.
        writer.Write(value.IsInPeaceMode);
    }
    public static NTS_AISettingsChangePeaceMode _ReadNTS_AISettingsChangePeaceMode_None(NetworkReader reader)
    {
        return new NTS_AISettingsChangePeaceMode
        {
           IsInPeaceMode = reader.ReadBoolean()        };
    }
#if false // repeat of _WriteArrayInt32_None, built once in GeneratedNetworkCode.cs (same bytes)
    public static void _WriteArrayInt32_None(NetworkWriter writer, int[] value)
    {
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        ushort count = (ushort)value.Length;
        writer.Write(count);
        for (ushort index = 0; index < value.Length; index += 1)
        {
            // Each element is packed on its own after the count. Small ids take few bytes, and
            // negative ints take the widest form and round-trip through the casts.
            writer.WritePackedUInt32((uint)value[(int)index]);
        }
    }
#endif
    public static void _WriteNTS_AIMPControlPing_None(NetworkWriter writer, NTS_AIMPControlPing value)
    {
        // Position is a raw Vector3 at the start of the message, ahead of the packed fields.
        writer.Write(value.Position);
        writer.WritePackedUInt32((uint)value.AIPlayerIDThis);
        // The visible-id list sits between two scalar fields. The reader must consume its count
        // and entries before it reads Type.
        _WriteArrayInt32_None(writer, value.AIPlayerIDsVisible);
        writer.WritePackedUInt32((uint)value.Type);
    }
    public static NTS_AIMPControlPing _ReadNTS_AIMPControlPing_None(NetworkReader reader)
    {
        return new NTS_AIMPControlPing
        {
            Position = reader.ReadVector3(), AIPlayerIDThis = (int)reader.ReadPackedUInt32(), AIPlayerIDsVisible = _ReadArrayInt32_None(reader), Type = (byte)reader.ReadPackedUInt32()        };
    }
    public static void _WriteNTS_StateUpdateTerrainZoneItemAllowed_None(NetworkWriter writer, NTS_StateUpdateTerrainZoneItemAllowed value)
    {
        writer.WritePackedUInt32((uint)value.ItemID);
        // There are two bools in fixed order, allowed then special. The reader assigns them in the
        // same order.
        writer.Write(value.IsAllowed);
        writer.Write(value.IsSpecial);
        writer.WritePackedUInt32((uint)value.Type);
    }
    public static void _WriteArrayNTS_StateUpdateTerrainZoneItemAllowed_None(NetworkWriter writer, NTS_StateUpdateTerrainZoneItemAllowed[] value)
    {
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        ushort count = (ushort)value.Length;
        writer.Write(count);
        for (ushort index = 0; index < value.Length; index += 1)
        {
            _WriteNTS_StateUpdateTerrainZoneItemAllowed_None(writer, value[(int)index]);
        }
    }
    public static void _WriteNTS_StateUpdateTerrainZoneItemsAllowed_None(NetworkWriter writer, NTS_StateUpdateTerrainZoneItemsAllowed value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityID);
        // The zone identity comes first, followed by the count-prefixed list of item permissions.
        _WriteArrayNTS_StateUpdateTerrainZoneItemAllowed_None(writer, value.NTS_StateUpdateTerrainZoneItemAllowed);
    }
    public static NTS_StateUpdateTerrainZoneItemAllowed _ReadNTS_StateUpdateTerrainZoneItemAllowed_None(NetworkReader reader)
    {
        return new NTS_StateUpdateTerrainZoneItemAllowed
        {
            ItemID = (int)reader.ReadPackedUInt32(), IsAllowed = reader.ReadBoolean(), IsSpecial = reader.ReadBoolean(), Type = (byte)reader.ReadPackedUInt32()        };
    }
    public static NTS_StateUpdateTerrainZoneItemAllowed[] _ReadArrayNTS_StateUpdateTerrainZoneItemAllowed_None(NetworkReader reader)
    {
        // The two-byte count comes first, then one entry per item with four fields each. The entry
        // reader must stay in step with _WriteNTS_StateUpdateTerrainZoneItemAllowed_None.
        int count = (int)reader.ReadUInt16();
        if (count == 0)
        {
            return new NTS_StateUpdateTerrainZoneItemAllowed[0];
        }
        NTS_StateUpdateTerrainZoneItemAllowed[] array = new NTS_StateUpdateTerrainZoneItemAllowed[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = _ReadNTS_StateUpdateTerrainZoneItemAllowed_None(reader);
        }
        return array;
    }
    public static NTS_StateUpdateTerrainZoneItemsAllowed _ReadNTS_StateUpdateTerrainZoneItemsAllowed_None(NetworkReader reader)
    {
        return new NTS_StateUpdateTerrainZoneItemsAllowed
        {
           NTIdentityID = (int)reader.ReadPackedUInt32(), NTS_StateUpdateTerrainZoneItemAllowed = _ReadArrayNTS_StateUpdateTerrainZoneItemAllowed_None(reader)        };
    }
    public static void _WriteNTS_StateUpdateChangeName_None(NetworkWriter writer, NTS_StateUpdateChangeName value)
    {
        writer.WritePackedUInt32((uint)value.NTIdentityID);
        // First name is written before last name, and the reader reads them with ReadString in the
        // same order.
        writer.Write(value.FirstName);
        writer.Write(value.LastName);
        writer.WritePackedUInt32((uint)value.Type);
    }
    public static NTS_StateUpdateChangeName _ReadNTS_StateUpdateChangeName_None(NetworkReader reader)
    {
        return new NTS_StateUpdateChangeName
        {
           NTIdentityID = (int)reader.ReadPackedUInt32(), FirstName = reader.ReadString(), LastName = reader.ReadString(), Type = (byte)reader.ReadPackedUInt32()        };
    }
#if false // repeat of _WriteArrayBoolean_None, built once in GeneratedNetworkCode_BuildComponentCraftBurnJobs.cs (same bytes)
    public static void _WriteArrayBoolean_None(NetworkWriter writer, bool[] value)
    {
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        ushort count = (ushort)value.Length;
        writer.Write(count);
        for (ushort index = 0; index < value.Length; index += 1)
        {
            // Each bool is written as its own value, one per element, not packed into bits.
            writer.Write(value[(int)index]);
        }
    }
#endif
    /// <summary>
    /// This uses the same byte layout as _WriteArrayBoolean_None: a two-byte count, then one bool
    /// per element, with null written as a zero count.
    /// </summary>
    public static void _WriteArrayBooleanSecondary_None(NetworkWriter writer, bool[] value)
    {
        if (value == null)
        {
            writer.Write((ushort)0);
            return;
        }
        ushort count = (ushort)value.Length;
        writer.Write(count);
        for (ushort index = 0; index < value.Length; index += 1)
        {
            writer.Write(value[(int)index]);
        }
    }
}
}
