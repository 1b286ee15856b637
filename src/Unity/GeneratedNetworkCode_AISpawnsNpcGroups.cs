/*
 * Turns AI spawn, NPC group, NPC trade, despawn, radio and identity messages into bytes with
 * UNet's NetworkWriter, and builds them back from a NetworkReader. Each write method emits its
 * fields in a fixed order. The matching read method rebuilds the object by reading the same fields
 * in the same order. No field carries a tag or its own length, so that shared order and each
 * field's encoding are the whole wire contract. Integers go out as packed unsigned varints,
 * floats, bools, strings and rotation types through fixed overloads, nested NTS_AIIS blocks
 * inline, and int arrays through helpers that write a ushort count. All methods are static and
 * keep no state between calls.
 */
namespace Unity
{
    using System;
    using UnityEngine;
    using UnityEngine.Networking;

    #pragma warning disable CS0109
    #pragma warning disable 618

    public partial class GeneratedNetworkCode 
    {
        /// <summary>
        /// Reads an animal nest spawn from the reader's current position. The stream must hold, in
        /// order: a packed 64-bit timestamp, seven packed ints, RotationType as a fixed four-byte
        /// int, the AINestKey string, and two more packed ints. Whatever writes this message has to
        /// emit exactly that sequence, or every later field is read from the wrong bytes.
        /// </summary>
        public static NTS_AISpawnAnimalNest _ReadNTS_AISpawnAnimalNest_None(NetworkReader reader)
        {
            // Object initializer assignments run top to bottom, so the order of these lines is the
            // order bytes are consumed. Swapping two lines makes each field read the other's data.
            // The (int) casts undo the sender's UInt32 casts: a field sent as -1 travels as packed
            // 4294967295 and comes back as -1.
            return new NTS_AISpawnAnimalNest
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                EquipmentPoints = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                RotationType = (BuildComponentBase.ROATATION_TYPE)reader.ReadInt32(),
                AINestKey = reader.ReadString(),
                AIInfoIndex = (int)reader.ReadPackedUInt32(),
                DifficultyLevel = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a spawn of one animal into a nest, with the same field order that
        /// _ReadNTS_AISpawnAnimalForNest_None reads. Unlike most messages here, it mixes packed
        /// ints with a raw float and a trailing bool.
        /// </summary>
        public static void _WriteNTS_AISpawnAnimalForNest_None(NetworkWriter writer, NTS_AISpawnAnimalForNest value)
        {
            // A negative TimeStamp becomes a very large ulong here and takes the longest packed
            // form, but the reader's (long) cast restores the original value.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlock);
            writer.WritePackedUInt32((UInt32)value.ItemCreatureID);
            // EndRotation is a float, so it goes out as a fixed four bytes, not as a packed value.
            // It must be read back with ReadSingle at exactly this position.
            writer.Write(value.EndRotation);
            writer.WritePackedUInt32((UInt32)value.AIControllerID);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDBuildComponentNest);
            writer.WritePackedUInt32((UInt32)value.SlotIndex);
            // The bool is the last field, so a reader that stops early or reads one field too many
            // is only noticed at the end of the message.
            writer.Write(value.IsDirectSpawn);
        }

        /// <summary>
        /// Mirror of the writer above: ten fields, with ReadSingle for EndRotation and ReadBoolean
        /// for IsDirectSpawn in the same positions the writer used.
        /// </summary>
        public static NTS_AISpawnAnimalForNest _ReadNTS_AISpawnAnimalForNest_None(NetworkReader reader)
        {
            return new NTS_AISpawnAnimalForNest
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlock = (int)reader.ReadPackedUInt32(),
                ItemCreatureID = (int)reader.ReadPackedUInt32(),
                EndRotation = reader.ReadSingle(),
                AIControllerID = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDBuildComponentNest = (int)reader.ReadPackedUInt32(),
                SlotIndex = (int)reader.ReadPackedUInt32(),
                IsDirectSpawn = reader.ReadBoolean()
            };
        }

        /// <summary>
        /// Writes an int array as a ushort element count followed by each element as a packed
        /// value. For {5, 300} it writes count 2, then 5 in a single byte and 300 in more bytes.
        /// </summary>
        public static void WriteInt32ArrayDefendObjects(NetworkWriter writer, int[] value)
        {
            // A null array is written as count 0 with no elements, which gives the same bytes as
            // an empty array. The receiving side therefore cannot tell null from empty.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The count is a fixed two-byte ushort, so the reader knows how many packed elements
            // to consume before the next field starts.
            ushort num = (ushort)value.Length;
            writer.Write(num);
            // Each element is cast to UInt32 before packing, so negative ids are sent as large
            // unsigned values and depend on the reader casting them back to int.
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a defend spawn. The layout is timestamp, seven packed ints, the AINestKey string,
        /// AIInfoIndex, DifficultyLevel, Type, and finally the object id array. Unlike the nest
        /// layout read above, it has no RotationType field.
        /// </summary>
        public static void _WriteNTS_AISpawnAnimalDefend_None(NetworkWriter writer, NTS_AISpawnAnimalDefend value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDThis);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.EquipmentPoints);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            // The string uses the writer's string overload, not a packed int, so the reader must
            // call ReadString at this same point.
            writer.Write(value.AINestKey);
            writer.WritePackedUInt32((UInt32)value.AIInfoIndex);
            writer.WritePackedUInt32((UInt32)value.DifficultyLevel);
            // Type is sent as a packed UInt32 but read back through a (byte) cast, so only its low
            // eight bits are kept on the receiving side.
            writer.WritePackedUInt32((UInt32)value.Type);
            // Because the array comes last, its ushort count follows DifficultyLevel and Type
            // directly, and the message ends after the last element.
            GeneratedNetworkCode.WriteInt32ArrayDefendObjects(writer, value.NTIdentityIDSObjects);
        }

        /// <summary>
        /// Reads the defend spawn in writer order. The final array is parsed by
        /// _ReadArrayInt32_None, which must consume the count and packed elements that
        /// WriteInt32ArrayDefendObjects produced.
        /// </summary>
        public static NTS_AISpawnAnimalDefend _ReadNTS_AISpawnAnimalDefend_None(NetworkReader reader)
        {
            return new NTS_AISpawnAnimalDefend
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                EquipmentPoints = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                AINestKey = reader.ReadString(),
                AIInfoIndex = (int)reader.ReadPackedUInt32(),
                DifficultyLevel = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDSObjects = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes a quest spawn. It matches the defend layout except that AIQuestControllerID comes
        /// between the two player ids, RotationType appears before the key string, and there is no
        /// trailing array.
        /// </summary>
        public static void _WriteNTS_AISpawnAnimalQuest_None(NetworkWriter writer, NTS_AISpawnAnimalQuest value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDThis);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.WritePackedUInt32((UInt32)value.AIQuestControllerID);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.EquipmentPoints);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            // The enum is cast to int and written with the fixed-width Write(int), so it always
            // takes four bytes. The reader must use ReadInt32 here, not ReadPackedUInt32.
            writer.Write((int)value.RotationType);
            writer.Write(value.AIAnimalaQuestKey);
            writer.WritePackedUInt32((UInt32)value.AIInfoIndex);
            writer.WritePackedUInt32((UInt32)value.DifficultyLevel);
            writer.WritePackedUInt32((UInt32)value.Type);
        }

        /// <summary>
        /// Reads the quest spawn in the writer's fourteen-field order and converts the four-byte
        /// int back to BuildComponentBase.ROATATION_TYPE.
        /// </summary>
        public static NTS_AISpawnAnimalQuest _ReadNTS_AISpawnAnimalQuest_None(NetworkReader reader)
        {
            return new NTS_AISpawnAnimalQuest
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                AIQuestControllerID = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                EquipmentPoints = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                RotationType = (BuildComponentBase.ROATATION_TYPE)reader.ReadInt32(),
                AIAnimalaQuestKey = reader.ReadString(),
                AIInfoIndex = (int)reader.ReadPackedUInt32(),
                DifficultyLevel = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Same count-then-packed-elements format as the other int array helpers in this class. It
        /// is used for the target id list inside NTS_AIIS.
        /// </summary>
        public static void WriteInt32ArrayAIISTargets(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Same array format again, used for the terrain block list inside NTS_AIIS, which is
        /// written right after the target list.
        /// </summary>
        public static void WriteInt32ArrayAIISTerrainBlocks(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes the NTS_AIIS sub-block that other messages embed. It has no timestamp: two type
        /// codes, three packed ints, then two arrays, each with its own count. The block is written
        /// inline with no length prefix, so an enclosing reader relies on _ReadNTS_AIIS_None
        /// consuming exactly these bytes.
        /// </summary>
        public static void _WriteNTS_AIIS_None(NetworkWriter writer, NTS_AIIS value)
        {
            writer.WritePackedUInt32((UInt32)value.InitType);
            writer.WritePackedUInt32((UInt32)value.SpawnPositionType);
            writer.WritePackedUInt32((UInt32)value.EquipmentPoints);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            // Targets must come before terrain blocks. Both are read by the same generic array
            // reader, so swapping these two lines would silently swap the lists on the receiving
            // side instead of failing.
            GeneratedNetworkCode.WriteInt32ArrayAIISTargets(writer, value.NTIdentidiesTarget);
            GeneratedNetworkCode.WriteInt32ArrayAIISTerrainBlocks(writer, value.TerrainBlocks);
        }

        /// <summary>
        /// Writes an animal attack spawn. Here NTIdentiyIDInitCLIENT comes right after the
        /// timestamp and before the player ids, unlike the other spawn messages. The key string
        /// follows, then the three byte-sized state codes, DifficultyLevel, Seed and the nested
        /// NTS_AIIS block.
        /// </summary>
        public static void _WriteNTS_AISpawnAnimalAttack_None(NetworkWriter writer, NTS_AISpawnAnimalAttack value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDThis);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.Write(value.AIAnimalAttackKey);
            writer.WritePackedUInt32((UInt32)value.AIInfoIndex);
            writer.WritePackedUInt32((UInt32)value.StateType);
            writer.WritePackedUInt32((UInt32)value.PrepareType);
            writer.WritePackedUInt32((UInt32)value.AttackType);
            writer.WritePackedUInt32((UInt32)value.DifficultyLevel);
            writer.WritePackedUInt32((UInt32)value.Seed);
            // The nested block is the last thing written, so the attack message ends wherever
            // NTS_AIIS's second array ends.
            GeneratedNetworkCode._WriteNTS_AIIS_None(writer, value.NTS_AIIS);
        }
        /// <summary>
        /// Rebuilds NTS_AIIS in writer order. The two (byte) casts keep only the low eight bits of
        /// InitType and SpawnPositionType, and the two arrays are read one after another through
        /// _ReadArrayInt32_None.
        /// </summary>
        public static NTS_AIIS _ReadNTS_AIIS_None(NetworkReader reader)
        {
            return new NTS_AIIS
            {
                InitType = (byte)reader.ReadPackedUInt32(),
                SpawnPositionType = (byte)reader.ReadPackedUInt32(),
                EquipmentPoints = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                NTIdentidiesTarget = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                TerrainBlocks = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }
        /// <summary>
        /// Reads the animal attack in the writer's order and finishes by calling
        /// _ReadNTS_AIIS_None, which reads the embedded block from the same reader position.
        /// </summary>
        public static NTS_AISpawnAnimalAttack _ReadNTS_AISpawnAnimalAttack_None(NetworkReader reader)
        {
            return new NTS_AISpawnAnimalAttack
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                AIAnimalAttackKey = reader.ReadString(),
                AIInfoIndex = (int)reader.ReadPackedUInt32(),
                StateType = (byte)reader.ReadPackedUInt32(),
                PrepareType = (byte)reader.ReadPackedUInt32(),
                AttackType = (byte)reader.ReadPackedUInt32(),
                DifficultyLevel = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTS_AIIS = GeneratedNetworkCode._ReadNTS_AIIS_None(reader)
            };
        }

        /// <summary>
        /// Writes a single NPC spawn as a timestamp followed by six packed values, with Type last.
        /// </summary>
        public static void _WriteNTS_AISpawnNpc_None(NetworkWriter writer, NTS_AISpawnNpc value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerID);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            writer.WritePackedUInt32((UInt32)value.Type);
        }

        /// <summary>
        /// Reads the six packed values in writer order. Type is narrowed to byte on the way in.
        /// </summary>
        public static NTS_AISpawnNpc _ReadNTS_AISpawnNpc_None(NetworkReader reader)
        {
            return new NTS_AISpawnNpc
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerID = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an NPC group spawn. In this layout Type comes before Seed, right after the two
        /// player ids, unlike the single NPC spawn where Type is last.
        /// </summary>
        public static void _WriteNTS_AISpawnNpcGroup_None(NetworkWriter writer, NTS_AISpawnNpcGroup value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDThis);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.WritePackedUInt32((UInt32)value.Type);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            writer.WritePackedUInt32((UInt32)value.ItemCreatureID);
            writer.WritePackedUInt32((UInt32)value.ItemEventID);
        }

        /// <summary>
        /// Reads the group spawn with Type read fourth, matching the writer. Moving Type in only
        /// one of the two methods would shift Seed and every field after it.
        /// </summary>
        public static NTS_AISpawnNpcGroup _ReadNTS_AISpawnNpcGroup_None(NetworkReader reader)
        {
            return new NTS_AISpawnNpcGroup
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                ItemCreatureID = (int)reader.ReadPackedUInt32(),
                ItemEventID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes the turn-hostile message: timestamp, new player id, controller id and seed, all
        /// packed.
        /// </summary>
        public static void _WriteNTS_AINpcGroupTurnHostile_None(NetworkWriter writer, NTS_AINpcGroupTurnHostile value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDNew);
            writer.WritePackedUInt32((UInt32)value.AIConrollerID);
            writer.WritePackedUInt32((UInt32)value.Seed);
        }

        /// <summary>
        /// Reads those four fields in the same order.
        /// </summary>
        public static NTS_AINpcGroupTurnHostile _ReadNTS_AINpcGroupTurnHostile_None(NetworkReader reader)
        {
            return new NTS_AINpcGroupTurnHostile
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDNew = (int)reader.ReadPackedUInt32(),
                AIConrollerID = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes the largest layout in this class. First come three byte codes, then ids, points
        /// and terrain blocks as packed ints, the AIInfoContainerKey string, AIInfoIndex, the
        /// embedded NTS_AIIS block, and a trailing float.
        /// </summary>
        public static void _WriteNTS_AISpawnNpcAttack_None(NetworkWriter writer, NTS_AISpawnNpcAttack value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.PrepareType);
            writer.WritePackedUInt32((UInt32)value.AttackType);
            writer.WritePackedUInt32((UInt32)value.AttackImmoType);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDThis);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.EquipmentPoints);
            writer.WritePackedUInt32((UInt32)value.SiegePoints);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockStart);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            writer.WritePackedUInt32((UInt32)value.ItemCreatureID);
            writer.Write(value.AIInfoContainerKey);
            writer.WritePackedUInt32((UInt32)value.AIInfoIndex);
            // ObjectiveDestructionMaxPoints follows this block, so the reader must consume all of
            // NTS_AIIS, including both arrays, before its ReadSingle. Any change to the NTS_AIIS
            // layout moves where this float is read from.
            GeneratedNetworkCode._WriteNTS_AIIS_None(writer, value.NTS_AIIS);
            // Written as a fixed four-byte float, matched by ReadSingle as the reader's last step.
            writer.Write(value.ObjectiveDestructionMaxPoints);
        }

        /// <summary>
        /// Reads the NPC attack spawn in writer order. Here the nested NTS_AIIS read sits between
        /// AIInfoIndex and the final float.
        /// </summary>
        public static NTS_AISpawnNpcAttack _ReadNTS_AISpawnNpcAttack_None(NetworkReader reader)
        {
            return new NTS_AISpawnNpcAttack
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                PrepareType = (byte)reader.ReadPackedUInt32(),
                AttackType = (byte)reader.ReadPackedUInt32(),
                AttackImmoType = (byte)reader.ReadPackedUInt32(),
                AIPlayerIDThis = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                EquipmentPoints = (int)reader.ReadPackedUInt32(),
                SiegePoints = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockStart = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                ItemCreatureID = (int)reader.ReadPackedUInt32(),
                AIInfoContainerKey = reader.ReadString(),
                AIInfoIndex = (int)reader.ReadPackedUInt32(),
                NTS_AIIS = GeneratedNetworkCode._ReadNTS_AIIS_None(reader),
                ObjectiveDestructionMaxPoints = reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes a destruction progress update: timestamp, controller id, then the current points
        /// as a raw four-byte float.
        /// </summary>
        public static void _WriteNTS_AINpcAttackUpdate_None(NetworkWriter writer, NTS_AINpcAttackUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIConrollerID);
            writer.Write(value.CurrentDestruytionPoints);
        }

        /// <summary>
        /// Reads the update in the same three-step order, using ReadSingle for the float.
        /// </summary>
        public static NTS_AINpcAttackUpdate _ReadNTS_AINpcAttackUpdate_None(NetworkReader reader)
        {
            return new NTS_AINpcAttackUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIConrollerID = (int)reader.ReadPackedUInt32(),
                CurrentDestruytionPoints = reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes the conversion of an NPC group into an NPC attack. It carries the three attack
        /// type codes, the player to turn to and the target, seed, init id, only the target terrain
        /// block with no start block, and the max destruction points as a float.
        /// </summary>
        public static void _WriteNTS_AIConvertNpcGroupToNpcAttack_None(NetworkWriter writer, NTS_AIConvertNpcGroupToNpcAttack value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIControllerIDNpcGroup);
            writer.WritePackedUInt32((UInt32)value.PrepareType);
            writer.WritePackedUInt32((UInt32)value.AttackType);
            writer.WritePackedUInt32((UInt32)value.AttackImmoType);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTurnTo);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTarget);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.NTIdentiyIDInitCLIENT);
            writer.WritePackedUInt32((UInt32)value.TerrainBlockTarget);
            writer.Write(value.ObjectiveDestructionMaxPoints);
        }

        /// <summary>
        /// Reads the conversion message in writer order. The three type codes are narrowed to byte.
        /// </summary>
        public static NTS_AIConvertNpcGroupToNpcAttack _ReadNTS_AIConvertNpcGroupToNpcAttack_None(NetworkReader reader)
        {
            return new NTS_AIConvertNpcGroupToNpcAttack
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIControllerIDNpcGroup = (int)reader.ReadPackedUInt32(),
                PrepareType = (byte)reader.ReadPackedUInt32(),
                AttackType = (byte)reader.ReadPackedUInt32(),
                AttackImmoType = (byte)reader.ReadPackedUInt32(),
                AIPlayerIDTurnTo = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTarget = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTIdentiyIDInitCLIENT = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                ObjectiveDestructionMaxPoints = reader.ReadSingle()
            };
        }

        /// <summary>
        /// Same int array format, used for the NPC id list when NPCs are given a new owner.
        /// </summary>
        public static void WriteInt32ArrayReAssignNpcs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes an ownership reassignment. The NPC id array sits between NTIdentityIDAssigner and
        /// Type, so Type's packed bytes start right after the last array element.
        /// </summary>
        public static void _WriteNTS_AIReAssignNpcsOwner_None(NetworkWriter writer, NTS_AIReAssignNpcsOwner value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.NewOwnerID);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDAssigner);
            GeneratedNetworkCode.WriteInt32ArrayReAssignNpcs(writer, value.NTIdentityIDsNpc);
            writer.WritePackedUInt32((UInt32)value.Type);
        }

        /// <summary>
        /// Reads the reassignment. Type can only be read after the whole array has been consumed,
        /// which is why the array read comes before it.
        /// </summary>
        public static NTS_AIReAssignNpcsOwner _ReadNTS_AIReAssignNpcsOwner_None(NetworkReader reader)
        {
            return new NTS_AIReAssignNpcsOwner
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Seed = (int)reader.ReadPackedUInt32(),
                NewOwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDAssigner = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsNpc = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Type = (byte)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Same int array format, used for the list of NPCs being bought.
        /// </summary>
        public static void WriteInt32ArrayBuyNpcs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a buy: timestamp, buyer and trader player ids, trader controller id, assigner id,
        /// Type, Seed, then the NPC id array last.
        /// </summary>
        public static void _WriteNTS_AIBuyNpcs_None(NetworkWriter writer, NTS_AIBuyNpcs value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDYou);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTrader);
            writer.WritePackedUInt32((UInt32)value.AIControllerIDTrader);
            writer.WritePackedUInt32((UInt32)value.NTIdentityIDAssigner);
            writer.WritePackedUInt32((UInt32)value.Type);
            writer.WritePackedUInt32((UInt32)value.Seed);
            GeneratedNetworkCode.WriteInt32ArrayBuyNpcs(writer, value.NTIdentityIDsNpc);
        }

        /// <summary>
        /// Reads the buy in writer order, with the NPC array read last.
        /// </summary>
        public static NTS_AIBuyNpcs _ReadNTS_AIBuyNpcs_None(NetworkReader reader)
        {
            return new NTS_AIBuyNpcs
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDYou = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTrader = (int)reader.ReadPackedUInt32(),
                AIControllerIDTrader = (int)reader.ReadPackedUInt32(),
                NTIdentityIDAssigner = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsNpc = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Same int array format, used for the list of NPCs being sold.
        /// </summary>
        public static void WriteInt32ArraySellNpcs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a sell. It has the same first four fields as the buy, but no assigner id and no
        /// seed. Type comes straight before the NPC array.
        /// </summary>
        public static void _WriteNTS_AISellNpcs_None(NetworkWriter writer, NTS_AISellNpcs value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDYou);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDTrader);
            writer.WritePackedUInt32((UInt32)value.AIControllerIDTrader);
            writer.WritePackedUInt32((UInt32)value.Type);
            GeneratedNetworkCode.WriteInt32ArraySellNpcs(writer, value.NTIdentityIDsNpc);
        }

        /// <summary>
        /// Reads the sell in writer order. It must not read an assigner or seed, since the writer
        /// sends neither.
        /// </summary>
        public static NTS_AISellNpcs _ReadNTS_AISellNpcs_None(NetworkReader reader)
        {
            return new NTS_AISellNpcs
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDYou = (int)reader.ReadPackedUInt32(),
                AIPlayerIDTrader = (int)reader.ReadPackedUInt32(),
                AIControllerIDTrader = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDsNpc = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Same int array format, used for the ids of creatures to despawn.
        /// </summary>
        public static void WriteInt32ArrayDespawnCreatures(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a despawn: timestamp, Type, then the id array. An empty or null list still sends
        /// a two-byte zero count.
        /// </summary>
        public static void _WriteNTS_AIDespawnCreatures_None(NetworkWriter writer, NTS_AIDespawnCreatures value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.Type);
            GeneratedNetworkCode.WriteInt32ArrayDespawnCreatures(writer, value.NTIdentityIDsNpc);
        }

        /// <summary>
        /// Reads the three despawn fields in order.
        /// </summary>
        public static NTS_AIDespawnCreatures _ReadNTS_AIDespawnCreatures_None(NetworkReader reader)
        {
            return new NTS_AIDespawnCreatures
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDsNpc = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes a group attack state change as timestamp, controller id and the state code.
        /// </summary>
        public static void _WriteNTS_AINpcGroupAttackStateUpdate_None(NetworkWriter writer, NTS_AINpcGroupAttackStateUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIConrollerID);
            writer.WritePackedUInt32((UInt32)value.AttackState);
        }

        /// <summary>
        /// Reads the state update. AttackState is narrowed to byte.
        /// </summary>
        public static NTS_AINpcGroupAttackStateUpdate _ReadNTS_AINpcGroupAttackStateUpdate_None(NetworkReader reader)
        {
            return new NTS_AINpcGroupAttackStateUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIConrollerID = (int)reader.ReadPackedUInt32(),
                AttackState = (byte)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes an evolve update: timestamp, controller id, seed and the new AIInfoIndex, all
        /// packed.
        /// </summary>
        public static void _WriteNTS_AIControllersEvolveUpdate_None(NetworkWriter writer, NTS_AIControllersEvolveUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIConrollerID);
            writer.WritePackedUInt32((UInt32)value.Seed);
            writer.WritePackedUInt32((UInt32)value.AIInfoIndex);
        }

        /// <summary>
        /// Reads the four evolve fields in the same order.
        /// </summary>
        public static NTS_AIControllersEvolveUpdate _ReadNTS_AIControllersEvolveUpdate_None(NetworkReader reader)
        {
            return new NTS_AIControllersEvolveUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIConrollerID = (int)reader.ReadPackedUInt32(),
                Seed = (int)reader.ReadPackedUInt32(),
                AIInfoIndex = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Same int array format, used for the selected radio slots.
        /// </summary>
        public static void WriteInt32ArrayRadioSlots(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes a radio message update. The layout is timestamp, requester id, two bools, Type,
        /// ID, the Key string, the slot array, and three packed ints. IsInvalid is an int here and
        /// is sent packed like the others.
        /// </summary>
        public static void _WriteNTS_AIRadioMessageUpdate_None(NetworkWriter writer, NTS_AIRadioMessageUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((UInt32)value.AIPlayerIDRequest);
            // The two bools go through Write(bool), IsRemove before IsSetCalled. The reader's two
            // ReadBoolean calls follow the same order, so swapping them would swap the flags.
            writer.Write(value.IsRemove);
            writer.Write(value.IsSetCalled);
            writer.WritePackedUInt32((UInt32)value.Type);
            writer.WritePackedUInt32((UInt32)value.ID);
            writer.Write(value.Key);
            // The slot array sits in the middle of the message, so TimeSteps and the fields after
            // it are read only after every slot element has been consumed.
            GeneratedNetworkCode.WriteInt32ArrayRadioSlots(writer, value.SlotsSelected);
            writer.WritePackedUInt32((UInt32)value.TimeSteps);
            writer.WritePackedUInt32((UInt32)value.NpcsCountOnCall);
            writer.WritePackedUInt32((UInt32)value.IsInvalid);
        }

        /// <summary>
        /// Reads the radio update in writer order: two ReadBoolean calls, ReadString for Key, the
        /// generic array reader for the slots, then three packed ints.
        /// </summary>
        public static NTS_AIRadioMessageUpdate _ReadNTS_AIRadioMessageUpdate_None(NetworkReader reader)
        {
            return new NTS_AIRadioMessageUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                AIPlayerIDRequest = (int)reader.ReadPackedUInt32(),
                IsRemove = reader.ReadBoolean(),
                IsSetCalled = reader.ReadBoolean(),
                Type = (byte)reader.ReadPackedUInt32(),
                ID = (int)reader.ReadPackedUInt32(),
                Key = reader.ReadString(),
                SlotsSelected = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                TimeSteps = (int)reader.ReadPackedUInt32(),
                NpcsCountOnCall = (int)reader.ReadPackedUInt32(),
                IsInvalid = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Same int array format, used for the ids of creatures whose spawn has finished.
        /// </summary>
        public static void WriteInt32ArraySpawnFinished(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// This message has no timestamp or other fields: its whole body is the array's ushort
        /// count followed by the packed ids.
        /// </summary>
        public static void _WriteNTS_AISpawnCreaturesFinished_None(NetworkWriter writer, NTS_AISpawnCreaturesFinished value)
        {
            GeneratedNetworkCode.WriteInt32ArraySpawnFinished(writer, value.NTIdentityIds);
        }

        /// <summary>
        /// Reads back only the id array, mirroring the single-field writer.
        /// </summary>
        public static NTS_AISpawnCreaturesFinished _ReadNTS_AISpawnCreaturesFinished_None(NetworkReader reader)
        {
            return new NTS_AISpawnCreaturesFinished
            {
                NTIdentityIds = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Same count-then-packed-elements format as the other array helpers, applied to an int
        /// array of identity values.
        /// </summary>
        public static void WriteInt32ArrayNTIdentities(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort)(i + 1))
            {
                writer.WritePackedUInt32((UInt32)value[i]);
            }
        }

        /// <summary>
        /// Writes an identity as two packed values, ID then OwnerID. Negative values are sent as
        /// large unsigned numbers and need an (int) cast on the reading side.
        /// </summary>
        public static void _WriteNTS_NTIdentity_None(NetworkWriter writer, NTS_NTIdentity value)
        {
            writer.WritePackedUInt32((UInt32)value.ID);
            writer.WritePackedUInt32((UInt32)value.OwnerID);
        }


    }
}
