/*
 * Serializes the NTS_ message structs for terrain jobs, plant and tree spawns, terrain zones,
 * weather, player movement, owner-ID mapping and large-data transfer to and from
 * UnityEngine.Networking writer and reader streams. Write methods emit fields in a fixed order,
 * and the matching read methods consume them in that same order. The stream carries no field
 * names, so changing one side alone misreads every later byte. Integer IDs, counts and timestamps
 * are packed variable-length, while floats, vectors, quaternions, bools and zone enums are
 * fixed-size. Int arrays go through per-field helpers that write a ushort count followed by packed
 * values, and nested structs use their own helpers.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// Reads a cut-tree job creation message in this order: packed OwnerID, the tree ID array,
        /// the job ID array, and the Types byte block.
        /// </summary>
        public static NTS_TerrainJobCutTreeCreate _ReadNTS_TerrainJobCutTreeCreate_None(NetworkReader reader)
        {
            return new NTS_TerrainJobCutTreeCreate
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsTrees = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                NTIdentityIDsJobs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the plant ID array as a ushort count followed by one packed value per element.
        /// </summary>
        public static void WriteCutPlantPlantIDs(NetworkWriter writer, int[] value)
        {
            // Null and empty arrays produce identical bytes, a single zero count, so the receiver
            // cannot tell them apart.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The count prefix is a 16-bit value, so it holds lengths 0 to 65535. A three-element
            // array writes 3 and then three packed values.
            ushort count = (ushort)value.Length;
            writer.Write(count);
            // Negative IDs survive the uint cast: -1 is sent as 4294967295, and the reader's int
            // cast turns it back into -1.
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Uses the same layout as the plant ID writer. A separate helper exists for each array
        /// field, but the bytes it produces are identical.
        /// </summary>
        public static void WriteCutPlantJobIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// The field order here is OwnerID, plant IDs, job IDs, Types, and it must match
        /// _ReadNTS_TerrainJobCutPlantCreate_None below.
        /// </summary>
        public static void _WriteNTS_TerrainJobCutPlantCreate_None(NetworkWriter writer, NTS_TerrainJobCutPlantCreate value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteCutPlantPlantIDs(writer, value.NTIdentityIDsPlants);
            GeneratedNetworkCode.WriteCutPlantJobIDs(writer, value.NTIdentityIDsJobs);
            // Types goes last as a length-prefixed byte block, which ReadBytesAndSize consumes on
            // the receiving side.
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads both arrays through _ReadArrayInt32_None, so that reader must consume the
        /// count-plus-packed-values layout the write helpers produce.
        /// </summary>
        public static NTS_TerrainJobCutPlantCreate _ReadNTS_TerrainJobCutPlantCreate_None(NetworkReader reader)
        {
            return new NTS_TerrainJobCutPlantCreate
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsPlants = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                NTIdentityIDsJobs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes animal IDs with the shared count-then-packed-values layout; a null array writes
        /// only a zero count.
        /// </summary>
        public static void WriteHuntAnimalAnimalIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes the job ID array for hunt jobs, using the same layout as the animal ID array that
        /// precedes it in the stream.
        /// </summary>
        public static void WriteHuntAnimalJobIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// The order is OwnerID, animal IDs, job IDs, Types. Both arrays share one layout, so
        /// swapping these two calls would swap the arrays on the receiver without any error.
        /// </summary>
        public static void _WriteNTS_TerrainJobHuntAnimalCreate_None(NetworkWriter writer, NTS_TerrainJobHuntAnimalCreate value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteHuntAnimalAnimalIDs(writer, value.NTIdentityIDsAnimals);
            GeneratedNetworkCode.WriteHuntAnimalJobIDs(writer, value.NTIdentityIDsJobs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Mirrors the hunt-animal write field for field; both arrays decode through the same int
        /// array reader.
        /// </summary>
        public static NTS_TerrainJobHuntAnimalCreate _ReadNTS_TerrainJobHuntAnimalCreate_None(NetworkReader reader)
        {
            return new NTS_TerrainJobHuntAnimalCreate
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsAnimals = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                NTIdentityIDsJobs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes build component IDs as a ushort count followed by packed values.
        /// </summary>
        public static void WriteDestroyBuildComponentIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes the job ID array for destroy jobs, in the same layout as the component ID array
        /// written just before it.
        /// </summary>
        public static void WriteDestroyBuildComponentJobIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Unlike the other create messages, this one carries an extra Type value between OwnerID
        /// and the ID arrays.
        /// </summary>
        public static void _WriteNTS_TerrainJobDestroyBuildComponentCreate_None(NetworkWriter writer, NTS_TerrainJobDestroyBuildComponentCreate value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            // Type is widened to uint for packed encoding and narrowed back to byte on read, so
            // values 0 to 255 round-trip unchanged.
            writer.WritePackedUInt32((uint)value.Type);
            GeneratedNetworkCode.WriteDestroyBuildComponentIDs(writer, value.NTIdentityIDsBuildComponents);
            GeneratedNetworkCode.WriteDestroyBuildComponentJobIDs(writer, value.NTIdentityIDsJobs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads the five fields in write order, with Type second and ahead of both arrays.
        /// </summary>
        public static NTS_TerrainJobDestroyBuildComponentCreate _ReadNTS_TerrainJobDestroyBuildComponentCreate_None(NetworkReader reader)
        {
            return new NTS_TerrainJobDestroyBuildComponentCreate
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDsBuildComponents = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                NTIdentityIDsJobs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the block ID array for mining jobs as count-prefixed packed ints.
        /// </summary>
        public static void WriteMineBlocksBlockIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes the mining job ID array, which follows the block IDs in the stream.
        /// </summary>
        public static void WriteMineBlocksJobIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// The order is OwnerID, block IDs, job IDs, Types, and the read below must follow it.
        /// </summary>
        public static void _WriteNTS_TerrainJobMineBlocksCreate_None(NetworkWriter writer, NTS_TerrainJobMineBlocksCreate value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteMineBlocksBlockIDs(writer, value.NTIdentityIDsBlocks);
            GeneratedNetworkCode.WriteMineBlocksJobIDs(writer, value.NTIdentityIDsJobs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Mirrors the mine-blocks write field for field.
        /// </summary>
        public static NTS_TerrainJobMineBlocksCreate _ReadNTS_TerrainJobMineBlocksCreate_None(NetworkReader reader)
        {
            return new NTS_TerrainJobMineBlocksCreate
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDsBlocks = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                NTIdentityIDsJobs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Remove messages carry a single ID array instead of separate target and job arrays; this
        /// helper writes that array for tree cutting.
        /// </summary>
        public static void WriteCutTreeRemoveIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes three fields, OwnerID, ID array and Types, against the four fields of the
        /// matching create message.
        /// </summary>
        public static void _WriteNTS_TerrainJobCutTreeRemove_None(NetworkWriter writer, NTS_TerrainJobCutTreeRemove value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteCutTreeRemoveIDs(writer, value.NTIdentityIDs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads OwnerID, the IDs and Types in write order.
        /// </summary>
        public static NTS_TerrainJobCutTreeRemove _ReadNTS_TerrainJobCutTreeRemove_None(NetworkReader reader)
        {
            return new NTS_TerrainJobCutTreeRemove
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the single ID array of the cut-plant remove message.
        /// </summary>
        public static void WriteCutPlantRemoveIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Uses the same three-field layout as the cut-tree remove message.
        /// </summary>
        public static void _WriteNTS_TerrainJobCutPlantRemove_None(NetworkWriter writer, NTS_TerrainJobCutPlantRemove value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteCutPlantRemoveIDs(writer, value.NTIdentityIDs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads OwnerID, the IDs and Types, mirroring the write above.
        /// </summary>
        public static NTS_TerrainJobCutPlantRemove _ReadNTS_TerrainJobCutPlantRemove_None(NetworkReader reader)
        {
            return new NTS_TerrainJobCutPlantRemove
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the ID array for the hunt-animal remove message.
        /// </summary>
        public static void WriteHuntAnimalRemoveIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes OwnerID, then the IDs, then Types.
        /// </summary>
        public static void _WriteNTS_TerrainJobHuntAnimalRemove_None(NetworkWriter writer, NTS_TerrainJobHuntAnimalRemove value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteHuntAnimalRemoveIDs(writer, value.NTIdentityIDs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads OwnerID, the IDs and Types in write order.
        /// </summary>
        public static NTS_TerrainJobHuntAnimalRemove _ReadNTS_TerrainJobHuntAnimalRemove_None(NetworkReader reader)
        {
            return new NTS_TerrainJobHuntAnimalRemove
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the ID array for the destroy-build-component remove message.
        /// </summary>
        public static void WriteDestroyBuildComponentRemoveIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Unlike the destroy create message, the remove form has no Type field.
        /// </summary>
        public static void _WriteNTS_TerrainJobDestroyBuildComponentRemove_None(NetworkWriter writer, NTS_TerrainJobDestroyBuildComponentRemove value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteDestroyBuildComponentRemoveIDs(writer, value.NTIdentityIDs);
            // In this message the byte block is the field named Typed, not Types; both the write
            // and the read use Typed.
            writer.WriteBytesFull(value.Typed);
        }

        /// <summary>
        /// Reads OwnerID, the IDs and Typed, in the same order they were written.
        /// </summary>
        public static NTS_TerrainJobDestroyBuildComponentRemove _ReadNTS_TerrainJobDestroyBuildComponentRemove_None(NetworkReader reader)
        {
            return new NTS_TerrainJobDestroyBuildComponentRemove
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Typed = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes the ID array for the mine-blocks remove message.
        /// </summary>
        public static void WriteMineBlocksRemoveIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes OwnerID, then the IDs, then Types.
        /// </summary>
        public static void _WriteNTS_TerrainJobMineBlocksRemove_None(NetworkWriter writer, NTS_TerrainJobMineBlocksRemove value)
        {
            writer.WritePackedUInt32((uint)value.OwnerID);
            GeneratedNetworkCode.WriteMineBlocksRemoveIDs(writer, value.NTIdentityIDs);
            writer.WriteBytesFull(value.Types);
        }

        /// <summary>
        /// Reads the three fields in write order.
        /// </summary>
        public static NTS_TerrainJobMineBlocksRemove _ReadNTS_TerrainJobMineBlocksRemove_None(NetworkReader reader)
        {
            return new NTS_TerrainJobMineBlocksRemove
            {
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentityIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader),
                Types = reader.ReadBytesAndSize()
            };
        }

        /// <summary>
        /// Writes a mineral resource count update: timestamp, source ID and Count, all packed.
        /// </summary>
        public static void _WriteNTS_TerrainMineralResourceChangeCount_None(NetworkWriter writer, NTS_TerrainMineralResourceChangeCount value)
        {
            // Timestamps go through ulong so the packed 64-bit encoding applies, and the reader
            // casts them back to long.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDTerrainMineralResourceSource);
            writer.WritePackedUInt32((uint)value.Count);
        }

        /// <summary>
        /// Reads the timestamp, source ID and Count in write order.
        /// </summary>
        public static NTS_TerrainMineralResourceChangeCount _ReadNTS_TerrainMineralResourceChangeCount_None(NetworkReader reader)
        {
            return new NTS_TerrainMineralResourceChangeCount
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIDTerrainMineralResourceSource = (int)reader.ReadPackedUInt32(),
                Count = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a plant spawn, with the nested identity and skill sync structs interleaved among
        /// plain fields; the read below must keep the same order.
        /// </summary>
        public static void _WriteNTS_TerrainPlanSpawn_None(NetworkWriter writer, NTS_TerrainPlanSpawn value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            // The nested identity is written right after TimeStamp by its own helper, so the read
            // must call _ReadNTS_NTIdentity_None at the same point.
            GeneratedNetworkCode._WriteNTS_NTIdentity_None(writer, value.NTS_NTIdentity);
            writer.WritePackedUInt32((uint)value.TerrainBlockID);
            writer.WritePackedUInt32((uint)value.ItemID);
            // YRotataion is a raw float, so it takes a fixed width, unlike the packed ints around
            // it.
            writer.Write(value.YRotataion);
            // The reader takes ScaleFactor with ReadVector3, so three floats follow here in order.
            writer.Write(value.ScaleFactor);
            writer.WritePackedUInt32((uint)value.PlantObjectIndex);
            writer.Write(value.GrowTime);
            // Skill sync info closes the message, and the reader ends with its matching read.
            GeneratedNetworkCode._WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        /// <summary>
        /// Reads the nine fields in write order, with the two nested structs decoded by their own
        /// helpers.
        /// </summary>
        public static NTS_TerrainPlanSpawn _ReadNTS_TerrainPlanSpawn_None(NetworkReader reader)
        {
            return new NTS_TerrainPlanSpawn
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTS_NTIdentity = GeneratedNetworkCode._ReadNTS_NTIdentity_None(reader),
                TerrainBlockID = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                YRotataion = reader.ReadSingle(),
                ScaleFactor = reader.ReadVector3(),
                PlantObjectIndex = (int)reader.ReadPackedUInt32(),
                GrowTime = reader.ReadSingle(),
                NTS_NpcSkillSyncInfo = GeneratedNetworkCode._ReadNTS_NpcSkillSyncInfo_None(reader)
            };
        }

        /// <summary>
        /// Writes the IDs of plants to recover as a count followed by packed values.
        /// </summary>
        public static void WritePlantsRecoverIDs(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes the timestamp followed by the ID array; NTIdentidyIDs is the field's own
        /// spelling.
        /// </summary>
        public static void _WriteNTS_TerrainPlantsRecover_None(NetworkWriter writer, NTS_TerrainPlantsRecover value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            GeneratedNetworkCode.WritePlantsRecoverIDs(writer, value.NTIdentidyIDs);
        }

        /// <summary>
        /// Reads the timestamp, then the ID array.
        /// </summary>
        public static NTS_TerrainPlantsRecover _ReadNTS_TerrainPlantsRecover_None(NetworkReader reader)
        {
            return new NTS_TerrainPlantsRecover
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentidyIDs = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes a tree spawn: five packed ints after the timestamp, then Rotation and Scale as
        /// single floats.
        /// </summary>
        public static void _WriteNTS_TerrainTreeSpawn_None(NetworkWriter writer, NTS_TerrainTreeSpawn value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentidyID);
            writer.WritePackedUInt32((uint)value.NTIdentityTerrainBlock);
            writer.WritePackedUInt32((uint)value.ItemID);
            writer.WritePackedUInt32((uint)value.ObjectIndex);
            writer.WritePackedUInt32((uint)value.GrowStage);
            // Rotation here is one float, read back by ReadSingle, not a quaternion.
            writer.Write(value.Rotation);
            writer.Write(value.Scale);
        }

        /// <summary>
        /// Reads the eight fields in write order.
        /// </summary>
        public static NTS_TerrainTreeSpawn _ReadNTS_TerrainTreeSpawn_None(NetworkReader reader)
        {
            return new NTS_TerrainTreeSpawn
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentidyID = (int)reader.ReadPackedUInt32(),
                NTIdentityTerrainBlock = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32(),
                ObjectIndex = (int)reader.ReadPackedUInt32(),
                GrowStage = (int)reader.ReadPackedUInt32(),
                Rotation = reader.ReadSingle(),
                Scale = reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes the terrain block indices for a zone, using the same count-plus-packed layout.
        /// </summary>
        public static void WriteZoneTerrainBlockIndices(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[(int)i]);
            }
        }

        /// <summary>
        /// Writes a zone snapshot: timestamp, owner, zone ID, two enums, then the block indices.
        /// </summary>
        public static void _WriteNTS_TerrainZoneInfoTotal_None(NetworkWriter writer, NTS_TerrainZoneInfoTotal value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.OwnerID);
            writer.WritePackedUInt32((uint)value.NTIdentidyID);
            // Both enums go out as fixed four-byte ints through Write(int), not packed, and the
            // reader pairs them with ReadInt32.
            writer.Write((int)value.Type);
            writer.Write((int)value.CreateMode);
            GeneratedNetworkCode.WriteZoneTerrainBlockIndices(writer, value.TerrainBlockIndices);
        }

        /// <summary>
        /// Casts the read ints back to the enum types without range checks, so an unknown number
        /// becomes an unnamed enum value.
        /// </summary>
        public static NTS_TerrainZoneInfoTotal _ReadNTS_TerrainZoneInfoTotal_None(NetworkReader reader)
        {
            return new NTS_TerrainZoneInfoTotal
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                OwnerID = (int)reader.ReadPackedUInt32(),
                NTIdentidyID = (int)reader.ReadPackedUInt32(),
                Type = (TerrainZone.TYPE)reader.ReadInt32(),
                CreateMode = (PlayerTerrainZoneController.CREATE_MODE)reader.ReadInt32(),
                TerrainBlockIndices = GeneratedNetworkCode._ReadArrayInt32_None(reader)
            };
        }

        /// <summary>
        /// Writes a zone plant assignment: timestamp, zone ID, then item ID.
        /// </summary>
        public static void _WriteNTS_TerrainZonePlantsSetPlant_None(NetworkWriter writer, NTS_TerrainZonePlantsSetPlant value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIdZone);
            writer.WritePackedUInt32((uint)value.ItemID);
        }

        public static NTS_TerrainZonePlantsSetPlant _ReadNTS_TerrainZonePlantsSetPlant_None(NetworkReader reader)
        {
            return new NTS_TerrainZonePlantsSetPlant
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityIdZone = (int)reader.ReadPackedUInt32(),
                ItemID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// The clear message holds only the zone ID and, unlike the set message, no timestamp.
        /// </summary>
        public static void _WriteNTS_TerrainZonePlantsClearPlant_None(NetworkWriter writer, NTS_TerrainZonePlantsClearPlant value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIdZone);
        }

        /// <summary>
        /// Reads the single zone ID.
        /// </summary>
        public static NTS_TerrainZonePlantsClearPlant _ReadNTS_TerrainZonePlantsClearPlant_None(NetworkReader reader)
        {
            return new NTS_TerrainZonePlantsClearPlant
            {
                NTIdentityIdZone = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a destroy request as a timestamp and one identity ID.
        /// </summary>
        public static void _WriteNTS_DestroyByNTIdentityID_None(NetworkWriter writer, NTS_DestroyByNTIdentityID value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityID);
        }

        /// <summary>
        /// Reads the timestamp, then the identity ID.
        /// </summary>
        public static NTS_DestroyByNTIdentityID _ReadNTS_DestroyByNTIdentityID_None(NetworkReader reader)
        {
            return new NTS_DestroyByNTIdentityID
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                NTIdentityID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes one weather schedule entry: the item ID, then packed start and end timestamps.
        /// </summary>
        public static void _WriteNTS_WeatherChangeEntry_None(NetworkWriter writer, NTS_WeatherChangeEntry value)
        {
            writer.WritePackedUInt32((uint)value.WeatherItemID);
            writer.WritePackedUInt64((ulong)value.TimeStampStart);
            writer.WritePackedUInt64((ulong)value.TimeStampEnd);
        }

        /// <summary>
        /// Writes the entry array as a ushort count, then each entry inline through the entry
        /// writer.
        /// </summary>
        public static void _WriteArrayNTS_WeatherChangeEntry_None(NetworkWriter writer, NTS_WeatherChangeEntry[] value)
        {
            if (value == null)
            {
                // A null array writes count zero, and the array reader below turns zero into an
                // empty array, so null arrives as empty.
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                GeneratedNetworkCode._WriteNTS_WeatherChangeEntry_None(writer, value[(int)i]);
            }
        }

        /// <summary>
        /// The update message consists only of the entry array.
        /// </summary>
        public static void _WriteNTS_WeatherUpdateWeatherChangeEntries_None(NetworkWriter writer, NTS_WeatherUpdateWeatherChangeEntries value)
        {
            GeneratedNetworkCode._WriteArrayNTS_WeatherChangeEntry_None(writer, value.NTS_WeatherChangeEntries);
        }

        /// <summary>
        /// Reads the three entry fields in write order.
        /// </summary>
        public static NTS_WeatherChangeEntry _ReadNTS_WeatherChangeEntry_None(NetworkReader reader)
        {
            return new NTS_WeatherChangeEntry
            {
                WeatherItemID = (int)reader.ReadPackedUInt32(),
                TimeStampStart = (long)reader.ReadPackedUInt64(),
                TimeStampEnd = (long)reader.ReadPackedUInt64()
            };
        }

        /// <summary>
        /// Reads the ushort count, then that many entries back to back. A count of 3 consumes three
        /// entries of three packed values each.
        /// </summary>
        public static NTS_WeatherChangeEntry[] _ReadArrayNTS_WeatherChangeEntry_None(NetworkReader reader)
        {
            int count = (int)reader.ReadUInt16();
            if (count == 0)
            {
                // A zero count yields a fresh empty array rather than null.
                return new NTS_WeatherChangeEntry[0];
            }
            NTS_WeatherChangeEntry[] array = new NTS_WeatherChangeEntry[count];
            int i = 0;
            while (i < count)
            {
                array[i] = GeneratedNetworkCode._ReadNTS_WeatherChangeEntry_None(reader);
                i++;
            }
            return array;
        }

        /// <summary>
        /// Reads the entry array, which is the message's only field.
        /// </summary>
        public static NTS_WeatherUpdateWeatherChangeEntries _ReadNTS_WeatherUpdateWeatherChangeEntries_None(NetworkReader reader)
        {
            return new NTS_WeatherUpdateWeatherChangeEntries
            {
                NTS_WeatherChangeEntries = GeneratedNetworkCode._ReadArrayNTS_WeatherChangeEntry_None(reader)
            };
        }

        /// <summary>
        /// Writes a weather change: ID, start timestamp, TransitionTime as a float, then a packed
        /// seed.
        /// </summary>
        public static void _WriteNTS_WeatherChange_None(NetworkWriter writer, NTS_WeatherChange value)
        {
            writer.WritePackedUInt32((uint)value.WeatherID);
            writer.WritePackedUInt64((ulong)value.TimeStampStart);
            writer.Write(value.TransitionTime);
            // The seed is cast to uint, and negative seeds round-trip through the reader's int
            // cast.
            writer.WritePackedUInt32((uint)value.SeedLightingStrikeManager);
        }

        /// <summary>
        /// Reads the four fields in write order.
        /// </summary>
        public static NTS_WeatherChange _ReadNTS_WeatherChange_None(NetworkReader reader)
        {
            return new NTS_WeatherChange
            {
                WeatherID = (int)reader.ReadPackedUInt32(),
                TimeStampStart = (long)reader.ReadPackedUInt64(),
                TransitionTime = reader.ReadSingle(),
                SeedLightingStrikeManager = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a lightning strike as a Vector3 position followed by a packed seed.
        /// </summary>
        public static void _WriteNTS_WeatherSpawnLightingStrike_None(NetworkWriter writer, NTS_WeatherSpawnLightingStrike value)
        {
            writer.Write(value.Position);
            writer.WritePackedUInt32((uint)value.Seed);
        }

        /// <summary>
        /// Reads the position, then the seed.
        /// </summary>
        public static NTS_WeatherSpawnLightingStrike _ReadNTS_WeatherSpawnLightingStrike_None(NetworkReader reader)
        {
            return new NTS_WeatherSpawnLightingStrike
            {
                Position = reader.ReadVector3(),
                Seed = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Writes a weather state snapshot: a timestamp plus two bools.
        /// </summary>
        public static void _WriteNTS_WeatherUpdate_None(NetworkWriter writer, NTS_WeatherUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.Write(value.IsRaining);
            writer.Write(value.IsNightTime);
        }

        /// <summary>
        /// Reads the timestamp, then IsRaining, then IsNightTime.
        /// </summary>
        public static NTS_WeatherUpdate _ReadNTS_WeatherUpdate_None(NetworkReader reader)
        {
            return new NTS_WeatherUpdate
            {
                TimeStamp = (long)reader.ReadPackedUInt64(),
                IsRaining = reader.ReadBoolean(),
                IsNightTime = reader.ReadBoolean()
            };
        }

        /// <summary>
        /// Writes player movement: a packed client ID, a Vector3 position and a Quaternion
        /// rotation.
        /// </summary>
        public static void _WriteNTS_NTPlayerMovement_None(NetworkWriter writer, NTS_NTPlayerMovement value)
        {
            writer.WritePackedUInt32((uint)value.ClientID);
            writer.Write(value.Position);
            writer.Write(value.Rotation);
        }

        /// <summary>
        /// Reads the three movement fields in write order.
        /// </summary>
        public static NTS_NTPlayerMovement _ReadNTS_NTPlayerMovement_None(NetworkReader reader)
        {
            return new NTS_NTPlayerMovement
            {
                ClientID = (int)reader.ReadPackedUInt32(),
                Position = reader.ReadVector3(),
                Rotation = reader.ReadQuaternion()
            };
        }

        /// <summary>
        /// Writes a settings load message that carries a single identity ID.
        /// </summary>
        public static void _WriteNTS_LoadNTSettings_None(NetworkWriter writer, NTS_LoadNTSettings value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityID);
        }

        /// <summary>
        /// The large-data header carries only TotalSize, packed.
        /// </summary>
        public static void _WriteNTS_LargeDataHead_None(NetworkWriter writer, NTS_LargeDataHead value)
        {
            writer.WritePackedUInt32((uint)value.TotalSize);
        }

        /// <summary>
        /// Writes one owner-ID mapping: the load owner first, then the mapped owner.
        /// </summary>
        public static void _WriteNTS_LoadOwnerIDMapper_None(NetworkWriter writer, NTS_LoadOwnerIDMapper value)
        {
            writer.WritePackedUInt32((uint)value.LoadOwnerID);
            writer.WritePackedUInt32((uint)value.MappedOwnerID);
        }

        /// <summary>
        /// Writes the mapping array as a count followed by entries inline; a null array writes only
        /// a zero count.
        /// </summary>
        public static void _WriteArrayNTS_LoadOwnerIDMapper_None(NetworkWriter writer, NTS_LoadOwnerIDMapper[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort count = (ushort)value.Length;
            writer.Write(count);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                GeneratedNetworkCode._WriteNTS_LoadOwnerIDMapper_None(writer, value[(int)i]);
            }
        }

        /// <summary>
        /// The B message wraps only the mapping array.
        /// </summary>
        public static void _WriteNTS_LoadOwnerIDMappersB_None(NetworkWriter writer, NTS_LoadOwnerIDMappersB value)
        {
            GeneratedNetworkCode._WriteArrayNTS_LoadOwnerIDMapper_None(writer, value.NTS_LoadOwnerIDMappers);
        }

        /// <summary>
        /// Reads the single identity ID.
        /// </summary>
        public static NTS_LoadNTSettings _ReadNTS_LoadNTSettings_None(NetworkReader reader)
        {
            return new NTS_LoadNTSettings
            {
                NTIdentityID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Reads the packed TotalSize.
        /// </summary>
        public static NTS_LargeDataHead _ReadNTS_LargeDataHead_None(NetworkReader reader)
        {
            return new NTS_LargeDataHead
            {
                TotalSize = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Reads LoadOwnerID, then MappedOwnerID, in write order.
        /// </summary>
        public static NTS_LoadOwnerIDMapper _ReadNTS_LoadOwnerIDMapper_None(NetworkReader reader)
        {
            return new NTS_LoadOwnerIDMapper
            {
                LoadOwnerID = (int)reader.ReadPackedUInt32(),
                MappedOwnerID = (int)reader.ReadPackedUInt32()
            };
        }

        /// <summary>
        /// Reads a ushort count, then that many mappings; a zero count returns an empty array, so a
        /// null sent array arrives empty.
        /// </summary>
        public static NTS_LoadOwnerIDMapper[] _ReadArrayNTS_LoadOwnerIDMapper_None(NetworkReader reader)
        {
            int count = (int)reader.ReadUInt16();
            if (count == 0)
            {
                return new NTS_LoadOwnerIDMapper[0];
            }
            NTS_LoadOwnerIDMapper[] array = new NTS_LoadOwnerIDMapper[count];
            int i = 0;
            while (i < count)
            {
                array[i] = GeneratedNetworkCode._ReadNTS_LoadOwnerIDMapper_None(reader);
                i++;
            }
            return array;
        }

        /// <summary>
        /// Reads the mapping array, which is the message's only field.
        /// </summary>
        public static NTS_LoadOwnerIDMappersB _ReadNTS_LoadOwnerIDMappersB_None(NetworkReader reader)
        {
            return new NTS_LoadOwnerIDMappersB
            {
                NTS_LoadOwnerIDMappers = GeneratedNetworkCode._ReadArrayNTS_LoadOwnerIDMapper_None(reader)
            };
        }

        /// <summary>
        /// Writes a data chunk: a packed Index, then the Data bytes as a length-prefixed block.
        /// </summary>
        public static void _WriteNTS_LargeDataData_None(NetworkWriter writer, NTS_LargeDataData value)
        {
            writer.WritePackedUInt32((uint)value.Index);
            writer.WriteBytesFull(value.Data);
        }

        /// <summary>
        /// Reads Index, then Data, matching the write order.
        /// </summary>
        public static NTS_LargeDataData _ReadNTS_LargeDataData_None(NetworkReader reader)
        {
            return new NTS_LargeDataData
            {
                Index = (int)reader.ReadPackedUInt32(),
                Data = reader.ReadBytesAndSize()
            };
        }
    }
}
