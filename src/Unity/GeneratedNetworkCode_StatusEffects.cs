/*
 * Converts a set of network message structs to and from the UNET NetworkWriter/NetworkReader byte
 * stream, as static write/read pairs on a shared partial class. Each writer emits one struct's
 * fields in a fixed order, and its matching reader pulls them back in exactly that order into a
 * new object, so a pair must always be changed together. Integers, small byte codes and timestamps
 * go out as packed variable-length unsigned values, with casts on both sides; floats go as
 * four-byte singles and booleans as one byte each. Nested structs and arrays are handed to smaller
 * helpers, and every array carries a 16-bit count ahead of its elements.
 */
using System;

namespace Unity
{
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// Reads a timestamp, an object identity, a float health value and a damage-dealer
        /// identity, in that order. C# object initializers run their assignments top to bottom, so
        /// the order of these lines is the wire order. Reordering them would shift every later
        /// field and silently misread the stream.
        /// </summary>
        public static NTS_DamageStatusControllerServer _ReadNTS_DamageStatusControllerServer_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_DamageStatusControllerServer
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                CurrentHealth = reader.ReadSingle(),
                NTIdentityIDDamageDealer = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes seven fields in a fixed order that _ReadNTS_SECreatureAttributesUpdate_None must
        /// mirror. Type is a byte widened to UInt32 for packing, so it always fits and reads back
        /// unchanged through the (byte) cast. RunSpeed, WorkSpeed and Factor are written as full
        /// four-byte floats rather than packed.
        /// </summary>
        public static void _WriteNTS_SECreatureAttributesUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SECreatureAttributesUpdate value)
        {
            writer.WritePackedUInt32((UInt32) value.Type);
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            // The int identity is reinterpreted as UInt32 for packing. A value such as -1 becomes
            // 4294967295, which takes the longest packed form, and the reader's (int) cast turns
            // it back into -1. Negative identities therefore round-trip, but they cost more bytes
            // than small positive ones.
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDCreature);
            writer.Write(value.RunSpeed);
            writer.Write(value.WorkSpeed);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.Write(value.Factor);
        }
        /// <summary>
        /// Mirrors the writer field for field: a packed byte code, a packed timestamp, a packed
        /// identity, two floats, a packed item identity and a final float. The casts undo the
        /// writer's widening, so Type comes back as the original byte and the timestamp as the
        /// original long.
        /// </summary>
        public static NTS_SECreatureAttributesUpdate _ReadNTS_SECreatureAttributesUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SECreatureAttributesUpdate
            {
                Type = (byte)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
                RunSpeed = reader.ReadSingle(),
                WorkSpeed = reader.ReadSingle(),
                ItemID = (int)reader.ReadPackedUInt32(),
                Factor = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Writes a type code, a timestamp and a creature identity, followed by three unpacked
        /// floats. The matching reader expects exactly these six values in this order.
        /// </summary>
        public static void _WriteNTS_SECreatureComponentsAttributesUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SECreatureComponentsAttributesUpdate value)
        {
            writer.WritePackedUInt32((UInt32) value.Type);
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDCreature);
            writer.Write(value.CraftSpeed);
            writer.Write(value.CookSpeed);
            writer.Write(value.ResearchSpeed);
        }
        /// <summary>
        /// Reads back the six fields written by
        /// _WriteNTS_SECreatureComponentsAttributesUpdate_None. The three speed floats each take
        /// four bytes, so their position after the packed header is what keeps them aligned.
        /// </summary>
        public static NTS_SECreatureComponentsAttributesUpdate _ReadNTS_SECreatureComponentsAttributesUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SECreatureComponentsAttributesUpdate
            {
                Type = (byte)reader.ReadPackedUInt32(),
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
                CraftSpeed = reader.ReadSingle(),
                CookSpeed = reader.ReadSingle(),
                ResearchSpeed = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Unlike the creature messages, this message starts with the timestamp instead of a type
        /// code; Type comes third. It ends with four one-byte booleans, so the message ends with
        /// four fixed bytes after the packed and float fields. ErrorType is a byte code packed the
        /// same way as Type.
        /// </summary>
        public static void _WriteNTS_SEConsumeControllerUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEConsumeControllerUpdate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.Type);
            writer.Write(value.NewValue);
            writer.WritePackedUInt32((UInt32) value.ItemConsumableID);
            writer.WritePackedUInt32((UInt32) value.ErrorType);
            writer.Write(value.IsFood);
            writer.Write(value.IsSupplyBag);
            writer.Write(value.IsDrink);
            writer.Write(value.IsAnimal);
        }
        /// <summary>
        /// Reads the ten fields in writer order. The four ReadBoolean calls at the end must stay in
        /// the same sequence as the four writer.Write(bool) calls, because the bytes carry no names
        /// and a swap would exchange the flags.
        /// </summary>
        public static NTS_SEConsumeControllerUpdate _ReadNTS_SEConsumeControllerUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEConsumeControllerUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                NewValue = reader.ReadSingle(),
                ItemConsumableID = (int)reader.ReadPackedUInt32(),
                ErrorType = (byte)reader.ReadPackedUInt32(),
                IsFood = reader.ReadBoolean(),
                IsSupplyBag = reader.ReadBoolean(),
                IsDrink = reader.ReadBoolean(),
                IsAnimal = reader.ReadBoolean()
            };
        }
        /// <summary>
        /// Sends a timestamp, an object identity and one boolean. The boolean is written last as a
        /// single byte.
        /// </summary>
        public static void _WriteNTS_SEDecayUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEDecayUpdate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.Write(value.IsDecomposing);
        }
        /// <summary>
        /// Reads the same three values in the same order as _WriteNTS_SEDecayUpdate_None writes
        /// them.
        /// </summary>
        public static NTS_SEDecayUpdate _ReadNTS_SEDecayUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEDecayUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                IsDecomposing = reader.ReadBoolean()
            };
        }
        /// <summary>
        /// This message carries no timestamp: it is four packed integers, an object identity, SEID,
        /// ItemID and a byte State. A reader that expects a leading timestamp would misalign here.
        /// </summary>
        public static void _WriteNTS_SEPermanent_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPermanent value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.State);
        }
        /// <summary>
        /// Reads the four packed values back. State is narrowed to byte; the writer only ever sends
        /// a widened byte, so the narrowing cannot lose bits on a well-formed stream.
        /// </summary>
        public static NTS_SEPermanent _ReadNTS_SEPermanent_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPermanent
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                State = (byte)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes a header of timestamp, object, SEID, item and body-part identity, then five
        /// floats. It then embeds a nested skill-info struct and ends with a boolean. BodyPartID is
        /// a byte code packed like the other codes.
        /// </summary>
        public static void _WriteNTS_SEInjuryAdd_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEInjuryAdd value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.BodyPartID);
            writer.Write(value.Damage);
            writer.Write(value.BleedingDamageDirect);
            writer.Write(value.BleedingDamagePerMinute);
            writer.Write(value.BleedingTime);
            writer.Write(value.RecoverTime);
            // The nested struct is written inline by its own serializer. Whatever number of bytes
            // that helper emits must be consumed by _ReadNTS_NpcSkillSyncInfo_None on the far side
            // before IsTarget can be read, so both helpers must stay in step with each other.
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
            writer.Write(value.IsTarget);
        }
        /// <summary>
        /// Reads the header and the five floats, then calls the nested reader, then reads IsTarget.
        /// Because initializer assignments run in order, the nested read happens at exactly the
        /// point the writer placed it.
        /// </summary>
        public static NTS_SEInjuryAdd _ReadNTS_SEInjuryAdd_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEInjuryAdd
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                BodyPartID = (byte)reader.ReadPackedUInt32(),
                Damage = reader.ReadSingle(),
                BleedingDamageDirect = reader.ReadSingle(),
                BleedingDamagePerMinute = reader.ReadSingle(),
                BleedingTime = reader.ReadSingle(),
                RecoverTime = reader.ReadSingle(),
                NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader),
                IsTarget = reader.ReadBoolean()
            };
        }
        /// <summary>
        /// Writes one poisoning element: a packed item identity and a float. It has no timestamp or
        /// object identity of its own; those belong to the enclosing message.
        /// </summary>
        public static void _WriteNTS_SEPoisoning_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisoning value)
        {
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.Write(value.Value);
        }
        /// <summary>
        /// Writes an array as a UInt16 count followed by each element. A null array is sent as
        /// count 0, and the reader turns count 0 into an empty array, so a null on the sending side
        /// arrives as an empty array and never as null.
        /// </summary>
        public static void _WriteArrayNTS_SEPoisoning_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisoning[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            // The count is the array length cast to UInt16. For a three-element array the bytes
            // are the count 3 and then three records, each a packed ItemID followed by a four-byte
            // float.
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                _WriteNTS_SEPoisoning_None(writer, value[i]);
            }
        }
        /// <summary>
        /// Writes the enclosing poisoning message: timestamp, object identity, then the
        /// length-prefixed element array. The array goes last, so its variable length does not
        /// disturb the position of any fixed field.
        /// </summary>
        public static void _WriteNTS_SEPoisoningInfos_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisoningInfos value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            _WriteArrayNTS_SEPoisoning_None(writer, value.NTS_SEPoisonings);
        }
        /// <summary>
        /// Reads one element as a packed ItemID and a float, matching _WriteNTS_SEPoisoning_None.
        /// </summary>
        public static NTS_SEPoisoning _ReadNTS_SEPoisoning_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPoisoning
            {
                ItemID = (int)reader.ReadPackedUInt32(),
                Value = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Reads the UInt16 count and then that many elements by calling the single-element reader
        /// in a loop. The returned array is always non-null, and its length equals the count read
        /// from the stream.
        /// </summary>
        public static NTS_SEPoisoning[] _ReadArrayNTS_SEPoisoning_None(UnityEngine.Networking.NetworkReader reader)
        {
            UInt16 arraySize = reader.ReadUInt16();
            // A zero count returns a fresh empty array instead of allocating through the general
            // path. This is also the path a null array from the writer ends up taking.
            if (arraySize == 0)
            {
                return new NTS_SEPoisoning[0];
            }
            NTS_SEPoisoning[] value = new NTS_SEPoisoning[arraySize];
            for (int l = 0; l < arraySize; ++l)
            {
                value[l] = _ReadNTS_SEPoisoning_None(reader);
            }
            return value;
        }
        /// <summary>
        /// Reads the timestamp and object identity, then delegates to the array reader. This
        /// mirrors the order in _WriteNTS_SEPoisoningInfos_None.
        /// </summary>
        public static NTS_SEPoisoningInfos _ReadNTS_SEPoisoningInfos_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPoisoningInfos
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                NTS_SEPoisonings = _ReadArrayNTS_SEPoisoning_None(reader)
            };
        }
        /// <summary>
        /// Writes a timestamp, an object identity, an SEID and one float value.
        /// </summary>
        public static void _WriteNTS_SEPoisoningWithdrawalUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisoningWithdrawalUpdate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.Write(value.Value);
        }
        /// <summary>
        /// Reads the four fields back in the order _WriteNTS_SEPoisoningWithdrawalUpdate_None
        /// writes them.
        /// </summary>
        public static NTS_SEPoisoningWithdrawalUpdate _ReadNTS_SEPoisoningWithdrawalUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPoisoningWithdrawalUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                Value = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Writes one per-object entry as a packed identity and a float value. The item and the
        /// dealer are not repeated per entry; the enclosing mass message carries them once.
        /// </summary>
        public static void _WriteNTS_SEPoisiningInfoMassSingle_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisiningInfoMassSingle value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.Write(value.Value);
        }
        /// <summary>
        /// Uses the same layout as the other array writers: a UInt16 count, with null written as 0,
        /// followed by each entry in index order.
        /// </summary>
        public static void _WriteArrayNTS_SEPoisiningInfoMassSingle_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisiningInfoMassSingle[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                _WriteNTS_SEPoisiningInfoMassSingle_None(writer, value[i]);
            }
        }
        /// <summary>
        /// Writes one timestamp, one ItemID and one DamageDealer that apply to the whole batch,
        /// then the array of per-object values. For example, two affected objects cost only a
        /// single header plus two entries of a packed identity and a float each.
        /// </summary>
        public static void _WriteNTS_SEPoisiningInfosMass_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEPoisiningInfosMass value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.DamageDealer);
            _WriteArrayNTS_SEPoisiningInfoMassSingle_None(writer, value.NTS_SEPoisiningInfoMassSingles);
        }
        /// <summary>
        /// Reads one per-object entry, the identity and then the value.
        /// </summary>
        public static NTS_SEPoisiningInfoMassSingle _ReadNTS_SEPoisiningInfoMassSingle_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPoisiningInfoMassSingle
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                Value = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Reads the UInt16 count and that many entries. A count of zero yields an empty, non-null
        /// array.
        /// </summary>
        public static NTS_SEPoisiningInfoMassSingle[] _ReadArrayNTS_SEPoisiningInfoMassSingle_None(UnityEngine.Networking.NetworkReader reader)
        {
            UInt16 arraySize = reader.ReadUInt16();
            if (arraySize == 0)
            {
                return new NTS_SEPoisiningInfoMassSingle[0];
            }
            NTS_SEPoisiningInfoMassSingle[] value = new NTS_SEPoisiningInfoMassSingle[arraySize];
            for (int l = 0; l < arraySize; ++l)
            {
                value[l] = _ReadNTS_SEPoisiningInfoMassSingle_None(reader);
            }
            return value;
        }
        /// <summary>
        /// Reads the shared header fields, then the entry array, in the writer's order.
        /// </summary>
        public static NTS_SEPoisiningInfosMass _ReadNTS_SEPoisiningInfosMass_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEPoisiningInfosMass
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                ItemID = (int)reader.ReadPackedUInt32(),
                DamageDealer = (int)reader.ReadPackedUInt32(),
                NTS_SEPoisiningInfoMassSingles = _ReadArrayNTS_SEPoisiningInfoMassSingle_None(reader)
            };
        }
        /// <summary>
        /// Writes one burning element: SEID, creature identity, then three floats. The timestamp is
        /// not part of the element; _WriteNTS_SEBurningsAdd_None writes a single one for the whole
        /// batch.
        /// </summary>
        public static void _WriteNTS_SEBurningAddWT_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEBurningAddWT value)
        {
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDCreature);
            writer.Write(value.CurrentDamage);
            writer.Write(value.ShockTime);
            writer.Write(value.ImmobilizedTime);
        }
        /// <summary>
        /// Writes the array with a UInt16 count and then each element; a null array is sent as
        /// count 0.
        /// </summary>
        public static void _WriteArrayNTS_SEBurningAddWT_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEBurningAddWT[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                _WriteNTS_SEBurningAddWT_None(writer, value[i]);
            }
        }
        /// <summary>
        /// The message is just one packed timestamp followed by the element array. Every element in
        /// the batch therefore shares that one timestamp.
        /// </summary>
        public static void _WriteNTS_SEBurningsAdd_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEBurningsAdd value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            _WriteArrayNTS_SEBurningAddWT_None(writer, value.NTS_SEBurningAdd);
        }
        /// <summary>
        /// Reads one element's two packed identities and three floats in writer order.
        /// </summary>
        public static NTS_SEBurningAddWT _ReadNTS_SEBurningAddWT_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEBurningAddWT
            {
                SEID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDCreature = (int)reader.ReadPackedUInt32(),
                CurrentDamage = reader.ReadSingle(),
                ShockTime = reader.ReadSingle(),
                ImmobilizedTime = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Reads the count and then the elements. Zero elements give an empty array, so callers can
        /// iterate without a null check.
        /// </summary>
        public static NTS_SEBurningAddWT[] _ReadArrayNTS_SEBurningAddWT_None(UnityEngine.Networking.NetworkReader reader)
        {
            UInt16 arraySize = reader.ReadUInt16();
            if (arraySize == 0)
            {
                return new NTS_SEBurningAddWT[0];
            }
            NTS_SEBurningAddWT[] value = new NTS_SEBurningAddWT[arraySize];
            for (int l = 0; l < arraySize; ++l)
            {
                value[l] = _ReadNTS_SEBurningAddWT_None(reader);
            }
            return value;
        }
        /// <summary>
        /// Reads the timestamp first and then the array, matching the two-step layout of the
        /// writer.
        /// </summary>
        public static NTS_SEBurningsAdd _ReadNTS_SEBurningsAdd_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEBurningsAdd
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTS_SEBurningAdd = _ReadArrayNTS_SEBurningAddWT_None(reader)
            };
        }
        /// <summary>
        /// The two timestamps bracket the message: TimeStampStateStart is written first and
        /// TimeStampStateNext last. Between them sit four packed integers and the Damage float.
        /// </summary>
        public static void _WriteNTS_SEVirusAdd_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEVirusAdd value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStampStateStart);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.State);
            writer.Write(value.Damage);
            writer.WritePackedUInt64((UInt64) value.TimeStampStateNext);
        }
        /// <summary>
        /// Reads the seven fields in the same order, including the second timestamp at the very
        /// end.
        /// </summary>
        public static NTS_SEVirusAdd _ReadNTS_SEVirusAdd_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEVirusAdd
            {
                TimeStampStateStart = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                State = (byte)reader.ReadPackedUInt32(),
                Damage = reader.ReadSingle(),
                TimeStampStateNext = (long)reader.ReadPackedUInt64()
            };
        }
        /// <summary>
        /// This message uses a different order from the add message: identities first, then both
        /// timestamps next to each other, then State, Damage and DamageOld. Because the layouts
        /// differ, the add and change readers are not interchangeable even though they share field
        /// names.
        /// </summary>
        public static void _WriteNTS_SEVirusChangeState_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEVirusChangeState value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt64((UInt64) value.TimeStampStateStart);
            writer.WritePackedUInt64((UInt64) value.TimeStampStateNext);
            writer.WritePackedUInt32((UInt32) value.State);
            writer.Write(value.Damage);
            writer.Write(value.DamageOld);
        }
        /// <summary>
        /// Reads the identities, the two timestamps, the byte State and then the two floats,
        /// mirroring _WriteNTS_SEVirusChangeState_None.
        /// </summary>
        public static NTS_SEVirusChangeState _ReadNTS_SEVirusChangeState_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEVirusChangeState
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                TimeStampStateStart = (long)reader.ReadPackedUInt64(),
                TimeStampStateNext = (long)reader.ReadPackedUInt64(),
                State = (byte)reader.ReadPackedUInt32(),
                Damage = reader.ReadSingle(),
                DamageOld = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Writes two identities followed by the start and finish timestamps of a recovery period.
        /// The message contains no float fields.
        /// </summary>
        public static void _WriteNTS_SEVirusSetRecover_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEVirusSetRecover value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
            writer.WritePackedUInt64((UInt64) value.TimeStampRecoverStart);
            writer.WritePackedUInt64((UInt64) value.TimeStampRecoverFinished);
        }
        /// <summary>
        /// Reads the four values back. Both timestamps pass through the UInt64 casts, so a negative
        /// long round-trips the same way the int identities do.
        /// </summary>
        public static NTS_SEVirusSetRecover _ReadNTS_SEVirusSetRecover_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEVirusSetRecover
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32(),
                TimeStampRecoverStart = (long)reader.ReadPackedUInt64(),
                TimeStampRecoverFinished = (long)reader.ReadPackedUInt64()
            };
        }
        /// <summary>
        /// Writes a timestamp, an object identity and an SEID.
        /// </summary>
        public static void _WriteNTS_SESetRecover_None(UnityEngine.Networking.NetworkWriter writer, NTS_SESetRecover value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
        }
        /// <summary>
        /// Reads the three fields back in writer order.
        /// </summary>
        public static NTS_SESetRecover _ReadNTS_SESetRecover_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SESetRecover
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes the header and two floats, then SEID, and ends with the nested skill-info struct.
        /// Because the nested struct comes last, anything appended here must be placed after it and
        /// read after it.
        /// </summary>
        public static void _WriteNTS_SEMedicate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SEMedicate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.Write(value.MedicateValue);
            writer.Write(value.MedicatePoisoningValue);
            writer.WritePackedUInt32((UInt32) value.SEID);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }
        /// <summary>
        /// Reads the fields in writer order, finishing with _ReadNTS_NpcSkillSyncInfo_None, which
        /// must consume exactly what the nested writer produced.
        /// </summary>
        public static NTS_SEMedicate _ReadNTS_SEMedicate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SEMedicate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                MedicateValue = reader.ReadSingle(),
                MedicatePoisoningValue = reader.ReadSingle(),
                SEID = (int)reader.ReadPackedUInt32(),
                NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader)
            };
        }
        /// <summary>
        /// Writes an int array as a UInt16 count followed by one packed UInt32 per element. A null
        /// array is sent as count 0. The receiving side reads this field with _ReadArrayInt32_None,
        /// so this layout must match what that reader expects.
        /// </summary>
        public static void WriteArrayInt32AnimalGroups(UnityEngine.Networking.NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                writer.WritePackedUInt32((UInt32) value[i]);
            }
        }
        /// <summary>
        /// A byte Type code sits between the timestamp and the identity array, so the array is the
        /// only variable-length part and comes last.
        /// </summary>
        public static void _WriteNTS_SERestControllerAnimalGroupsUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SERestControllerAnimalGroupsUpdate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.Type);
            WriteArrayInt32AnimalGroups(writer, value.NTIdentityIDs);
        }
        /// <summary>
        /// Reads the timestamp and Type, then the identity array. A zero count from the writer does
        /// not necessarily arrive as null, so callers should not rely on null to mean empty.
        /// </summary>
        public static NTS_SERestControllerAnimalGroupsUpdate _ReadNTS_SERestControllerAnimalGroupsUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SERestControllerAnimalGroupsUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDs = _ReadArrayInt32_None(reader)
            };
        }
        /// <summary>
        /// Writes two separate byte codes, Type and Type2, each packed, followed by a float healing
        /// factor.
        /// </summary>
        public static void _WriteNTS_SERestControllerUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_SERestControllerUpdate value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.Type);
            writer.WritePackedUInt32((UInt32) value.Type2);
            writer.Write(value.HealingFactor);
        }
        /// <summary>
        /// Reads the five fields back; both byte codes are narrowed from the packed UInt32.
        /// </summary>
        public static NTS_SERestControllerUpdate _ReadNTS_SERestControllerUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SERestControllerUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                Type2 = (byte)reader.ReadPackedUInt32(),
                HealingFactor = reader.ReadSingle()
            };
        }
        /// <summary>
        /// Writes a timestamp, an object identity and an SEID. This is the same layout as
        /// _WriteNTS_SESetRecover_None, but the two are separate message types.
        /// </summary>
        public static void _WriteNTS_SERemove_None(UnityEngine.Networking.NetworkWriter writer, NTS_SERemove value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SEID);
        }
        /// <summary>
        /// Reads the three fields back in writer order.
        /// </summary>
        public static NTS_SERemove _ReadNTS_SERemove_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SERemove
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SEID = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes seven packed values with no timestamp. MoodValue is an int, so a negative mood
        /// such as -5 is sent as a large UInt32 in the longest packed form and restored by the
        /// reader's (int) cast. NTCauseType is a byte code.
        /// </summary>
        public static void _WriteNTS_SMTemporary_None(UnityEngine.Networking.NetworkWriter writer, NTS_SMTemporary value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SMIDServer);
            writer.WritePackedUInt32((UInt32) value.SMIDClient);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.MoodValue);
            writer.WritePackedUInt32((UInt32) value.NTCauseType);
            writer.WritePackedUInt32((UInt32) value.NTCauseObjectID);
        }
        /// <summary>
        /// Reads the seven values in writer order, narrowing NTCauseType to byte and the rest to
        /// int.
        /// </summary>
        public static NTS_SMTemporary _ReadNTS_SMTemporary_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SMTemporary
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SMIDServer = (int)reader.ReadPackedUInt32(),
                SMIDClient = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                MoodValue = (int)reader.ReadPackedUInt32(),
                NTCauseType = (byte)reader.ReadPackedUInt32(),
                NTCauseObjectID = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes the same seven fields as _WriteNTS_SMTemporary_None, preceded by TimeStampEnd.
        /// The temporary reader therefore cannot parse this message: it would take the timestamp as
        /// the object identity.
        /// </summary>
        public static void _WriteNTS_SMExpire_None(UnityEngine.Networking.NetworkWriter writer, NTS_SMExpire value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStampEnd);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SMIDServer);
            writer.WritePackedUInt32((UInt32) value.SMIDClient);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.MoodValue);
            writer.WritePackedUInt32((UInt32) value.NTCauseType);
            writer.WritePackedUInt32((UInt32) value.NTCauseObjectID);
        }
        /// <summary>
        /// Reads TimeStampEnd first and then the seven shared fields.
        /// </summary>
        public static NTS_SMExpire _ReadNTS_SMExpire_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SMExpire
            {
                TimeStampEnd = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SMIDServer = (int)reader.ReadPackedUInt32(),
                SMIDClient = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                MoodValue = (int)reader.ReadPackedUInt32(),
                NTCauseType = (byte)reader.ReadPackedUInt32(),
                NTCauseObjectID = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes only the object identity and the server-side and client-side mood identities.
        /// </summary>
        public static void _WriteNTS_SMRemove_None(UnityEngine.Networking.NetworkWriter writer, NTS_SMRemove value)
        {
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.SMIDServer);
            writer.WritePackedUInt32((UInt32) value.SMIDClient);
        }
        /// <summary>
        /// Reads the three identities back in writer order.
        /// </summary>
        public static NTS_SMRemove _ReadNTS_SMRemove_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SMRemove
            {
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                SMIDServer = (int)reader.ReadPackedUInt32(),
                SMIDClient = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes the object identities for the mood sync as a UInt16 count and packed ints, with
        /// null sent as count 0.
        /// </summary>
        public static void WriteArrayInt32MoodObjects(UnityEngine.Networking.NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                writer.WritePackedUInt32((UInt32) value[i]);
            }
        }
        /// <summary>
        /// Writes a float array as a UInt16 count and then four unpacked bytes per value. A null
        /// array is sent as count 0.
        /// </summary>
        public static void WriteArraySingleMoodValues(UnityEngine.Networking.NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// Writes the identities and the mood values as two separately counted arrays. Nothing here
        /// ties their lengths together, so the receiver pairs identity i with value i only if the
        /// sender keeps both arrays the same length.
        /// </summary>
        public static void _WriteNTS_SMSyncMoods_None(UnityEngine.Networking.NetworkWriter writer, NTS_SMSyncMoods value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            WriteArrayInt32MoodObjects(writer, value.NTIdentityIDObjects);
            WriteArraySingleMoodValues(writer, value.MoodValues);
        }
        /// <summary>
        /// Reads the timestamp, then the int array, then the float array, in writer order. Each
        /// array is read by its own general reader.
        /// </summary>
        public static NTS_SMSyncMoods _ReadNTS_SMSyncMoods_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SMSyncMoods
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObjects = _ReadArrayInt32_None(reader),
                MoodValues = _ReadArraySingle_None(reader)
            };
        }
        /// <summary>
        /// Writes a timestamp followed by six packed ints, including a second object identity and
        /// RSValue. A negative RSValue takes the longest packed form, like MoodValue.
        /// </summary>
        public static void _WriteNTS_SRExpire_None(UnityEngine.Networking.NetworkWriter writer, NTS_SRExpire value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStampEnd);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObject);
            writer.WritePackedUInt32((UInt32) value.NTIdentityIDObjectKey);
            writer.WritePackedUInt32((UInt32) value.SMIDServer);
            writer.WritePackedUInt32((UInt32) value.SMIDClient);
            writer.WritePackedUInt32((UInt32) value.ItemID);
            writer.WritePackedUInt32((UInt32) value.RSValue);
        }
        /// <summary>
        /// Reads the seven fields back in writer order.
        /// </summary>
        public static NTS_SRExpire _ReadNTS_SRExpire_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_SRExpire
            {
                TimeStampEnd = (long)reader.ReadPackedUInt64(),
                NTIdentityIDObject = (int)reader.ReadPackedUInt32(),
                NTIdentityIDObjectKey = (int)reader.ReadPackedUInt32(),
                SMIDServer = (int)reader.ReadPackedUInt32(),
                SMIDClient = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                RSValue = (int)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes two NPC identities, a packed int Seed and a byte Type after the timestamp. A
        /// negative Seed round-trips through the UInt32 and int casts.
        /// </summary>
        public static void _WriteNTS_AIRSManagerNpcRelationShipPartner_None(UnityEngine.Networking.NetworkWriter writer, NTS_AIRSManagerNpcRelationShipPartner value)
        {
            writer.WritePackedUInt64((UInt64) value.TimeStamp);
            writer.WritePackedUInt32((UInt32) value.NpcID0);
            writer.WritePackedUInt32((UInt32) value.NpcID1);
            writer.WritePackedUInt32((UInt32) value.Seed);
            writer.WritePackedUInt32((UInt32) value.Type);
        }
        /// <summary>
        /// Reads the five fields in writer order. NpcID0 and NpcID1 keep their positions, so
        /// swapping the two read lines would swap the pair.
        /// </summary>
        public static NTS_AIRSManagerNpcRelationShipPartner _ReadNTS_AIRSManagerNpcRelationShipPartner_None(UnityEngine.Networking.NetworkReader reader)
        {
            return new NTS_AIRSManagerNpcRelationShipPartner
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NpcID0 = (int)reader.ReadPackedUInt32(),
                NpcID1 = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32()
            };
        }
        /// <summary>
        /// Writes the tree identity array, with the same count-then-packed-int layout as the other
        /// int array writers.
        /// </summary>
        public static void WriteArrayInt32Trees(UnityEngine.Networking.NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                writer.WritePackedUInt32((UInt32) value[i]);
            }
        }
        /// <summary>
        /// Writes the job identity array, with the same layout as WriteArrayInt32Trees; the two are
        /// kept as separate methods but produce identical bytes for identical input.
        /// </summary>
        public static void WriteArrayInt32Jobs(UnityEngine.Networking.NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((UInt16) 0);
                return;
            }
            writer.Write((UInt16) value.Length);
            for (UInt16 i = 0; i < value.Length; ++i)
            {
                writer.WritePackedUInt32((UInt32) value[i]);
            }
        }
        /// <summary>
        /// Writes the owner identity, then the tree identities, the job identities and the Types
        /// bytes, each array carrying its own count. The receiver has to read them in this same
        /// order, because each count only says where its own array ends.
        /// </summary>
        public static void _WriteNTS_TerrainJobCutTreeCreate_None(UnityEngine.Networking.NetworkWriter writer, NTS_TerrainJobCutTreeCreate value)
        {
            writer.WritePackedUInt32((UInt32) value.OwnerID);
            WriteArrayInt32Trees(writer, value.NTIdentityIDsTrees);
            WriteArrayInt32Jobs(writer, value.NTIdentityIDsJobs);
            // WriteBytesFull in UNET writes a UInt16 length followed by the raw bytes, and writes
            // a length of 0 for null. This gives Types the same null-to-empty behaviour as the int
            // arrays before it.
            writer.WriteBytesFull(value.Types);
        }
    }
}
