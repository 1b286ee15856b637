/*
 * Serializes network message structs for combat fuel and flamethrower state, radiation shocks,
 * projectile placement, building-structure and object destruction, item-container spawn, change,
 * respawn and takeover, terrain-map settings and NPC clothing, using Unity's NetworkWriter and
 * NetworkReader. A writer emits fields in a fixed order, and its paired reader rebuilds the struct
 * by consuming them in that same order, so the two must be edited together or every later field
 * shifts. Arrays go out as a 16-bit count followed by each element, and nested structs are written
 * inline by calling their own writer at their position. Integers mostly use the packed
 * variable-length encoding, while floats, booleans, vectors, quaternions and strings use the fixed
 * writers.
 */
using System;
using UnityEngine.Networking;
using UnityEngine;
namespace Unity
{
    public partial class GeneratedNetworkCode
    {
        
        // NTS_CombatSetNpcAmmoUseControllerFuelInfo._WriteNTS_CombatSetNpcAmmoUseControllerFuelInfo_None
        public static void _WriteNTS_CombatSetNpcAmmoUseControllerFuelInfo_None(NetworkWriter writer, NTS_CombatSetNpcAmmoUseControllerFuelInfo value)
        {
            // TimeStamp is cast to ulong for the packed 64-bit encoding, and the reader's cast
            // back to long restores the same bits, so a negative value still round-trips but takes
            // the longest packed form.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            // The int identity is reinterpreted as uint for packing, and the reader's (int) cast
            // restores the bits, so -1 is written as 4294967295 and comes back as -1.
            writer.WritePackedUInt32((uint)value.NTIdentityNpc);
            // IsActive and CurrentValue use the fixed-size writers, matching ReadBoolean and
            // ReadSingle in the reader, and must stay after the identity in this order.
            writer.Write(value.IsActive);
            writer.Write(value.CurrentValue);
        }

        // NTS_CombatSetNpcAmmoUseControllerFuelInfo._ReadNTS_CombatSetNpcAmmoUseControllerFuelInfo_None
        public static NTS_CombatSetNpcAmmoUseControllerFuelInfo _ReadNTS_CombatSetNpcAmmoUseControllerFuelInfo_None(NetworkReader reader)
        {
            // Object-initializer assignments run top to bottom, so the reads happen in the
            // writer's order: timestamp, identity, flag, then the float.
            return new NTS_CombatSetNpcAmmoUseControllerFuelInfo()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTIdentityNpc = (int)reader.ReadPackedUInt32()
        ,IsActive = reader.ReadBoolean()
        ,CurrentValue = reader.ReadSingle()
        };
        }
        // NTS_CombatFlamethrowerEmpty._WriteNTS_CombatFlamethrowerEmpty_None
        public static void _WriteNTS_CombatFlamethrowerEmpty_None(NetworkWriter writer, NTS_CombatFlamethrowerEmpty value)
        {
            // The message carries only the identity, so its whole payload is one packed integer.
            writer.WritePackedUInt32((uint)value.NTIdentityNpc);
        }

        // NTS_CombatFlamethrowerEmpty._ReadNTS_CombatFlamethrowerEmpty_None
        public static NTS_CombatFlamethrowerEmpty _ReadNTS_CombatFlamethrowerEmpty_None(NetworkReader reader)
        {
            // Reads back the single packed identity that the flamethrower writer emits.
            return new NTS_CombatFlamethrowerEmpty()
            {
        NTIdentityNpc = (int)reader.ReadPackedUInt32()
        };
        }
        // NTS_RadiationShockSingleInfo._WriteNTS_RadiationShockSingleInfo_None
        public static void _WriteNTS_RadiationShockSingleInfo_None(NetworkWriter writer, NTS_RadiationShockSingleInfo value)
        {
            // Each entry is one packed identity followed by two fixed-width floats, in the order
            // the element reader consumes them.
            writer.WritePackedUInt32((uint)value.NTIdentityIDObject);
            writer.Write(value.CurrentHealth);
            writer.Write(value.OverpoweredTime);
        }

        // NTS_RadiationShockSingleInfo[]._WriteArrayNTS_RadiationShockSingleInfo_None
        public static void _WriteArrayNTS_RadiationShockSingleInfo_None(NetworkWriter writer, NTS_RadiationShockSingleInfo[] value)
        {
            // A null array is written as count 0, the same as an empty one, so the reader rebuilds
            // it as an empty array rather than null.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The reader takes this count as a 16-bit value, so the array must hold at most 65535
            // entries for the count to agree with the elements written below.
            ushort count = (ushort)value.Length;
            writer.Write(count);

            // Elements are written back to back with no per-element length, so the reader finds
            // each boundary only by decoding every field in turn.
            for (ushort i = 0; i < value.Length; i++)
            {
                _WriteNTS_RadiationShockSingleInfo_None(writer, value[i]);
            }
        }

        // NTS_RadiationShock._WriteNTS_RadiationShock_None
        public static void _WriteNTS_RadiationShock_None(NetworkWriter writer, NTS_RadiationShock value)
        {
            // The shock header is the timestamp, then Type as a packed integer, which the reader
            // narrows with a byte cast.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            // The entries array sits between Type and IsLast, so the reader must consume its count
            // and all elements before it reaches the IsLast flag.
            _WriteArrayNTS_RadiationShockSingleInfo_None(writer, value.NTS_RadiationShockSingleInfos);
            writer.Write(value.IsLast);
            // Power-system changes are written last by their own writer, and the reader calls the
            // matching reader at the same position, so any new field must be added after it on
            // both sides.
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
        }

        // NTS_RadiationShockSingleInfo._ReadNTS_RadiationShockSingleInfo_None
        public static NTS_RadiationShockSingleInfo _ReadNTS_RadiationShockSingleInfo_None(NetworkReader reader)
        {
            // Decodes one shock entry: a packed identity, then CurrentHealth, then
            // OverpoweredTime, as the element writer laid them out.
            return new NTS_RadiationShockSingleInfo()
            {
        NTIdentityIDObject = (int)reader.ReadPackedUInt32()
        ,CurrentHealth = reader.ReadSingle()
        ,OverpoweredTime = reader.ReadSingle()
        };
        }
        // NTS_RadiationShockSingleInfo[]._ReadArrayNTS_RadiationShockSingleInfo_None
        public static NTS_RadiationShockSingleInfo[] _ReadArrayNTS_RadiationShockSingleInfo_None(NetworkReader reader)
        {
            // The count is read as two bytes, mirroring the ushort written by the array writer.
            int count = (int)reader.ReadUInt16();
            // Zero returns a fresh empty array, which is also how a null array from the writer
            // comes back.
            if (count == 0)
                return new NTS_RadiationShockSingleInfo[0];
            // The array is sized from the count and then filled one element per slot in stream
            // order; for example, a count of 3 consumes three packed identities and six floats.
            NTS_RadiationShockSingleInfo[] returnValue = new NTS_RadiationShockSingleInfo[count];

            for (int i = 0; i < count; i++)
            {
                returnValue[i] = _ReadNTS_RadiationShockSingleInfo_None(reader);
            }

            return returnValue;
        }
        // NTS_RadiationShock._ReadNTS_RadiationShock_None
        public static NTS_RadiationShock _ReadNTS_RadiationShock_None(NetworkReader reader)
        {
            // Each field is read in the writer's order, and the nested array and power-change
            // reads advance the stream by however many bytes those parts take.
            return new NTS_RadiationShock()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,Type = (byte)reader.ReadPackedUInt32()
        ,NTS_RadiationShockSingleInfos = _ReadArrayNTS_RadiationShockSingleInfo_None(reader)
        ,IsLast = reader.ReadBoolean()
        ,NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader)
        };
        }
        // NTS_CombatPOProjectileStay._WriteNTS_CombatPOProjectileStay_None
        public static void _WriteNTS_CombatPOProjectileStay_None(NetworkWriter writer, NTS_CombatPOProjectileStay value)
        {
            // The projectile record has a packed timestamp and item ID, then fixed-width position
            // and rotation.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.ItemID);
            // Position is written as three floats and Rotation as four floats, matching
            // ReadVector3 and ReadQuaternion in the reader.
            writer.Write(value.Position);
            writer.Write(value.Rotation);
        }

        // NTS_CombatPOProjectileStay._ReadNTS_CombatPOProjectileStay_None
        public static NTS_CombatPOProjectileStay _ReadNTS_CombatPOProjectileStay_None(NetworkReader reader)
        {
            // Rebuilds the projectile record from timestamp, item ID, position and rotation, in
            // that order.
            return new NTS_CombatPOProjectileStay()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,ItemID = (int)reader.ReadPackedUInt32()
        ,Position = reader.ReadVector3()
        ,Rotation = reader.ReadQuaternion()
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None1(NetworkWriter writer, int[] value)
        {
            // Writes an int array as a ushort count followed by each value as a packed integer, so
            // a null or empty array produces only a zero count.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                // Each int is reinterpreted as uint before packing, so a small non-negative ID
                // such as 5 takes one byte, while a negative value takes the longest packed form.
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None2(NetworkWriter writer, int[] value)
        {
            // Has the same body as _WriteArrayInt32_None1 and produces identical bytes, so its
            // output matches the _ReadArrayInt32_None calls in the readers.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None3(NetworkWriter writer, int[] value)
        {
            // The DestroyE writer uses this variant for its identity list, and the DestroyE reader
            // decodes that position with _ReadArrayInt32_None.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_BuildComponentDamageWT._WriteNTS_BuildComponentDamageWT_None
        public static void _WriteNTS_BuildComponentDamageWT_None(NetworkWriter writer, NTS_BuildComponentDamageWT value)
        {
            // A damaged component is a packed identity followed by its health as a fixed-width
            // float.
            writer.WritePackedUInt32((uint)value.NTIdentityIDObject);
            writer.Write(value.CurrentHealth);
        }

        // NTS_BuildComponentDamageWT[]._WriteArrayNTS_BuildComponentDamageWT_None
        public static void _WriteArrayNTS_BuildComponentDamageWT_None(NetworkWriter writer, NTS_BuildComponentDamageWT[] value)
        {
            // A null or empty component list becomes a zero count, and the reader turns it into an
            // empty array.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                _WriteNTS_BuildComponentDamageWT_None(writer, value[i]);
            }
        }

        // NTS_BUILDSTRUCTURE_DestroyE._WriteNTS_BUILDSTRUCTURE_DestroyE_None
        public static void _WriteNTS_BUILDSTRUCTURE_DestroyE_None(NetworkWriter writer, NTS_BUILDSTRUCTURE_DestroyE value)
        {
            // Fields go out as timestamp, damage dealer, explosion position, effect ID, initiating
            // client identity, identity list, damaged-component list and power changes, then three
            // small counters, and the reader mirrors this order exactly.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDDamageDealer);
            // The explosion position is three fixed floats, placed between two packed integers.
            writer.Write(value.ExplosionPosition);
            writer.WritePackedUInt32((uint)value.ExplosionEffectID);
            writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
            // The identity list and the component list each carry their own 16-bit count, so an
            // empty list still costs two bytes.
            _WriteArrayInt32_None3(writer, value.NTIdentidyIDs);
            _WriteArrayNTS_BuildComponentDamageWT_None(writer, value.NTS_BuildComponentDamageWTs);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
            // The reader narrows MaxLengthDestroyed and MaxLengthDamaged to short and PartIndex to
            // byte, keeping only the low 16 or 8 bits; a value of -1 is packed as 4294967295 and
            // the short cast turns it back into -1.
            writer.WritePackedUInt32((uint)value.MaxLengthDestroyed);
            writer.WritePackedUInt32((uint)value.MaxLengthDamaged);
            writer.WritePackedUInt32((uint)value.PartIndex);
        }

        // NTS_BuildComponentDamageWT._ReadNTS_BuildComponentDamageWT_None
        public static NTS_BuildComponentDamageWT _ReadNTS_BuildComponentDamageWT_None(NetworkReader reader)
        {
            // Reads the packed identity, then the float health, in the same order the element
            // writer used.
            return new NTS_BuildComponentDamageWT()
            {
        NTIdentityIDObject = (int)reader.ReadPackedUInt32()
        ,CurrentHealth = reader.ReadSingle()
        };
        }
        // NTS_BuildComponentDamageWT[]._ReadArrayNTS_BuildComponentDamageWT_None
        public static NTS_BuildComponentDamageWT[] _ReadArrayNTS_BuildComponentDamageWT_None(NetworkReader reader)
        {
            // The 16-bit count is the same prefix that the component-list writer emits.
            int count = (int)reader.ReadUInt16();
            // A zero count, whether from an empty or a null list, yields a new empty array.
            if (count == 0)
                return new NTS_BuildComponentDamageWT[0];
            // Each slot is filled by decoding one component record from the current stream
            // position.
            NTS_BuildComponentDamageWT[] returnValue = new NTS_BuildComponentDamageWT[count];

            for (int i = 0; i < count; i++)
            {
                returnValue[i] = _ReadNTS_BuildComponentDamageWT_None(reader);
            }

            return returnValue;
        }
        // NTS_BUILDSTRUCTURE_DestroyE._ReadNTS_BUILDSTRUCTURE_DestroyE_None
        public static NTS_BUILDSTRUCTURE_DestroyE _ReadNTS_BUILDSTRUCTURE_DestroyE_None(NetworkReader reader)
        {
            // Reads the fields in the DestroyE writer's order, so the nested identity-list,
            // component-list and power-change reads must each consume exactly what their writers
            // produced before the counters are read.
            return new NTS_BUILDSTRUCTURE_DestroyE()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTIdentityIDDamageDealer = (int)reader.ReadPackedUInt32()
        ,ExplosionPosition = reader.ReadVector3()
        ,ExplosionEffectID = (int)reader.ReadPackedUInt32()
        ,NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        ,NTS_BuildComponentDamageWTs = _ReadArrayNTS_BuildComponentDamageWT_None(reader)
        ,NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader)
        ,MaxLengthDestroyed = (short)reader.ReadPackedUInt32()
        ,MaxLengthDamaged = (short)reader.ReadPackedUInt32()
        ,PartIndex = (byte)reader.ReadPackedUInt32()
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None4(NetworkWriter writer, int[] value)
        {
            // The DestroyN writer uses this variant for its identity list, with the same
            // count-then-packed-values format.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_BUILDSTRUCTURE_DestroyN._WriteNTS_BUILDSTRUCTURE_DestroyN_None
        public static void _WriteNTS_BUILDSTRUCTURE_DestroyN_None(NetworkWriter writer, NTS_BUILDSTRUCTURE_DestroyN value)
        {
            // Unlike DestroyE, Type follows the timestamp directly, and there is no explosion
            // position or component-damage list.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.NTIdentityIDDamageDealer);
            writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
            _WriteArrayInt32_None4(writer, value.NTIdentidyIDs);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
            // The reader narrows MaxLength to short and MaxParts and PartIndex to byte, so these
            // values must stay within those ranges to come back unchanged.
            writer.WritePackedUInt32((uint)value.MaxLength);
            writer.WritePackedUInt32((uint)value.MaxParts);
            writer.WritePackedUInt32((uint)value.PartIndex);
        }

        // NTS_BUILDSTRUCTURE_DestroyN._ReadNTS_BUILDSTRUCTURE_DestroyN_None
        public static NTS_BUILDSTRUCTURE_DestroyN _ReadNTS_BUILDSTRUCTURE_DestroyN_None(NetworkReader reader)
        {
            // Decodes the DestroyN fields in the writer's order, narrowing Type, MaxParts and
            // PartIndex to byte and MaxLength to short.
            return new NTS_BUILDSTRUCTURE_DestroyN()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,Type = (byte)reader.ReadPackedUInt32()
        ,NTIdentityIDDamageDealer = (int)reader.ReadPackedUInt32()
        ,NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        ,NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader)
        ,MaxLength = (short)reader.ReadPackedUInt32()
        ,MaxParts = (byte)reader.ReadPackedUInt32()
        ,PartIndex = (byte)reader.ReadPackedUInt32()
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None5(NetworkWriter writer, int[] value)
        {
            // The DestroyS writer uses this variant for its identity list, with the same
            // count-then-packed-values format.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_BUILDSTRUCTURE_DestroyS._WriteNTS_BUILDSTRUCTURE_DestroyS_None
        public static void _WriteNTS_BUILDSTRUCTURE_DestroyS_None(NetworkWriter writer, NTS_BUILDSTRUCTURE_DestroyS value)
        {
            // Type and SoundType are both packed and read back as bytes, followed by the
            // initiating client identity and the identity list.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.SoundType);
            writer.WritePackedUInt32((uint)value.NTIdentiyIDInitCLIENT);
            _WriteArrayInt32_None5(writer, value.NTIdentidyIDs);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
            // The reader decodes the power changes before the NPC skill info, so these two calls
            // cannot be swapped on one side only.
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        // NTS_BUILDSTRUCTURE_DestroyS._ReadNTS_BUILDSTRUCTURE_DestroyS_None
        public static NTS_BUILDSTRUCTURE_DestroyS _ReadNTS_BUILDSTRUCTURE_DestroyS_None(NetworkReader reader)
        {
            // Reads the two byte-sized type fields, the client identity, the identity list and the
            // two nested records, in the writer's order.
            return new NTS_BUILDSTRUCTURE_DestroyS()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,Type = (byte)reader.ReadPackedUInt32()
        ,SoundType = (byte)reader.ReadPackedUInt32()
        ,NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        ,NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader)
        ,NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader)
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None6(NetworkWriter writer, int[] value)
        {
            // The DestroyByNTIdentidyIDs writer uses this variant, so its output must match what
            // _ReadArrayInt32_None expects.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_DestroyByNTIdentidyIDs._WriteNTS_DestroyByNTIdentidyIDs_None
        public static void _WriteNTS_DestroyByNTIdentidyIDs_None(NetworkWriter writer, NTS_DestroyByNTIdentidyIDs value)
        {
            // The message is only a timestamp and an identity list, so a null or empty list leaves
            // a two-byte zero count after the timestamp.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayInt32_None6(writer, value.NTIdentidyIDs);
        }

        // NTS_DestroyByNTIdentidyIDs._ReadNTS_DestroyByNTIdentidyIDs_None
        public static NTS_DestroyByNTIdentidyIDs _ReadNTS_DestroyByNTIdentidyIDs_None(NetworkReader reader)
        {
            // Reads the timestamp, then the identity list.
            return new NTS_DestroyByNTIdentidyIDs()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None7(NetworkWriter writer, int[] value)
        {
            // The variant used by the destroy-with-NPC-skill writer, with the same format as the
            // other int-array writers.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_DestroyByNTIdentidyIDWithNpcSkill._WriteNTS_DestroyByNTIdentidyIDWithNpcSkill_None
        public static void _WriteNTS_DestroyByNTIdentidyIDWithNpcSkill_None(NetworkWriter writer, NTS_DestroyByNTIdentidyIDWithNpcSkill value)
        {
            // Same layout as the plain destroy-by-identity message, with the NPC skill sync record
            // appended after the identity list.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayInt32_None7(writer, value.NTIdentidyIDs);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        // NTS_DestroyByNTIdentidyIDWithNpcSkill._ReadNTS_DestroyByNTIdentidyIDWithNpcSkill_None
        public static NTS_DestroyByNTIdentidyIDWithNpcSkill _ReadNTS_DestroyByNTIdentidyIDWithNpcSkill_None(NetworkReader reader)
        {
            // The skill record is read last, after the identity list has consumed its count and
            // values.
            return new NTS_DestroyByNTIdentidyIDWithNpcSkill()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        ,NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader)
        };
        }
        // NTS_ItemContainerOverTake._WriteNTS_ItemContainerOverTake_None
        public static void _WriteNTS_ItemContainerOverTake_None(NetworkWriter writer, NTS_ItemContainerOverTake value)
        {
            // The takeover message has no timestamp: it is two packed identities, a one-byte
            // validity flag, then TypeInvalid, which the reader narrows to byte.
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.NTIdentidyItemContainer);
            writer.Write(value.IsValid);
            writer.WritePackedUInt32((uint)value.TypeInvalid);
        }

        // NTS_ItemContainerOverTake._ReadNTS_ItemContainerOverTake_None
        public static NTS_ItemContainerOverTake _ReadNTS_ItemContainerOverTake_None(NetworkReader reader)
        {
            // Reads OwnerID, the container identity, IsValid and TypeInvalid in the writer's
            // order.
            return new NTS_ItemContainerOverTake()
            {
        OwnerID = (int)reader.ReadPackedUInt32()
        ,NTIdentidyItemContainer = (int)reader.ReadPackedUInt32()
        ,IsValid = reader.ReadBoolean()
        ,TypeInvalid = (byte)reader.ReadPackedUInt32()
        };
        }
        // NTS_ItemContainer._WriteNTS_ItemContainer_None
        public static void _WriteNTS_ItemContainer_None(NetworkWriter writer, NTS_ItemContainer value)
        {
            // A container is its nested identity record, then its item-unit record, then a packed
            // terrain-block number, so the two nested writers decide how many bytes come before
            // TerrainBlock.
            _WriteNTS_NTIdentity_None(writer, value.NTS_NTIdentity);
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnit);
            writer.WritePackedUInt32((uint)value.TerrainBlock);
        }

        // NTS_ItemContainer[]._WriteArrayNTS_ItemContainer_None
        public static void _WriteArrayNTS_ItemContainer_None(NetworkWriter writer, NTS_ItemContainer[] value)
        {
            // A null container list is sent as count 0 and arrives as an empty array.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                // Each element carries both nested records in full, so a spawn message grows by
                // their combined size for every container.
                _WriteNTS_ItemContainer_None(writer, value[i]);
            }
        }

        // NTS_ItemContainersSpawn._WriteNTS_ItemContainersSpawn_None
        public static void _WriteNTS_ItemContainersSpawn_None(NetworkWriter writer, NTS_ItemContainersSpawn value)
        {
            // A spawn message is the timestamp followed by the container list.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayNTS_ItemContainer_None(writer, value.NTS_ItemContainer);
        }

        // NTS_ItemContainer._ReadNTS_ItemContainer_None
        public static NTS_ItemContainer _ReadNTS_ItemContainer_None(NetworkReader reader)
        {
            // Reads the nested identity record, then the item-unit record, then the terrain block,
            // matching the container writer.
            return new NTS_ItemContainer()
            {
        NTS_NTIdentity = _ReadNTS_NTIdentity_None(reader)
        ,NTS_ItemUnit = _ReadNTS_ItemUnitResource_None(reader)
        ,TerrainBlock = (int)reader.ReadPackedUInt32()
        };
        }
        // NTS_ItemContainer[]._ReadArrayNTS_ItemContainer_None
        public static NTS_ItemContainer[] _ReadArrayNTS_ItemContainer_None(NetworkReader reader)
        {
            // The 16-bit container count written by the array writer.
            int count = (int)reader.ReadUInt16();
            // An empty array is returned for zero, so callers never see null from this path.
            if (count == 0)
                return new NTS_ItemContainer[0];
            NTS_ItemContainer[] returnValue = new NTS_ItemContainer[count];

            for (int i = 0; i < count; i++)
            {
                // Each container is decoded in full before the next begins, because elements have
                // no length prefix.
                returnValue[i] = _ReadNTS_ItemContainer_None(reader);
            }

            return returnValue;
        }
        // NTS_ItemContainersSpawn._ReadNTS_ItemContainersSpawn_None
        public static NTS_ItemContainersSpawn _ReadNTS_ItemContainersSpawn_None(NetworkReader reader)
        {
            // Reads the timestamp, then the container list.
            return new NTS_ItemContainersSpawn()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTS_ItemContainer = _ReadArrayNTS_ItemContainer_None(reader)
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None8(NetworkWriter writer, int[] value)
        {
            // The ItemContainersDestroy writer uses this variant for its identity list.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_ItemContainersDestroy._WriteNTS_ItemContainersDestroy_None
        public static void _WriteNTS_ItemContainersDestroy_None(NetworkWriter writer, NTS_ItemContainersDestroy value)
        {
            // Reason follows the identity list and is read back as a byte, so it can only be
            // decoded after the whole list has been consumed.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayInt32_None8(writer, value.NTIdentidyIDs);
            writer.WritePackedUInt32((uint)value.Reason);
        }

        // NTS_ItemContainersDestroy._ReadNTS_ItemContainersDestroy_None
        public static NTS_ItemContainersDestroy _ReadNTS_ItemContainersDestroy_None(NetworkReader reader)
        {
            return new NTS_ItemContainersDestroy()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTIdentidyIDs = _ReadArrayInt32_None(reader)
        ,Reason = (byte)reader.ReadPackedUInt32()
        };
        }
        // NTS_ItemContainerChange._WriteNTS_ItemContainerChange_None
        public static void _WriteNTS_ItemContainerChange_None(NetworkWriter writer, NTS_ItemContainerChange value)
        {
            // Count is cast to uint for packing and restored to int by the reader, so a negative
            // count round-trips but takes the longest packed form.
            writer.WritePackedUInt32((uint)value.NTIdentityID);
            writer.WritePackedUInt32((uint)value.Count);
        }

        // NTS_ItemContainerChange[]._WriteArrayNTS_ItemContainerChange_None
        public static void _WriteArrayNTS_ItemContainerChange_None(NetworkWriter writer, NTS_ItemContainerChange[] value)
        {
            // A null change list is written as a zero count and read back as an empty array.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                _WriteNTS_ItemContainerChange_None(writer, value[i]);
            }
        }

        // NTS_ItemContainersChange._WriteNTS_ItemContainersChange_None
        public static void _WriteNTS_ItemContainersChange_None(NetworkWriter writer, NTS_ItemContainersChange value)
        {
            // Type is written before TimeStamp here, unlike the other messages in this file that
            // carry both; the reader uses the same order, so the two must stay in step.
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayNTS_ItemContainerChange_None(writer, value.NTS_ItemContainerChange);
        }

        // NTS_ItemContainerChange._ReadNTS_ItemContainerChange_None
        public static NTS_ItemContainerChange _ReadNTS_ItemContainerChange_None(NetworkReader reader)
        {
            // Reads the identity, then the count, as two packed integers.
            return new NTS_ItemContainerChange()
            {
        NTIdentityID = (int)reader.ReadPackedUInt32()
        ,Count = (int)reader.ReadPackedUInt32()
        };
        }
        // NTS_ItemContainerChange[]._ReadArrayNTS_ItemContainerChange_None
        public static NTS_ItemContainerChange[] _ReadArrayNTS_ItemContainerChange_None(NetworkReader reader)
        {
            // The 16-bit count prefix from the change-list writer.
            int count = (int)reader.ReadUInt16();
            if (count == 0)
                return new NTS_ItemContainerChange[0];
            NTS_ItemContainerChange[] returnValue = new NTS_ItemContainerChange[count];

            for (int i = 0; i < count; i++)
            {
                returnValue[i] = _ReadNTS_ItemContainerChange_None(reader);
            }

            return returnValue;
        }
        // NTS_ItemContainersChange._ReadNTS_ItemContainersChange_None
        public static NTS_ItemContainersChange _ReadNTS_ItemContainersChange_None(NetworkReader reader)
        {
            // Type, TimeStamp and the change list are read in the writer's order, with Type first.
            return new NTS_ItemContainersChange()
            {
        Type = (byte)reader.ReadPackedUInt32()
        ,TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTS_ItemContainerChange = _ReadArrayNTS_ItemContainerChange_None(reader)
        };
        }
        // NTS_ItemContainerRespawn._WriteNTS_ItemContainerRespawn_None
        public static void _WriteNTS_ItemContainerRespawn_None(NetworkWriter writer, NTS_ItemContainerRespawn value)
        {
            // A respawn entry is a packed identity and a packed terrain-block number.
            writer.WritePackedUInt32((uint)value.NTIdentityID);
            writer.WritePackedUInt32((uint)value.TerrainBlock);
        }

        // NTS_ItemContainerRespawn[]._WriteArrayNTS_ItemContainerRespawn_None
        public static void _WriteArrayNTS_ItemContainerRespawn_None(NetworkWriter writer, NTS_ItemContainerRespawn[] value)
        {
            // A null respawn list is written as a zero count.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                _WriteNTS_ItemContainerRespawn_None(writer, value[i]);
            }
        }

        // NTS_ItemContainersRespawn._WriteNTS_ItemContainersRespawn_None
        public static void _WriteNTS_ItemContainersRespawn_None(NetworkWriter writer, NTS_ItemContainersRespawn value)
        {
            // A respawn message is the timestamp followed by the entry list.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayNTS_ItemContainerRespawn_None(writer, value.NTS_ItemContainerRespawn);
        }

        // NTS_ItemContainerRespawn._ReadNTS_ItemContainerRespawn_None
        public static NTS_ItemContainerRespawn _ReadNTS_ItemContainerRespawn_None(NetworkReader reader)
        {
            // Reads the identity, then the terrain block.
            return new NTS_ItemContainerRespawn()
            {
        NTIdentityID = (int)reader.ReadPackedUInt32()
        ,TerrainBlock = (int)reader.ReadPackedUInt32()
        };
        }
        // NTS_ItemContainerRespawn[]._ReadArrayNTS_ItemContainerRespawn_None
        public static NTS_ItemContainerRespawn[] _ReadArrayNTS_ItemContainerRespawn_None(NetworkReader reader)
        {
            // Reads the 16-bit count, returns an empty array for zero, and otherwise decodes that
            // many entries in order.
            int count = (int)reader.ReadUInt16();
            if (count == 0)
                return new NTS_ItemContainerRespawn[0];
            NTS_ItemContainerRespawn[] returnValue = new NTS_ItemContainerRespawn[count];

            for (int i = 0; i < count; i++)
            {
                returnValue[i] = _ReadNTS_ItemContainerRespawn_None(reader);
            }

            return returnValue;
        }
        // NTS_ItemContainersRespawn._ReadNTS_ItemContainersRespawn_None
        public static NTS_ItemContainersRespawn _ReadNTS_ItemContainersRespawn_None(NetworkReader reader)
        {
            // Reads the timestamp, then the respawn list.
            return new NTS_ItemContainersRespawn()
            {
        TimeStamp = (long)reader.ReadPackedUInt64()
        ,NTS_ItemContainerRespawn = _ReadArrayNTS_ItemContainerRespawn_None(reader)
        };
        }
        // NTS_TerrainMap._WriteNTS_TerrainMap_None
        public static void _WriteNTS_TerrainMap_None(NetworkWriter writer, NTS_TerrainMap value)
        {
            // Name is written with the string writer, and the reader uses ReadString at the same
            // position.
            writer.Write(value.Name);
            writer.WritePackedUInt32((uint)value.Seed);
            // MapSize is the only integer here sent with the fixed four-byte writer instead of the
            // packed one; the reader uses ReadInt32 and casts to TerrainMapManager.MAPSIZE, so
            // both sides must keep the fixed form.
            writer.Write((int)value.MapSize);
            writer.Write(value.IsHillBorder);
            writer.WritePackedUInt32((uint)value.SeedHills);
            writer.WritePackedUInt32((uint)value.SeedCliffs);
            writer.WritePackedUInt32((uint)value.SeedCaves);
            writer.WritePackedUInt32((uint)value.SeedRes0);
            // The four STANDARD_ type values are packed and narrowed to byte by the reader.
            writer.WritePackedUInt32((uint)value.STANDARD_HILL_TYPE);
            writer.WritePackedUInt32((uint)value.STANDARD_CLIFF_TYPE);
            writer.WritePackedUInt32((uint)value.STANDARD_RESOURCE_TYPE);
            writer.WritePackedUInt32((uint)value.STANDARD_ANIMALS_TYPE);
            writer.WritePackedUInt32((uint)value.HillDensity);
            writer.WritePackedUInt32((uint)value.HillRange);
            writer.WritePackedUInt32((uint)value.HillThicknessIterations);
            // HillThicknessFactor, HillHeightFactor and HillFragmentFactor are fixed-width floats
            // placed between packed ints, so their positions must match in both lists or every
            // later field decodes wrongly.
            writer.Write(value.HillThicknessFactor);
            writer.WritePackedUInt32((uint)value.HillHeight);
            writer.Write(value.HillHeightFactor);
            writer.WritePackedUInt32((uint)value.HillFragmentIterations);
            writer.Write(value.HillFragmentFactor);
            writer.WritePackedUInt32((uint)value.HillEdgeSmoothIterations);
            writer.WritePackedUInt32((uint)value.HillSmoothIterations);
            writer.WritePackedUInt32((uint)value.CliffDensity);
            writer.WritePackedUInt32((uint)value.CliffRange);
            writer.WritePackedUInt32((uint)value.CliffSmoothIterations);
            writer.WritePackedUInt32((uint)value.ResChunkDensity);
            writer.WritePackedUInt32((uint)value.ResChunkRange);
            writer.WritePackedUInt32((uint)value.ResChunkThickness);
            writer.WritePackedUInt32((uint)value.ResGroundDensity);
            writer.WritePackedUInt32((uint)value.ResGroundRange);
            writer.WritePackedUInt32((uint)value.ResGroundThickness);
            writer.WritePackedUInt32((uint)value.ResMineralDensity);
            writer.WritePackedUInt32((uint)value.ResMineralRange);
            writer.WritePackedUInt32((uint)value.ResMineralThickness);
            // AnimalGroups, AIDifficulty and AIPeaceDays close the record, so any new map setting
            // should be appended after them on both sides.
            writer.WritePackedUInt32((uint)value.AnimalGroups);
            writer.WritePackedUInt32((uint)value.AIDifficulty);
            writer.WritePackedUInt32((uint)value.AIPeaceDays);
        }

        // NTS_TerrainMap._ReadNTS_TerrainMap_None
        public static NTS_TerrainMap _ReadNTS_TerrainMap_None(NetworkReader reader)
        {
            // Each setting is read in the writer's exact order; the packed ints come back through
            // (int) casts, the STANDARD_ fields through byte casts, and MapSize through a fixed
            // Int32 read.
            return new NTS_TerrainMap()
            {
        Name = reader.ReadString()
        ,Seed = (int)reader.ReadPackedUInt32()
        ,MapSize = (TerrainMapManager.MAPSIZE)reader.ReadInt32()
        ,IsHillBorder = reader.ReadBoolean()
        ,SeedHills = (int)reader.ReadPackedUInt32()
        ,SeedCliffs = (int)reader.ReadPackedUInt32()
        ,SeedCaves = (int)reader.ReadPackedUInt32()
        ,SeedRes0 = (int)reader.ReadPackedUInt32()
        ,STANDARD_HILL_TYPE = (byte)reader.ReadPackedUInt32()
        ,STANDARD_CLIFF_TYPE = (byte)reader.ReadPackedUInt32()
        ,STANDARD_RESOURCE_TYPE = (byte)reader.ReadPackedUInt32()
        ,STANDARD_ANIMALS_TYPE = (byte)reader.ReadPackedUInt32()
        ,HillDensity = (int)reader.ReadPackedUInt32()
        ,HillRange = (int)reader.ReadPackedUInt32()
        ,HillThicknessIterations = (int)reader.ReadPackedUInt32()
        ,HillThicknessFactor = reader.ReadSingle()
        ,HillHeight = (int)reader.ReadPackedUInt32()
        ,HillHeightFactor = reader.ReadSingle()
        ,HillFragmentIterations = (int)reader.ReadPackedUInt32()
        ,HillFragmentFactor = reader.ReadSingle()
        ,HillEdgeSmoothIterations = (int)reader.ReadPackedUInt32()
        ,HillSmoothIterations = (int)reader.ReadPackedUInt32()
        ,CliffDensity = (int)reader.ReadPackedUInt32()
        ,CliffRange = (int)reader.ReadPackedUInt32()
        ,CliffSmoothIterations = (int)reader.ReadPackedUInt32()
        ,ResChunkDensity = (int)reader.ReadPackedUInt32()
        ,ResChunkRange = (int)reader.ReadPackedUInt32()
        ,ResChunkThickness = (int)reader.ReadPackedUInt32()
        ,ResGroundDensity = (int)reader.ReadPackedUInt32()
        ,ResGroundRange = (int)reader.ReadPackedUInt32()
        ,ResGroundThickness = (int)reader.ReadPackedUInt32()
        ,ResMineralDensity = (int)reader.ReadPackedUInt32()
        ,ResMineralRange = (int)reader.ReadPackedUInt32()
        ,ResMineralThickness = (int)reader.ReadPackedUInt32()
        ,AnimalGroups = (int)reader.ReadPackedUInt32()
        ,AIDifficulty = (int)reader.ReadPackedUInt32()
        ,AIPeaceDays = (int)reader.ReadPackedUInt32()
        };
        }
        // int[]._WriteArrayInt32_None
        public static void _WriteArrayInt32_None9(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);

            for (ushort i = 0; i < value.Length; i++)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }

        // NTS_NpcClothesSetInfo._WriteNTS_NpcClothesSetInfo_None
        public static void _WriteNTS_NpcClothesSetInfo_None(NetworkWriter writer, NTS_NpcClothesSetInfo value)
        {
            // Five slots are written in the order H, S, T, 0, 1, each as a packed item ID followed
            // by three values named R, G and B, so a reader must consume them in that same slot
            // and component order.
            writer.WritePackedUInt32((uint)value.ItemIDH);
            writer.Write(value.ColorHR);
            writer.Write(value.ColorHG);
            writer.Write(value.ColorHB);
            writer.WritePackedUInt32((uint)value.ItemIDS);
            writer.Write(value.ColorSR);
            writer.Write(value.ColorSG);
            writer.Write(value.ColorSB);
            writer.WritePackedUInt32((uint)value.ItemIDT);
            writer.Write(value.ColorTR);
            writer.Write(value.ColorTG);
            writer.Write(value.ColorTB);
            writer.WritePackedUInt32((uint)value.ItemID0);
            writer.Write(value.Color0R);
            writer.Write(value.Color0G);
            writer.Write(value.Color0B);
            writer.WritePackedUInt32((uint)value.ItemID1);
            writer.Write(value.Color1R);
            writer.Write(value.Color1G);
            writer.Write(value.Color1B);
            // The IsC0Out flag comes after all five slots, as the final field of the record.
            writer.Write(value.IsC0Out);
        }
    }
}
