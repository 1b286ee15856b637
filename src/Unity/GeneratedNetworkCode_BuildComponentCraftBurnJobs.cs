/*
 * Serializes and deserializes the network messages for build components: placement, repair, item
 * insertion, fuel, power switching, crafting jobs and resource burn jobs, using UNET's
 * NetworkWriter and NetworkReader. Each message has a _Write method that emits its fields in a
 * fixed order and a matching _Read method that builds a new struct by reading those fields in the
 * same order, so the two must always be changed together. Nested structs and arrays are written by
 * helper methods called inline, so each message is a flat byte stream with no field tags or
 * separators. Arrays are prefixed by a UInt16 count, and integers and byte-sized values use packed
 * variable-length encoding. Floats, booleans and strings use the writer's fixed overloads.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.Networking;
using System.Runtime.CompilerServices;


namespace Unity
{
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// Writes a UInt16 element count, then each NTS_NTIdentity through
        /// _WriteNTS_NTIdentity_None. _ReadArrayNTS_NTIdentity_None reverses this.
        /// </summary>
        public static void _WriteArrayNTS_NTIdentity_None(NetworkWriter writer, NTS_NTIdentity[] value)
        {
            // A null array is sent as a zero count, so the receiving side rebuilds it as an empty
            // array and never sees null.
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            // The count goes out before the elements so the reader can size its result array
            // before reading any element.
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                // Element fields follow one another with no separator, so the single-identity
                // writer and _ReadNTS_NTIdentity_None must agree on field count and order.
                _WriteNTS_NTIdentity_None(writer, value[i]);
            }
        }

        /// <summary>
        /// Writes a UInt16 count, then each int as a packed UInt32. The receiving side reads this
        /// with _ReadArrayInt32_None (see _ReadNTS_MoveBuildComponentInfo_None), so this layout
        /// must stay byte-identical to what that reader expects, even though the writer has its own
        /// name.
        /// </summary>
        public static void _WriteArrayInt32_MoveIDs0(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                // Casting int to UInt32 keeps the bit pattern. For example, -1 becomes 0xFFFFFFFF,
                // which the packed encoding stores in its longest form, and the (Int32) cast on
                // read turns it back into -1. Small non-negative IDs take fewer bytes.
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Same layout as _WriteArrayInt32_MoveIDs0, used for the second ID list of the move info.
        /// It is read back with the same int array reader.
        /// </summary>
        public static void _WriteArrayInt32_MoveIDs1(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a UInt16 count, then each string through the writer's string overload.
        /// _ReadArrayString_None reads them back one at a time with ReadString.
        /// </summary>
        public static void _WriteArrayString_None(NetworkWriter writer, string[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.Write(value[i]);
            }
        }

        /// <summary>
        /// Writes Type as a packed value, then the two int ID lists, then the string list.
        /// _ReadNTS_MoveBuildComponentInfo_None reads them in this order and narrows Type back to a
        /// byte.
        /// </summary>
        public static void _WriteNTS_MoveBuildComponentInfo_None(NetworkWriter writer, NTS_MoveBuildComponentInfo value)
        {
            writer.WritePackedUInt32((UInt32)value.Type);
            _WriteArrayInt32_MoveIDs0(writer, value.IDs0);
            _WriteArrayInt32_MoveIDs1(writer, value.IDs1);
            _WriteArrayString_None(writer, value.Strings0);
        }

        /// <summary>
        /// Top-level build message. It writes the timestamp, the pre-assigned identity IDs, the
        /// created identities, the NPC skill sync data, the power system changes and the move info,
        /// in exactly the order _ReadNTS_BuildBuildComponent_None reads them. Adding or reordering
        /// a field here without the same change in the reader shifts every later read.
        /// </summary>
        public static void _WriteNTS_BuildBuildComponent_None(NetworkWriter writer, NTS_BuildBuildComponent value)
        {
            // The Int64 timestamp is reinterpreted as UInt64 for packed encoding. The reader casts
            // it back to Int64, so negative values also survive the round trip.
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            _WriteArrayInt32_None(writer, value.NTIdentidyIDsPre);
            _WriteArrayNTS_NTIdentity_None(writer, value.NTS_NTIdentities);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
            _WriteNTS_MoveBuildComponentInfo_None(writer, value.NTS_MoveBuildComponentInfo);
        }

        /// <summary>
        /// Reads ID, then OwnerID, both as packed UInt32 values cast back to Int32. The
        /// single-identity writer must emit them in that order.
        /// </summary>
        public static NTS_NTIdentity _ReadNTS_NTIdentity_None(NetworkReader reader)
        {
            return new NTS_NTIdentity()
            {
                ID = (Int32)reader.ReadPackedUInt32(),
                OwnerID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads the UInt16 count written by _WriteArrayNTS_NTIdentity_None, then that many
        /// identities. Because the count is unsigned 16-bit, iLen is always between 0 and 65535 and
        /// never negative.
        /// </summary>
        public static NTS_NTIdentity[] _ReadArrayNTS_NTIdentity_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            // A zero count returns a new empty array. This covers both an empty array and a null
            // array on the sending side.
            if (iLen == 0)
            {
                return new NTS_NTIdentity[0];
            }
            NTS_NTIdentity[] result = new NTS_NTIdentity[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = _ReadNTS_NTIdentity_None(reader);
            }
            return result;
        }

        /// <summary>
        /// Mirror of _WriteArrayString_None: it reads the count, then calls ReadString once per
        /// element. For a count of 2 it reads exactly two strings and leaves the reader at the next
        /// field.
        /// </summary>
        public static string[] _ReadArrayString_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            if (iLen == 0)
            {
                return new string[0];
            }
            string[] result = new string[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = reader.ReadString();
            }
            return result;
        }

        /// <summary>
        /// Object initializer members are evaluated in textual order, so the reads happen as Type,
        /// IDs0, IDs1, Strings0, matching _WriteNTS_MoveBuildComponentInfo_None. Type arrives as a
        /// packed UInt32 and the byte cast keeps only its low eight bits.
        /// </summary>
        public static NTS_MoveBuildComponentInfo _ReadNTS_MoveBuildComponentInfo_None(NetworkReader reader)
        {
            return new NTS_MoveBuildComponentInfo()
            {
                Type = (Byte)reader.ReadPackedUInt32(),
                IDs0 = _ReadArrayInt32_None(reader),
                IDs1 = _ReadArrayInt32_None(reader),
                Strings0 = _ReadArrayString_None(reader),
            };
        }

        /// <summary>
        /// Rebuilds the build message in the order _WriteNTS_BuildBuildComponent_None wrote it.
        /// Each nested reader consumes its own segment of the stream, so a layout mismatch in any
        /// of them corrupts every field after it.
        /// </summary>
        public static NTS_BuildBuildComponent _ReadNTS_BuildBuildComponent_None(NetworkReader reader)
        {
            return new NTS_BuildBuildComponent()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentidyIDsPre = _ReadArrayInt32_None(reader),
                NTS_NTIdentities = _ReadArrayNTS_NTIdentity_None(reader),
                NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader),
                NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader),
                NTS_MoveBuildComponentInfo = _ReadNTS_MoveBuildComponentInfo_None(reader),
            };
        }

        /// <summary>
        /// Same UInt16-count plus packed-int layout as the other int array writers. It carries the
        /// failed build's pre-assigned IDs and is read back by the int array reader.
        /// </summary>
        public static void _WriteArrayInt32_BuildFailIDsPre(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// A failed build carries only the timestamp, the pre-assigned identity IDs and the NPC
        /// skill sync data. It has no created identities, power changes or move info.
        /// </summary>
        public static void _WriteNTS_BuildBuildComponentFail_None(NetworkWriter writer, NTS_BuildBuildComponentFail value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            _WriteArrayInt32_BuildFailIDsPre(writer, value.NTIdentidyIDsPre);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        /// <summary>
        /// Reads the timestamp, the ID list and the skill sync info in the order the fail writer
        /// emitted them.
        /// </summary>
        public static NTS_BuildBuildComponentFail _ReadNTS_BuildBuildComponentFail_None(NetworkReader reader)
        {
            return new NTS_BuildBuildComponentFail()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentidyIDsPre = _ReadArrayInt32_None(reader),
                NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader),
            };
        }

        /// <summary>
        /// Repair targets a single identity, so it sends one packed ID instead of an array, placed
        /// between the timestamp and the skill sync data.
        /// </summary>
        public static void _WriteNTS_RepairBuildComponent_None(NetworkWriter writer, NTS_RepairBuildComponent value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentidyID);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        /// <summary>
        /// Mirror of the repair writer. The single NTIdentidyID is read as a packed UInt32 and cast
        /// back to Int32.
        /// </summary>
        public static NTS_RepairBuildComponent _ReadNTS_RepairBuildComponent_None(NetworkReader reader)
        {
            return new NTS_RepairBuildComponent()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentidyID = (Int32)reader.ReadPackedUInt32(),
                NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader),
            };
        }

        /// <summary>
        /// Writes the two status floats at fixed width first, then four packed integers.
        /// _ReadStatusX_ItemUnitResource reads them with two ReadSingle calls and four
        /// ReadPackedUInt32 calls in the same order, narrowing the first three integers to bytes.
        /// </summary>
        public static void _WriteStatusX_ItemUnitResource(NetworkWriter writer, ItemUnitResource.StatusX value)
        {
            // The float overload writes four bytes for each value, unlike the packed integers that
            // follow.
            writer.Write(value.StatusDecay);
            writer.Write(value.Status2);
            writer.WritePackedUInt32((UInt32)value.TransportType);
            writer.WritePackedUInt32((UInt32)value.Quality);
            writer.WritePackedUInt32((UInt32)value.RelatedControllerType);
            writer.WritePackedUInt32((UInt32)value.RelatedControllerTypeID);
        }

        /// <summary>
        /// An item unit is its item ID, count, nested status block and referenced object ID. The
        /// status is written inline between Count and ReferencedObjectID, so the reader must call
        /// the status reader at that same point.
        /// </summary>
        public static void _WriteNTS_ItemUnitResource_None(NetworkWriter writer, NTS_ItemUnitResource value)
        {
            writer.WritePackedUInt32((UInt32)value.ItemID);
            writer.WritePackedUInt32((UInt32)value.Count);
            _WriteStatusX_ItemUnitResource(writer, value.Status);
            writer.WritePackedUInt32((UInt32)value.ReferencedObjectID);
        }

        /// <summary>
        /// Writes one add-item entry: its type, the target identity, the full item unit and the
        /// slot index, matching _ReadNTS_BuildComponentBCIBAddItem_None.
        /// </summary>
        public static void _WriteNTS_BuildComponentBCIBAddItem_None(NetworkWriter writer, NTS_BuildComponentBCIBAddItem value)
        {
            writer.WritePackedUInt32((UInt32)value.Type);
            writer.WritePackedUInt32((UInt32)value.NTIdentityID);
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnit);
            writer.WritePackedUInt32((UInt32)value.SlotIndex);
        }

        /// <summary>
        /// Writes a UInt16 count, then each add-item entry. A null array goes out as count 0 and
        /// comes back as an empty array.
        /// </summary>
        public static void _WriteArrayNTS_BuildComponentBCIBAddItem_None(NetworkWriter writer, NTS_BuildComponentBCIBAddItem[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteNTS_BuildComponentBCIBAddItem_None(writer, value[i]);
            }
        }

        /// <summary>
        /// The add-items message has a single field, the array, so its wire form is exactly the
        /// array's count followed by its entries.
        /// </summary>
        public static void _WriteNTS_BuildComponentBCIBAddItems_None(NetworkWriter writer, NTS_BuildComponentBCIBAddItems value)
        {
            _WriteArrayNTS_BuildComponentBCIBAddItem_None(writer, value.NTS_BuildComponentBCIBAddItem);
        }

        /// <summary>
        /// Reads the status block. StatusDecay and Status2 come back as 4-byte floats, and
        /// TransportType, Quality and RelatedControllerType are narrowed from packed values to
        /// bytes. RelatedControllerTypeID stays an Int32.
        /// </summary>
        public static ItemUnitResource.StatusX _ReadStatusX_ItemUnitResource(NetworkReader reader)
        {
            return new ItemUnitResource.StatusX()
            {
                StatusDecay = (Single)reader.ReadSingle(),
                Status2 = (Single)reader.ReadSingle(),
                TransportType = (Byte)reader.ReadPackedUInt32(),
                Quality = (Byte)reader.ReadPackedUInt32(),
                RelatedControllerType = (Byte)reader.ReadPackedUInt32(),
                RelatedControllerTypeID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads the item unit fields, calling the status reader between Count and
        /// ReferencedObjectID to mirror the writer.
        /// </summary>
        public static NTS_ItemUnitResource _ReadNTS_ItemUnitResource_None(NetworkReader reader)
        {
            return new NTS_ItemUnitResource()
            {
                ItemID = (Int32)reader.ReadPackedUInt32(),
                Count = (Int32)reader.ReadPackedUInt32(),
                Status = _ReadStatusX_ItemUnitResource(reader),
                ReferencedObjectID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads one add-item entry. Type and SlotIndex are narrowed to bytes, so only their low
        /// eight bits are kept.
        /// </summary>
        public static NTS_BuildComponentBCIBAddItem _ReadNTS_BuildComponentBCIBAddItem_None(NetworkReader reader)
        {
            return new NTS_BuildComponentBCIBAddItem()
            {
                Type = (Byte)reader.ReadPackedUInt32(),
                NTIdentityID = (Int32)reader.ReadPackedUInt32(),
                NTS_ItemUnit = _ReadNTS_ItemUnitResource_None(reader),
                SlotIndex = (Byte)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads the count, then that many add-item entries. For a count of 3 it calls the entry
        /// reader three times, and each call consumes a whole nested item unit and its status.
        /// </summary>
        public static NTS_BuildComponentBCIBAddItem[] _ReadArrayNTS_BuildComponentBCIBAddItem_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            if (iLen == 0)
            {
                return new NTS_BuildComponentBCIBAddItem[0];
            }
            NTS_BuildComponentBCIBAddItem[] result = new NTS_BuildComponentBCIBAddItem[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = _ReadNTS_BuildComponentBCIBAddItem_None(reader);
            }
            return result;
        }

        /// <summary>
        /// Wraps the decoded array in a new add-items message.
        /// </summary>
        public static NTS_BuildComponentBCIBAddItems _ReadNTS_BuildComponentBCIBAddItems_None(NetworkReader reader)
        {
            return new NTS_BuildComponentBCIBAddItems()
            {
                NTS_BuildComponentBCIBAddItem = _ReadArrayNTS_BuildComponentBCIBAddItem_None(reader),
            };
        }

        /// <summary>
        /// Refuel sends the timestamp, the target component's identity, the fuel amount as a
        /// fixed-width float, an index and the resulting power system changes.
        /// </summary>
        public static void _WriteNTS_BuildComponentRefuel_None(NetworkWriter writer, NTS_BuildComponentRefuel value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            // Value is read back with ReadSingle, so it must stay a float here.
            writer.Write(value.Value);
            writer.WritePackedUInt32((UInt32)value.Index);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
        }

        /// <summary>
        /// Reads the refuel fields in writer order, with Value read by ReadSingle between the
        /// identity and Index.
        /// </summary>
        public static NTS_BuildComponentRefuel _ReadNTS_BuildComponentRefuel_None(NetworkReader reader)
        {
            return new NTS_BuildComponentRefuel()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                Value = (Single)reader.ReadSingle(),
                Index = (Int32)reader.ReadPackedUInt32(),
                NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader),
            };
        }

        /// <summary>
        /// Fuel rod message: the item unit is written inline after Index, and the IsClear flag
        /// comes last as one boolean.
        /// </summary>
        public static void _WriteNTS_BuildComponentFuelRod_None(NetworkWriter writer, NTS_BuildComponentFuelRod value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.Index);
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnitResource);
            writer.Write(value.IsClear);
        }

        /// <summary>
        /// Reads the fuel rod fields. IsClear is the final ReadBoolean, so any new field must be
        /// added after it in both methods.
        /// </summary>
        public static NTS_BuildComponentFuelRod _ReadNTS_BuildComponentFuelRod_None(NetworkReader reader)
        {
            return new NTS_BuildComponentFuelRod()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                Index = (Int32)reader.ReadPackedUInt32(),
                NTS_ItemUnitResource = _ReadNTS_ItemUnitResource_None(reader),
                IsClear = (bool)reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Writes a UInt16 count, then one bool per element through the writer's bool overload.
        /// _ReadArrayBoolean_None reads it back.
        /// </summary>
        public static void _WriteArrayBoolean_None(NetworkWriter writer, bool[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.Write(value[i]);
            }
        }

        /// <summary>
        /// The power on/off message carries a bool array rather than a single flag, followed by the
        /// resulting power system changes.
        /// </summary>
        public static void _WriteNTS_BuildComponentSetPowerOnOff_None(NetworkWriter writer, NTS_BuildComponentSetPowerOnOff value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            _WriteArrayBoolean_None(writer, value.IsOn);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
        }

        /// <summary>
        /// Reads the count, then that many booleans. A count of 0 returns an empty array, so IsOn
        /// is never null after decoding.
        /// </summary>
        public static bool[] _ReadArrayBoolean_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            if (iLen == 0)
            {
                return new bool[0];
            }
            bool[] result = new bool[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = reader.ReadBoolean();
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the power switch message: timestamp, identity, the IsOn array, then the power
        /// system changes.
        /// </summary>
        public static NTS_BuildComponentSetPowerOnOff _ReadNTS_BuildComponentSetPowerOnOff_None(NetworkReader reader)
        {
            return new NTS_BuildComponentSetPowerOnOff()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                IsOn = _ReadArrayBoolean_None(reader),
                NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader),
            };
        }

        /// <summary>
        /// After the usual timestamp and identity, the overpowered state is a bool Value and a
        /// float Time, both fixed-width.
        /// </summary>
        public static void _WriteNTS_BuildComponentBCMSetOverPowered_None(NetworkWriter writer, NTS_BuildComponentBCMSetOverPowered value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.Write(value.Value);
            writer.Write(value.Time);
        }

        /// <summary>
        /// Value is read with ReadBoolean and Time with ReadSingle, matching the writer's
        /// overloads.
        /// </summary>
        public static NTS_BuildComponentBCMSetOverPowered _ReadNTS_BuildComponentBCMSetOverPowered_None(NetworkReader reader)
        {
            return new NTS_BuildComponentBCMSetOverPowered()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                Value = (bool)reader.ReadBoolean(),
                Time = (Single)reader.ReadSingle(),
            };
        }

        /// <summary>
        /// Produce-loot message: the timestamp, the component identity and the slot index, all
        /// packed.
        /// </summary>
        public static void _WriteNTS_BuildComponentBCMProduceLoot_None(NetworkWriter writer, NTS_BuildComponentBCMProduceLoot value)
        {
            writer.WritePackedUInt64((UInt64)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.SlotIndex);
        }

        /// <summary>
        /// SlotIndex is kept as an Int32 here, unlike the byte-sized slot index of the add-item
        /// entry.
        /// </summary>
        public static NTS_BuildComponentBCMProduceLoot _ReadNTS_BuildComponentBCMProduceLoot_None(NetworkReader reader)
        {
            return new NTS_BuildComponentBCMProduceLoot()
            {
                TimeStamp = (Int64)reader.ReadPackedUInt64(),
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                SlotIndex = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// A craft item info is two packed values: the item ID and a type that is narrowed to a
        /// byte on read.
        /// </summary>
        public static void _WriteCraftItemInfo_CraftInfo(NetworkWriter writer, CraftInfo.CraftItemInfo value)
        {
            writer.WritePackedUInt32((UInt32)value.ItemID);
            writer.WritePackedUInt32((UInt32)value.Type);
        }

        /// <summary>
        /// Writes a UInt16 count, then each craft item info. It shares its element writer with
        /// _WriteArrayCraftItemInfo_EditCraftJob.
        /// </summary>
        public static void _WriteArrayCraftItemInfo_None(NetworkWriter writer, CraftInfo.CraftItemInfo[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteCraftItemInfo_CraftInfo(writer, value[i]);
            }
        }

        /// <summary>
        /// The add-craft-job message has no timestamp. It starts with the component identity, then
        /// writes the job ID, crafted item ID, count, the IsInfinity flag, the craft type and the
        /// item info list.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftAddCraftJob_None(NetworkWriter writer, NTS_BuildComponentCraftAddCraftJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
            writer.WritePackedUInt32((UInt32)value.CraftItemID);
            writer.WritePackedUInt32((UInt32)value.Count);
            writer.Write(value.IsInfinity);
            writer.WritePackedUInt32((UInt32)value.CraftType);
            _WriteArrayCraftItemInfo_None(writer, value.ItemInfos);
        }

        /// <summary>
        /// Reads ItemID and narrows Type to a byte, consuming the two packed values written by
        /// _WriteCraftItemInfo_CraftInfo.
        /// </summary>
        public static CraftInfo.CraftItemInfo _ReadCraftItemInfo_CraftInfo(NetworkReader reader)
        {
            return new CraftInfo.CraftItemInfo()
            {
                ItemID = (Int32)reader.ReadPackedUInt32(),
                Type = (Byte)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads a UInt16 count, then that many craft item infos. Both the add and the edit craft
        /// job readers use it.
        /// </summary>
        public static CraftInfo.CraftItemInfo[] _ReadArrayCraftItemInfo_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            if (iLen == 0)
            {
                return new CraftInfo.CraftItemInfo[0];
            }
            CraftInfo.CraftItemInfo[] result = new CraftInfo.CraftItemInfo[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = _ReadCraftItemInfo_CraftInfo(reader);
            }
            return result;
        }

        /// <summary>
        /// Reads the add-job fields in writer order. IsInfinity sits between Count and CraftType as
        /// a single boolean.
        /// </summary>
        public static NTS_BuildComponentCraftAddCraftJob _ReadNTS_BuildComponentCraftAddCraftJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftAddCraftJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
                CraftItemID = (Int32)reader.ReadPackedUInt32(),
                Count = (Int32)reader.ReadPackedUInt32(),
                IsInfinity = (bool)reader.ReadBoolean(),
                CraftType = (Int32)reader.ReadPackedUInt32(),
                ItemInfos = _ReadArrayCraftItemInfo_None(reader),
            };
        }

        /// <summary>
        /// Delete sends only the component identity and the job ID.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftDeleteCraftJob_None(NetworkWriter writer, NTS_BuildComponentCraftDeleteCraftJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
        }

        public static NTS_BuildComponentCraftDeleteCraftJob _ReadNTS_BuildComponentCraftDeleteCraftJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftDeleteCraftJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Same count-prefixed layout as _WriteArrayCraftItemInfo_None, which lets the edit message
        /// be read with _ReadArrayCraftItemInfo_None.
        /// </summary>
        public static void _WriteArrayCraftItemInfo_EditCraftJob(NetworkWriter writer, CraftInfo.CraftItemInfo[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteCraftItemInfo_CraftInfo(writer, value[i]);
            }
        }

        /// <summary>
        /// Edit omits the crafted item ID and the craft type that the add message carries. It sends
        /// the identity, job ID, count, IsInfinity and the item infos.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftEditCraftJob_None(NetworkWriter writer, NTS_BuildComponentCraftEditCraftJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
            writer.WritePackedUInt32((UInt32)value.Count);
            writer.Write(value.IsInfinity);
            _WriteArrayCraftItemInfo_EditCraftJob(writer, value.ItemInfos);
        }

        /// <summary>
        /// Reads the edit fields in writer order. The item infos use the shared craft item array
        /// reader.
        /// </summary>
        public static NTS_BuildComponentCraftEditCraftJob _ReadNTS_BuildComponentCraftEditCraftJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftEditCraftJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
                Count = (Int32)reader.ReadPackedUInt32(),
                IsInfinity = (bool)reader.ReadBoolean(),
                ItemInfos = _ReadArrayCraftItemInfo_None(reader),
            };
        }

        /// <summary>
        /// Swap names two job IDs on the same component, written and read in the order CraftJobID0,
        /// then CraftJobID1.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftSwapCraftJob_None(NetworkWriter writer, NTS_BuildComponentCraftSwapCraftJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID0);
            writer.WritePackedUInt32((UInt32)value.CraftJobID1);
        }

        public static NTS_BuildComponentCraftSwapCraftJob _ReadNTS_BuildComponentCraftSwapCraftJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftSwapCraftJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID0 = (Int32)reader.ReadPackedUInt32(),
                CraftJobID1 = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Cancel has the same two-field layout as delete: the identity, then the job ID.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftCancelCraftJob_None(NetworkWriter writer, NTS_BuildComponentCraftCancelCraftJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
        }

        public static NTS_BuildComponentCraftCancelCraftJob _ReadNTS_BuildComponentCraftCancelCraftJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftCancelCraftJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Switching the current job also sends the identity, then the job ID.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftSwitchCurrentJob_None(NetworkWriter writer, NTS_BuildComponentCraftSwitchCurrentJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
        }

        public static NTS_BuildComponentCraftSwitchCurrentJob _ReadNTS_BuildComponentCraftSwitchCurrentJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftSwitchCurrentJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// The invalid-action reply carries the component identity and an integer Reason, both
        /// packed.
        /// </summary>
        public static void _WriteNTS_BuildComponentCraftJobActionInvalid_None(NetworkWriter writer, NTS_BuildComponentCraftJobActionInvalid value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.Reason);
        }

        public static NTS_BuildComponentCraftJobActionInvalid _ReadNTS_BuildComponentCraftJobActionInvalid_None(NetworkReader reader)
        {
            return new NTS_BuildComponentCraftJobActionInvalid()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                Reason = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// A burn item info has the same layout as a craft item info: the packed item ID, then the
        /// packed type, which is read back as a byte.
        /// </summary>
        public static void _WriteBurnItemInfo_ResourceBurnInfo(NetworkWriter writer, ResourceBurnInfo.BurnItemInfo value)
        {
            writer.WritePackedUInt32((UInt32)value.ItemID);
            writer.WritePackedUInt32((UInt32)value.Type);
        }

        /// <summary>
        /// Writes a UInt16 count, then each burn item info. A null array is sent as zero and
        /// decoded as an empty array.
        /// </summary>
        public static void _WriteArrayBurnItemInfo_None(NetworkWriter writer, ResourceBurnInfo.BurnItemInfo[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteBurnItemInfo_ResourceBurnInfo(writer, value[i]);
            }
        }

        /// <summary>
        /// Add resource burn job: the identity, job ID, item ID and count, then two consecutive
        /// booleans IsInfinity and IsSpecial, then the burn item list. The reader reads the two
        /// flags in this same order, so swapping them on only one side silently exchanges their
        /// meanings.
        /// </summary>
        public static void _WriteNTS_BuildComponentRecouceBurnAddRBJob_None(NetworkWriter writer, NTS_BuildComponentRecouceBurnAddRBJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
            writer.WritePackedUInt32((UInt32)value.CraftItemID);
            writer.WritePackedUInt32((UInt32)value.Count);
            writer.Write(value.IsInfinity);
            writer.Write(value.IsSpecial);
            _WriteArrayBurnItemInfo_None(writer, value.ItemInfos);
        }

        /// <summary>
        /// Reads one burn item info, narrowing Type to a byte.
        /// </summary>
        public static ResourceBurnInfo.BurnItemInfo _ReadBurnItemInfo_ResourceBurnInfo(NetworkReader reader)
        {
            return new ResourceBurnInfo.BurnItemInfo()
            {
                ItemID = (Int32)reader.ReadPackedUInt32(),
                Type = (Byte)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Reads the count, then that many burn item infos. Both the add and the edit burn job
        /// readers use it.
        /// </summary>
        public static ResourceBurnInfo.BurnItemInfo[] _ReadArrayBurnItemInfo_None(NetworkReader reader)
        {
            Int32 iLen = reader.ReadUInt16();
            if (iLen == 0)
            {
                return new ResourceBurnInfo.BurnItemInfo[0];
            }
            ResourceBurnInfo.BurnItemInfo[] result = new ResourceBurnInfo.BurnItemInfo[iLen];
            for (int i = 0; i < iLen; i++)
            {
                result[i] = _ReadBurnItemInfo_ResourceBurnInfo(reader);
            }
            return result;
        }

        /// <summary>
        /// Reads the add burn job fields, with IsInfinity, then IsSpecial, as two ReadBoolean
        /// calls.
        /// </summary>
        public static NTS_BuildComponentRecouceBurnAddRBJob _ReadNTS_BuildComponentRecouceBurnAddRBJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentRecouceBurnAddRBJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
                CraftItemID = (Int32)reader.ReadPackedUInt32(),
                Count = (Int32)reader.ReadPackedUInt32(),
                IsInfinity = (bool)reader.ReadBoolean(),
                IsSpecial = (bool)reader.ReadBoolean(),
                ItemInfos = _ReadArrayBurnItemInfo_None(reader),
            };
        }

        /// <summary>
        /// Delete burn job sends the identity, then the burn job ID.
        /// </summary>
        public static void _WriteNTS_BuildComponentRecouceBurnDeleteRBJob_None(NetworkWriter writer, NTS_BuildComponentRecouceBurnDeleteRBJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.RecourceBurnJobID);
        }

        public static NTS_BuildComponentRecouceBurnDeleteRBJob _ReadNTS_BuildComponentRecouceBurnDeleteRBJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentRecouceBurnDeleteRBJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                RecourceBurnJobID = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Same layout as _WriteArrayBurnItemInfo_None, so the edit message decodes with
        /// _ReadArrayBurnItemInfo_None.
        /// </summary>
        public static void _WriteArrayBurnItemInfo_EditRBJob(NetworkWriter writer, ResourceBurnInfo.BurnItemInfo[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 num = (UInt16)value.Length;
            writer.Write(num);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteBurnItemInfo_ResourceBurnInfo(writer, value[i]);
            }
        }

        /// <summary>
        /// Edit burn job keeps the crafted item ID that the craft edit omits, but drops IsSpecial.
        /// Its layout therefore differs from the add burn job after IsInfinity.
        /// </summary>
        public static void _WriteNTS_BuildComponentRecouceBurnEditRBJob_None(NetworkWriter writer, NTS_BuildComponentRecouceBurnEditRBJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID);
            writer.WritePackedUInt32((UInt32)value.CraftItemID);
            writer.WritePackedUInt32((UInt32)value.Count);
            writer.Write(value.IsInfinity);
            _WriteArrayBurnItemInfo_EditRBJob(writer, value.ItemInfos);
        }

        /// <summary>
        /// Reads the edit burn job fields. After IsInfinity it goes straight to the burn item list,
        /// with no IsSpecial flag.
        /// </summary>
        public static NTS_BuildComponentRecouceBurnEditRBJob _ReadNTS_BuildComponentRecouceBurnEditRBJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentRecouceBurnEditRBJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID = (Int32)reader.ReadPackedUInt32(),
                CraftItemID = (Int32)reader.ReadPackedUInt32(),
                Count = (Int32)reader.ReadPackedUInt32(),
                IsInfinity = (bool)reader.ReadBoolean(),
                ItemInfos = _ReadArrayBurnItemInfo_None(reader),
            };
        }

        /// <summary>
        /// Swap burn jobs: the identity, then the two job IDs in order.
        /// </summary>
        public static void _WriteNTS_BuildComponentRecouceBurnSwapRBJob_None(NetworkWriter writer, NTS_BuildComponentRecouceBurnSwapRBJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.CraftJobID0);
            writer.WritePackedUInt32((UInt32)value.CraftJobID1);
        }

        public static NTS_BuildComponentRecouceBurnSwapRBJob _ReadNTS_BuildComponentRecouceBurnSwapRBJob_None(NetworkReader reader)
        {
            return new NTS_BuildComponentRecouceBurnSwapRBJob()
            {
                NTIdentityIDBuildComponent = (Int32)reader.ReadPackedUInt32(),
                CraftJobID0 = (Int32)reader.ReadPackedUInt32(),
                CraftJobID1 = (Int32)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Cancel burn job: the identity, then the burn job ID, the same layout as the delete burn
        /// job message.
        /// </summary>
        public static void _WriteNTS_BuildComponentRecouceBurnCancelRBJob_None(NetworkWriter writer, NTS_BuildComponentRecouceBurnCancelRBJob value)
        {
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((UInt32)value.RecourceBurnJobID);
        }
    }
}
