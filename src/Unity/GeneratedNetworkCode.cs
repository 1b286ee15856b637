/*
 * Serializes and deserializes AI-event and power-system messages with UNET's NetworkWriter and
 * NetworkReader, using one static write method and one static read method per message type. Each
 * writer emits its fields in a fixed order with no field tags or overall length, and the matching
 * reader must consume them in exactly that order, so the two always change together. Integers
 * travel as packed variable-length values, while floats, bools and vectors go at fixed size.
 * Arrays go as a UInt16 count followed by their elements. Composite messages call the helpers for
 * nested structs and arrays partway through their own field sequence, so one skipped or reordered
 * call misaligns every field after it.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// Writes the remove event with TimeStamp first, unlike most event writers here, which lead
        /// with EventID. Signed ints are cast to uint before packing. An ID of 7 stays short on the
        /// wire, while -1 becomes 4294967295 and takes the longest packed form, and the reader's
        /// cast back to int restores -1.
        /// </summary>
        public static void _WriteNTS_AIEventRemove_None(NetworkWriter writer, NTS_AIEventRemove value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.EventID);
            // ReasonID goes out through the 32-bit packed path even though the reader narrows it
            // back to byte, so small values cost little space.
            writer.WritePackedUInt32((uint)value.ReasonID);
            writer.WritePackedUInt32((uint)value.AIPlayerIDLogMsg);
            // The bool is written unpacked and is the last value in the payload, so it is the
            // final read in the matching reader.
            writer.Write(value.IsLogMsgRevenge);
        }

        /// <summary>
        /// Object-initializer assignments run top to bottom, so the order of these members is the
        /// order of the reads. It must stay identical to the write order in
        /// _WriteNTS_AIEventRemove_None: TimeStamp, three packed IDs, AIPlayerIDLogMsg, then the
        /// bool.
        /// </summary>
        public static NTS_AIEventRemove _ReadNTS_AIEventRemove_None(NetworkReader reader)
        {
            return new NTS_AIEventRemove
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                EventID = (int)reader.ReadPackedUInt32(),
                ReasonID = (byte)reader.ReadPackedUInt32(),
                AIPlayerIDLogMsg = (int)reader.ReadPackedUInt32(),
                IsLogMsgRevenge = reader.ReadBoolean()
            };
        }

        /// <summary>
        /// Writes one electrical-damage entry: a packed NTID followed by three fixed-size floats.
        /// The array writer below calls it once per element, and entries are laid back to back with
        /// no separator, so the reader relies on this exact four-field sequence to find the next
        /// entry.
        /// </summary>
        public static void _WriteNTS_AIEventBuildComponentElectricalDamageInfo_None(NetworkWriter writer, NTS_AIEventBuildComponentElectricalDamageInfo value)
        {
            writer.WritePackedUInt32((uint)value.NTID);
            writer.Write(value.CurrentHealth);
            writer.Write(value.OverpoweredTime);
            writer.Write(value.BatteryValue);
        }

        /// <summary>
        /// Writes a UInt16 element count and then each entry. A null array is written as count 0,
        /// which the array reader turns into an empty array, so the receiver never gets null and
        /// cannot tell null from empty.
        /// </summary>
        public static void _WriteArrayNTS_AIEventBuildComponentElectricalDamageInfo_None(NetworkWriter writer, NTS_AIEventBuildComponentElectricalDamageInfo[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            // The count is a UInt16, so the receiver reads it as a value from 0 to 65535 and reads
            // that many entries.
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            // No per-element length is written, so the size of each entry is known only from the
            // element reader's own field sequence.
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteNTS_AIEventBuildComponentElectricalDamageInfo_None(writer, value[i]);
            }
        }

        /// <summary>
        /// Writes one power-system change as a packed ID followed by a single bool State.
        /// </summary>
        public static void _WriteNTS_PowerSystemStateChange_None(NetworkWriter writer, NTS_PowerSystemStateChange value)
        {
            writer.WritePackedUInt32((uint)value.ID);
            writer.Write(value.State);
        }

        /// <summary>
        /// Uses the same count-then-elements layout as the damage-info array writer, so null and
        /// empty arrays both go out as a lone UInt16 zero.
        /// </summary>
        public static void _WriteArrayNTS_PowerSystemStateChange_None(NetworkWriter writer, NTS_PowerSystemStateChange[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteNTS_PowerSystemStateChange_None(writer, value[i]);
            }
        }

        /// <summary>
        /// Writes the batch timestamp before the change array.
        /// _ReadNTS_PowerSystemStateChanges_None reads the timestamp first and then lets the array
        /// reader consume the count and the entries.
        /// </summary>
        public static void _WriteNTS_PowerSystemStateChanges_None(NetworkWriter writer, NTS_PowerSystemStateChanges value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayNTS_PowerSystemStateChange_None(writer, value.NTS_PowerSystemStateChange);
        }

        /// <summary>
        /// Writes a lightning-strike event: scalar header fields, then the damage-info array, then
        /// a nested power-change batch, all inline. For example, a strike with two damage entries
        /// and one power change is laid out as header, count 2, two entries, batch timestamp, count
        /// 1, and one change entry.
        /// </summary>
        public static void _WriteNTS_AIEventLightingStrike_None(NetworkWriter writer, NTS_AIEventLightingStrike value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            // Seed is a signed int sent through the unsigned packed path, and the reader's cast
            // back to int round-trips any int value, including negatives.
            writer.WritePackedUInt32((uint)value.Seed);
            // Position is written as a fixed-size Vector3 and read back with ReadVector3, so it
            // does not benefit from packing.
            writer.Write(value.Position);
            writer.WritePackedUInt32((uint)value.EventID);
            // Type goes out as a packed uint32, and the reader narrows it back to byte.
            writer.WritePackedUInt32((uint)value.Type);
            _WriteArrayNTS_AIEventBuildComponentElectricalDamageInfo_None(writer,value.NTS_AIEventBuildComponentElectricalDamageInfos);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
        }

        /// <summary>
        /// Reads one damage entry in writer order. The (float) casts change nothing because
        /// ReadSingle already returns float, so the three values arrive exactly as sent.
        /// </summary>
        public static NTS_AIEventBuildComponentElectricalDamageInfo _ReadNTS_AIEventBuildComponentElectricalDamageInfo_None(NetworkReader reader)
        {
            return new NTS_AIEventBuildComponentElectricalDamageInfo
            {
                NTID = (int)reader.ReadPackedUInt32(),
                CurrentHealth = (float)reader.ReadSingle(),
                OverpoweredTime = (float)reader.ReadSingle(),
                BatteryValue = (float)reader.ReadSingle()
            };
        }

        /// <summary>
        /// Reads the UInt16 count into an int and then reads that many entries. A count of 0 yields
        /// a fresh empty array rather than null, so callers can iterate the result without a null
        /// check.
        /// </summary>
        public static NTS_AIEventBuildComponentElectricalDamageInfo[] _ReadArrayNTS_AIEventBuildComponentElectricalDamageInfo_None(NetworkReader reader)
        {
            int arraySize = reader.ReadUInt16();
            // This early return produces the same result the general path would for size 0; it
            // only skips the allocation-plus-loop path.
            if (arraySize == 0) { return new NTS_AIEventBuildComponentElectricalDamageInfo[0]; }
            var array = new NTS_AIEventBuildComponentElectricalDamageInfo[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                array[i] = _ReadNTS_AIEventBuildComponentElectricalDamageInfo_None(reader);
            }
            return array;
        }

        /// <summary>
        /// Reads a power change as the packed ID followed by the bool, mirroring
        /// _WriteNTS_PowerSystemStateChange_None.
        /// </summary>
        public static NTS_PowerSystemStateChange _ReadNTS_PowerSystemStateChange_None(NetworkReader reader)
        {
            return new NTS_PowerSystemStateChange
            {
                ID = (int)reader.ReadPackedUInt32(),
                State = (bool)reader.ReadBoolean()
            };
        }

        /// <summary>
        /// Mirrors the power-change array writer: reads a UInt16 count and then that many
        /// ID-and-bool pairs, returning an empty array for a count of 0.
        /// </summary>
        public static NTS_PowerSystemStateChange[] _ReadArrayNTS_PowerSystemStateChange_None(NetworkReader reader)
        {
            int arraySize = reader.ReadUInt16();
            if (arraySize == 0) { return new NTS_PowerSystemStateChange[0]; }
            var array = new NTS_PowerSystemStateChange[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                array[i] = _ReadNTS_PowerSystemStateChange_None(reader);
            }
            return array;
        }

        /// <summary>
        /// The timestamp must be read before the array because the writer placed it first.
        /// Reversing these two reads would take the timestamp's bytes as the array count.
        /// </summary>
        public static NTS_PowerSystemStateChanges _ReadNTS_PowerSystemStateChanges_None(NetworkReader reader)
        {
            return new NTS_PowerSystemStateChanges
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTS_PowerSystemStateChange = _ReadArrayNTS_PowerSystemStateChange_None(reader)
            };
        }

        /// <summary>
        /// Reads the strike in writer order. The damage-info array is read before the power-change
        /// batch because the writer placed it first, so both nested readers start at the right byte
        /// only in this sequence.
        /// </summary>
        public static NTS_AIEventLightingStrike _ReadNTS_AIEventLightingStrike_None(NetworkReader reader)
        {
            return new NTS_AIEventLightingStrike
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Seed = (int)reader.ReadPackedUInt32(),
                Position = (UnityEngine.Vector3)reader.ReadVector3(),
                EventID = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTS_AIEventBuildComponentElectricalDamageInfos = _ReadArrayNTS_AIEventBuildComponentElectricalDamageInfo_None(reader),
                NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader)
            };
        }

        /// <summary>
        /// Writes a colonist request with EventID and EventItemID ahead of TimeStamp. This order
        /// differs from the remove and lightning writers, so only
        /// _ReadNTS_AIEventColonistRequest_None decodes these bytes correctly.
        /// </summary>
        public static void _WriteNTS_AIEventColonistRequest_None(NetworkWriter writer, NTS_AIEventColonistRequest value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.EventItemID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            writer.WritePackedUInt32((uint)value.OwnerID);
        }

        /// <summary>
        /// Reads the six fields in the writer's order. Type is narrowed to byte and the rest are
        /// cast back to their signed types.
        /// </summary>
        public static NTS_AIEventColonistRequest _ReadNTS_AIEventColonistRequest_None(NetworkReader reader)
        {
            return new NTS_AIEventColonistRequest
            {
                EventID = (int)reader.ReadPackedUInt32(),
                EventItemID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array as a UInt16 count followed by each element packed as uint32.
        /// Negative IDs pass through the unsigned cast and are restored by the int cast in
        /// _ReadArrayInt32_None.
        /// </summary>
        public static void _WriteArrayInt32_None(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a breakdown event. The fixed-size float Time sits between the packed IDs and the
        /// ReferencedIDs array, and the reader expects it at exactly that position.
        /// </summary>
        public static void _WriteNTS_AIEventColonistBreakDown_None(NetworkWriter writer, NTS_AIEventColonistBreakDown value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.Write(value.Time);
            _WriteArrayInt32_None(writer, value.ReferencedIDs);
        }

        /// <summary>
        /// Serves as the only Int32 array reader here and decodes every Int32 array field,
        /// including those written by named variants such as _WriteArrayInt32_NpcPlayerGroupIDsA.
        /// This works because each of those writers produces the identical count-plus-packed-values
        /// layout, so a change to any one writer's format would break its pairing with this reader.
        /// </summary>
        public static int[] _ReadArrayInt32_None(NetworkReader reader)
        {
            int arraySize = reader.ReadUInt16();
            if (arraySize == 0) { return new int[0]; }
            var array = new int[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                // The packed uint32 is cast back to int, so a value written from -1 as 4294967295
                // reads as -1 again.
                array[i] = (int)reader.ReadPackedUInt32();
            }
            return array;
        }

        /// <summary>
        /// Reads the breakdown event in writer order, ending with the ReferencedIDs array after the
        /// float Time.
        /// </summary>
        public static NTS_AIEventColonistBreakDown _ReadNTS_AIEventColonistBreakDown_None(NetworkReader reader)
        {
            return new NTS_AIEventColonistBreakDown
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                Time = (float)reader.ReadSingle(),
                ReferencedIDs = _ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Produces byte-for-byte the same layout as _WriteArrayInt32_None; the name only marks
        /// which field it serves. The reader side decodes it with _ReadArrayInt32_None.
        /// </summary>
        public static void _WriteArrayInt32_NpcPlayerGroupIDsA(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Uses the same layout as the A variant. Because the two arrays are written back to back,
        /// the first array's count is what tells the reader where the second one begins.
        /// </summary>
        public static void _WriteArrayInt32_NpcPlayerGroupIDsB(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the NPC group event with two ID arrays and a trailing float Time. For example, A
        /// = {3, 4} with B = null is written as count 2, values 3 and 4, count 0, then Time, so the
        /// float is read only after both arrays are consumed.
        /// </summary>
        public static void _WriteNTS_AIEventNpcPlayerGroup_None(NetworkWriter writer, NTS_AIEventNpcPlayerGroup value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.EventItemID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.OwnerID);
            _WriteArrayInt32_NpcPlayerGroupIDsA(writer, value.NTIdentityIDsA);
            _WriteArrayInt32_NpcPlayerGroupIDsB(writer, value.NTIdentityIDsB);
            writer.Write(value.Time);
        }

        /// <summary>
        /// Reads both arrays with the shared Int32 array reader in A-then-B order, then reads the
        /// float. Swapping the two array reads would silently exchange the ID sets.
        /// </summary>
        public static NTS_AIEventNpcPlayerGroup _ReadNTS_AIEventNpcPlayerGroup_None(NetworkReader reader)
        {
            return new NTS_AIEventNpcPlayerGroup
            {
                EventID = (int)reader.ReadPackedUInt32(),
                EventItemID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsA = _ReadArrayInt32_None(reader),
                NTIdentityIDsB = _ReadArrayInt32_None(reader),
                Time = (float)reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes a game-over event as four packed scalars with no arrays or floats.
        /// </summary>
        public static void _WriteNTS_AIEventGameOver_None(NetworkWriter writer, NTS_AIEventGameOver value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.OwnerID);
        }

        /// <summary>
        /// Reads the four game-over scalars in the writer's order, narrowing Type to byte.
        /// </summary>
        public static NTS_AIEventGameOver _ReadNTS_AIEventGameOver_None(NetworkReader reader)
        {
            return new NTS_AIEventGameOver
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout; the default-event reader
        /// decodes it with _ReadArrayInt32_None.
        /// </summary>
        public static void _WriteArrayInt32_DefaultBuildComponentIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the default event. The build-component ID array sits between the packed IDs and
        /// the IsIgnoreAudioStart bool, so the bool is the last value read.
        /// </summary>
        public static void _WriteNTS_AIEventDefault_None(NetworkWriter writer, NTS_AIEventDefault value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.NTIdentityNpc);
            writer.WritePackedUInt32((uint)value.ItemAIEventID);
            _WriteArrayInt32_DefaultBuildComponentIDs(writer, value.NTIdentityIDsBuildComponent);
            writer.Write(value.IsIgnoreAudioStart);
        }

        /// <summary>
        /// Reads the default event in writer order, so the array reader must finish before the bool
        /// is read.
        /// </summary>
        public static NTS_AIEventDefault _ReadNTS_AIEventDefault_None(NetworkReader reader)
        {
            return new NTS_AIEventDefault
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityNpc = (int)reader.ReadPackedUInt32(),
                ItemAIEventID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsBuildComponent = _ReadArrayInt32_None(reader),
                IsIgnoreAudioStart = (bool)reader.ReadBoolean()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout, read back by
        /// _ReadArrayInt32_None.
        /// </summary>
        public static void _WriteArrayInt32_AnimalHerdAttackOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the herd-attack event. Its field sequence matches
        /// _WriteNTS_AIEventAnimalAttack_None, so equal values produce equal bytes for both types.
        /// The OwnerIDs array sits in the middle, ahead of two packed ints.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalHerdAttack_None(NetworkWriter writer, NTS_AIEventAnimalHerdAttack value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_AnimalHerdAttackOwnerIDs(writer, value.OwnerIDs);
            writer.WritePackedUInt32((uint)value.NTIdentityReferencedObject);
            writer.WritePackedUInt32((uint)value.MaxPlantsToDestroy);
        }

        /// <summary>
        /// Reads the herd attack in writer order: the OwnerIDs array first, then
        /// NTIdentityReferencedObject and MaxPlantsToDestroy.
        /// </summary>
        public static NTS_AIEventAnimalHerdAttack _ReadNTS_AIEventAnimalHerdAttack_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalHerdAttack
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                NTIdentityReferencedObject = (int)reader.ReadPackedUInt32(),
                MaxPlantsToDestroy = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for the
        /// animal-attack owners.
        /// </summary>
        public static void _WriteArrayInt32_AnimalAttackOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the animal-attack event with the same field order as the herd attack, with the
        /// owner array placed between AIControllerID and the two trailing packed ints.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalAttack_None(NetworkWriter writer, NTS_AIEventAnimalAttack value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_AnimalAttackOwnerIDs(writer, value.OwnerIDs);
            writer.WritePackedUInt32((uint)value.NTIdentityReferencedObject);
            writer.WritePackedUInt32((uint)value.MaxPlantsToDestroy);
        }

        /// <summary>
        /// Reads the animal attack in the same order its writer used.
        /// </summary>
        public static NTS_AIEventAnimalAttack _ReadNTS_AIEventAnimalAttack_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalAttack
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                NTIdentityReferencedObject = (int)reader.ReadPackedUInt32(),
                MaxPlantsToDestroy = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for the
        /// animal-defend owners.
        /// </summary>
        public static void _WriteArrayInt32_AnimalDefendOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the animal-defend event. It adds EventItemID after EventID and AIPlayerIDTarget
        /// before the owner array, and its only trailing field is NTIdentityReferencedObject.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalDefend_None(NetworkWriter writer, NTS_AIEventAnimalDefend value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.EventItemID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            writer.WritePackedUInt32((uint)value.AIPlayerIDTarget);
            _WriteArrayInt32_AnimalDefendOwnerIDs(writer, value.OwnerIDs);
            writer.WritePackedUInt32((uint)value.NTIdentityReferencedObject);
        }

        /// <summary>
        /// Reads the defend event in writer order: EventItemID second, then AIPlayerIDTarget, then
        /// the owner array.
        /// </summary>
        public static NTS_AIEventAnimalDefend _ReadNTS_AIEventAnimalDefend_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalDefend
            {
                EventID = (int)reader.ReadPackedUInt32(),
                EventItemID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                NTIdentityReferencedObject = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for the nest owners.
        /// </summary>
        public static void _WriteArrayInt32_AnimalNestOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the nest event with the owner array followed by a fixed-size float Time as the
        /// final value.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalNest_None(NetworkWriter writer, NTS_AIEventAnimalNest value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_AnimalNestOwnerIDs(writer, value.OwnerIDs);
            writer.Write(value.Time);
        }

        /// <summary>
        /// Reads the nest event and ends with ReadSingle, matching the float the writer placed
        /// last.
        /// </summary>
        public static NTS_AIEventAnimalNest _ReadNTS_AIEventAnimalNest_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalNest
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                Time = (float)reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for AttackCreatures.
        /// </summary>
        public static void _WriteArrayInt32_AnimalNestAttackCreatures(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the nest-attack event with a single packed OwnerID before the AttackCreatures
        /// array, which ends the payload.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalNestAttack_None(NetworkWriter writer, NTS_AIEventAnimalNestAttack value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            writer.WritePackedUInt32((uint)value.OwnerID);
            _WriteArrayInt32_AnimalNestAttackCreatures(writer, value.AttackCreatures);
        }

        /// <summary>
        /// Reads the nest attack in writer order, ending with the creature array.
        /// </summary>
        public static NTS_AIEventAnimalNestAttack _ReadNTS_AIEventAnimalNestAttack_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalNestAttack
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                AttackCreatures = _ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for DefendCreatures.
        /// </summary>
        public static void _WriteArrayInt32_AnimalNestDefendCreatures(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the nest-defend event. It carries no owner field, so the DefendCreatures array
        /// comes right after AIControllerID.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalNestDefend_None(NetworkWriter writer, NTS_AIEventAnimalNestDefend value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_AnimalNestDefendCreatures(writer, value.DefendCreatures);
        }

        /// <summary>
        /// Reads the nest defend in writer order, ending with the creature array.
        /// </summary>
        public static NTS_AIEventAnimalNestDefend _ReadNTS_AIEventAnimalNestDefend_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalNestDefend
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                DefendCreatures = _ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes the final nest attack as six packed scalars, with ItemEventID second and no
        /// arrays.
        /// </summary>
        public static void _WriteNTS_AIEventAnimalNestAttackFinal_None(NetworkWriter writer, NTS_AIEventAnimalNestAttackFinal value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.ItemEventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            writer.WritePackedUInt32((uint)value.OwnerID);
        }

        /// <summary>
        /// Reads the six scalars in writer order, with ItemEventID before TimeStamp.
        /// </summary>
        public static NTS_AIEventAnimalNestAttackFinal _ReadNTS_AIEventAnimalNestAttackFinal_None(NetworkReader reader)
        {
            return new NTS_AIEventAnimalNestAttackFinal
            {
                EventID = (int)reader.ReadPackedUInt32(),
                ItemEventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for the
        /// attack-prepare owners.
        /// </summary>
        public static void _WriteArrayInt32_EnemyAttackPrepareOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the attack-prepare event, with the owner array followed by a fixed-size float
        /// Time as the last value.
        /// </summary>
        public static void _WriteNTS_AIEventEnemyAttackPrepare_None(NetworkWriter writer, NTS_AIEventEnemyAttackPrepare value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.ItemEventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_EnemyAttackPrepareOwnerIDs(writer, value.OwnerIDs);
            writer.Write(value.Time);
        }

        /// <summary>
        /// Reads attack-prepare in writer order; the float is read only after the owner array has
        /// been consumed.
        /// </summary>
        public static NTS_AIEventEnemyAttackPrepare _ReadNTS_AIEventEnemyAttackPrepare_None(NetworkReader reader)
        {
            return new NTS_AIEventEnemyAttackPrepare
            {
                EventID = (int)reader.ReadPackedUInt32(),
                ItemEventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                Time = (float)reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout used for the enemy-attack
        /// owners.
        /// </summary>
        public static void _WriteArrayInt32_EnemyAttackOwnerIDs(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes an Int32 array with the common count-plus-packed layout. In the enemy-attack
        /// message it is the second array, written after IsDirect.
        /// </summary>
        public static void _WriteArrayInt32_EnemyAttackOpenInstantPlayers(NetworkWriter writer, Int32[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the enemy-attack event with two Int32 arrays separated by the IsDirect bool.
        /// IsOpenInstantPlayers is an Int32 array here, not a bool, and is the last value in the
        /// payload.
        /// </summary>
        public static void _WriteNTS_AIEventEnemyAttack_None(NetworkWriter writer, NTS_AIEventEnemyAttack value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.ItemEventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.AIControllerID);
            _WriteArrayInt32_EnemyAttackOwnerIDs(writer, value.OwnerIDs);
            writer.Write(value.IsDirect);
            _WriteArrayInt32_EnemyAttackOpenInstantPlayers(writer, value.IsOpenInstantPlayers);
        }

        /// <summary>
        /// Reads the enemy attack in writer order: first array, then the bool, then the second
        /// array, each using the shared Int32 array reader.
        /// </summary>
        public static NTS_AIEventEnemyAttack _ReadNTS_AIEventEnemyAttack_None(NetworkReader reader)
        {
            return new NTS_AIEventEnemyAttack
            {
                EventID = (int)reader.ReadPackedUInt32(),
                ItemEventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                OwnerIDs = _ReadArrayInt32_None(reader),
                IsDirect = (bool)reader.ReadBoolean(),
                IsOpenInstantPlayers = _ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes an interaction event as six packed scalars: EventID, TimeStamp, Type, OwnerID and
        /// the two NPC identities.
        /// </summary>
        public static void _WriteNTS_AIEventInteraction_None(NetworkWriter writer, NTS_AIEventInteraction value)
        {
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.NTIdentityNpcInteractor);
            writer.WritePackedUInt32((uint)value.NTIdentityNpcTarget);
        }

        /// <summary>
        /// Reads the six interaction scalars in writer order, narrowing Type to byte.
        /// </summary>
        public static NTS_AIEventInteraction _ReadNTS_AIEventInteraction_None(NetworkReader reader)
        {
            return new NTS_AIEventInteraction
            {
                EventID = (int)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityNpcInteractor = (int)reader.ReadPackedUInt32(),
                NTIdentityNpcTarget = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a skill-sync record as three packed values with no length prefix. It is embedded
        /// inline at the end of the interaction-action payload.
        /// </summary>
        public static void _WriteNTS_NpcSkillSyncInfo_None(NetworkWriter writer, NTS_NpcSkillSyncInfo value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.Value);
        }

        /// <summary>
        /// Writes an interaction action with TimeStamp first, then packed IDs and action fields,
        /// two bools, four action IDs, and finally the nested skill-sync record, whose three packed
        /// fields are the last bytes of the message.
        /// </summary>
        public static void _WriteNTS_AIEventInteractionAction_None(NetworkWriter writer, NTS_AIEventInteractionAction value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.EventID);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.ActionType);
            writer.WritePackedUInt32((uint)value.ActionValue);
            // NotChangeWFSV and IsInvalid are written as two consecutive unpacked bools between
            // the packed action fields, so a reader must take them in this order.
            writer.Write(value.NotChangeWFSV);
            writer.Write(value.IsInvalid);
            writer.WritePackedUInt32((uint)value.ActionID0);
            writer.WritePackedUInt32((uint)value.ActionID1);
            writer.WritePackedUInt32((uint)value.ActionID2);
            writer.WritePackedUInt32((uint)value.ActionID3);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        /// <summary>
        /// Reads a skill-sync record in writer order. Type is narrowed to byte, and Value comes
        /// back as an int through the same unsigned round trip as the IDs.
        /// </summary>
        public static NTS_NpcSkillSyncInfo _ReadNTS_NpcSkillSyncInfo_None(NetworkReader reader)
        {
            return new NTS_NpcSkillSyncInfo
            {
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                Value = (int)reader.ReadPackedUInt32()
            };
        }
    }
}
