/*
 * Converts npc job setup structs, an npc combat-state message and a speed-mode message to and from
 * a UNET NetworkWriter/NetworkReader stream. The stream carries only values, with no field tags,
 * so each write method has a read twin that must consume the same fields in exactly the same
 * order. Reordering one side shifts every later value. Most job structs begin with the shared npc
 * init struct, and several embed an item container collector that ends in a counted int array.
 * Nested calls therefore run depth-first through the same writer or reader, and the only state
 * they share is that stream position. A null array is sent as a zero count and comes back as an
 * empty array, never as null.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    /// <summary>
    /// Serializers of the npc job start messages (with the combat state flag and the game speed)
    /// that the other pieces lack. Each pair writes the struct's public fields in declaration order and reads them back
    /// in the same order, with the same packing as the other pieces: Int32 and byte packed as
    /// UInt32, Int64 as UInt64, nested NTS_ structs through their own pair, arrays as a UInt16
    /// count followed by the elements.
    /// </summary>
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// The break-up list and the path-reset list go out back to back, each with its own count.
        /// That count is how the reader knows where the first list ends and the second begins;
        /// either list may be empty or null.
        /// </summary>
        public static void _WriteNTS_CreatureJobBreakUpAndPathInit_None(NetworkWriter writer, NTS_CreatureJobBreakUpAndPathInit value)
        {
            _WriteArrayNTS_CreatureJobBreakUpInit_None(writer, value.NTS_CreatureJobBreakUpInits);
            _WriteArrayNTS_CreatureJobNpcInit_None(writer, value.NTS_CreatureJobPathReset);
        }

        public static NTS_CreatureJobBreakUpAndPathInit _ReadNTS_CreatureJobBreakUpAndPathInit_None(NetworkReader reader)
        {
            // Object initializer members are evaluated in textual order, so the two array reads
            // match the write order above. Swapping these lines would parse the path resets as
            // break-up entries.
            return new NTS_CreatureJobBreakUpAndPathInit
            {
                NTS_CreatureJobBreakUpInits = _ReadArrayNTS_CreatureJobBreakUpInit_None(reader),
                NTS_CreatureJobPathReset = _ReadArrayNTS_CreatureJobNpcInit_None(reader),
            };
        }

        /// <summary>
        /// Each break-up entry is the shared npc init struct followed by one packed Type value.
        /// </summary>
        public static void _WriteNTS_CreatureJobBreakUpInit_None(NetworkWriter writer, NTS_CreatureJobBreakUpInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            // The cast to uint keeps the value unchanged: a Type of 3 is written as 3, and the
            // reader's (byte) cast restores 3.
            writer.WritePackedUInt32((uint)value.Type);
        }

        public static NTS_CreatureJobBreakUpInit _ReadNTS_CreatureJobBreakUpInit_None(NetworkReader reader)
        {
            // The (byte) cast keeps only the low eight bits of whatever number the stream holds.
            // The writer must therefore send values from 0 to 255 for this field to come back
            // intact.
            return new NTS_CreatureJobBreakUpInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Consume setup layout: npc init, three small codes (Type, CheckType, JobType), an item
        /// collector, then a build component network id and a slot index.
        /// </summary>
        public static void _WriteNTS_CreatureJobConsumeInit_None(NetworkWriter writer, NTS_CreatureJobConsumeInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.CheckType);
            writer.WritePackedUInt32((uint)value.JobType);
            // The collector ends in a variable-length id array. The byte offset of the build
            // component id and slot index below depends on that array's length, so the reader must
            // parse the whole collector before reading them.
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            // Int32 ids go through (uint) so negative values survive: -1 is written as the
            // unsigned 4294967295, and the reader's (int) cast turns it back into -1.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SlotIndex);
        }

        public static NTS_CreatureJobConsumeInit _ReadNTS_CreatureJobConsumeInit_None(NetworkReader reader)
        {
            // Reads mirror the writer step for step: npc init, the three (byte)-cast codes, the
            // collector, then the two ints reinterpreted from unsigned.
            return new NTS_CreatureJobConsumeInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                CheckType = (byte)reader.ReadPackedUInt32(),
                JobType = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                SlotIndex = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Interact setup interleaves packed integers and plain booleans: type codes, two network
        /// ids, two flags, an event id, then two more flags. The read side has to keep that exact
        /// interleaving.
        /// </summary>
        public static void _WriteNTS_CreatureJobInteractInit_None(NetworkWriter writer, NTS_CreatureJobInteractInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.SubType);
            writer.WritePackedUInt32((uint)value.NTIdentityIDObjectInteract);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponentInteract);
            // Booleans use the writer's bool overload rather than packing. The reader takes them
            // back with ReadBoolean at the same positions.
            writer.Write(value.IsInteract);
            writer.Write(value.IsInteractor);
            writer.WritePackedUInt32((uint)value.EventID);
            writer.Write(value.IsBackToTable);
            writer.Write(value.IsForced);
        }

        public static NTS_CreatureJobInteractInit _ReadNTS_CreatureJobInteractInit_None(NetworkReader reader)
        {
            // Four ReadBoolean calls sit between and after the packed reads, in the order the
            // writer placed the flags; a flag read one slot early would consume part of a packed
            // integer instead.
            return new NTS_CreatureJobInteractInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                SubType = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDObjectInteract = (int)reader.ReadPackedUInt32(),
                NTIdentityIDBuildComponentInteract = (int)reader.ReadPackedUInt32(),
                IsInteract = reader.ReadBoolean(),
                IsInteractor = reader.ReadBoolean(),
                EventID = (int)reader.ReadPackedUInt32(),
                IsBackToTable = reader.ReadBoolean(),
                IsForced = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Collector layout: item id, remove count, the ignore-forbid flag, then a counted array of
        /// network ids. It is embedded inside several job setup structs, so its size changes their
        /// layout too.
        /// </summary>
        public static void _WriteNTS_ItemContainerCollector_None(NetworkWriter writer, NTS_ItemContainerCollector value)
        {
            writer.WritePackedUInt32((uint)value.ItemID);
            // RemoveCount is packed like the ids. A count of 5 round-trips as 5, and a negative
            // count comes back unchanged through the paired uint and int casts.
            writer.WritePackedUInt32((uint)value.RemoveCount);
            writer.Write(value.IsIgnoreForbid);
            // The id array sits last, so its length decides where the next field of any enclosing
            // struct starts. A null array is sent as a zero count.
            _WriteArrayInt32_None(writer, value.NTIdentidyIDs);
        }

        /// <summary>
        /// The id array is read last, so a collector built here holds an empty array rather than
        /// null when the sender had none.
        /// </summary>
        public static NTS_ItemContainerCollector _ReadNTS_ItemContainerCollector_None(NetworkReader reader)
        {
            return new NTS_ItemContainerCollector
            {
                ItemID = (int)reader.ReadPackedUInt32(),
                RemoveCount = (int)reader.ReadPackedUInt32(),
                IsIgnoreForbid = reader.ReadBoolean(),
                NTIdentidyIDs = _ReadArrayInt32_None(reader),
            };
        }

        /// <summary>
        /// The zone target carries a single terrain block int and forms the tail of the
        /// transport-to-zone setup.
        /// </summary>
        public static void _WriteNTS_ItemContainerTerrainZoneTarget_None(NetworkWriter writer, NTS_ItemContainerTerrainZoneTarget value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityTerrainBlock);
        }

        public static NTS_ItemContainerTerrainZoneTarget _ReadNTS_ItemContainerTerrainZoneTarget_None(NetworkReader reader)
        {
            return new NTS_ItemContainerTerrainZoneTarget
            {
                NTIdentityTerrainBlock = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Pre-build setup layout: npc init, one check code, then a counted list of build component
        /// network ids.
        /// </summary>
        public static void _WriteNTS_NpcJobBuildBuildComponentPreInit_None(NetworkWriter writer, NTS_NpcJobBuildBuildComponentPreInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.CheckType);
            _WriteArrayInt32_None(writer, value.NTIdentityIDsBuildComponentPre);
        }

        /// <summary>
        /// A zero count on the wire yields an empty id array here, so the read result never holds
        /// null ids.
        /// </summary>
        public static NTS_NpcJobBuildBuildComponentPreInit _ReadNTS_NpcJobBuildBuildComponentPreInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobBuildBuildComponentPreInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                CheckType = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDsBuildComponentPre = _ReadArrayInt32_None(reader),
            };
        }

        /// <summary>
        /// Clear-items layout: after npc init, a check code and the collector, come three ints: a
        /// build component id and two terrain block values, Target before PickUp.
        /// </summary>
        public static void _WriteNTS_NpcJobBuildClearItemsInit_None(NetworkWriter writer, NTS_NpcJobBuildClearItemsInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.CheckType);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponentPre);
            writer.WritePackedUInt32((uint)value.TerrainBlockTarget);
            writer.WritePackedUInt32((uint)value.TerrainBlockPickUp);
        }

        /// <summary>
        /// The two terrain block ints are read Target first, then PickUp, matching the writer; the
        /// wire has no names, so swapping them would silently exchange the two blocks.
        /// </summary>
        public static NTS_NpcJobBuildClearItemsInit _ReadNTS_NpcJobBuildClearItemsInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobBuildClearItemsInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                CheckType = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTIdentityIDBuildComponentPre = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                TerrainBlockPickUp = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Component action layout: npc init, Type and CheckType codes, a target network id and a
        /// slot index, all packed.
        /// </summary>
        public static void _WriteNTS_NpcJobBuildComponentActionInit_None(NetworkWriter writer, NTS_NpcJobBuildComponentActionInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.CheckType);
            writer.WritePackedUInt32((uint)value.NTIdentityIDTarget);
            writer.WritePackedUInt32((uint)value.SlotIndex);
        }

        public static NTS_NpcJobBuildComponentActionInit _ReadNTS_NpcJobBuildComponentActionInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobBuildComponentActionInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                CheckType = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDTarget = (int)reader.ReadPackedUInt32(),
                SlotIndex = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Equip: IsIgnoreOwner follows the collector, so it can be read only after the collector's
        /// id array has been fully consumed.
        /// </summary>
        public static void _WriteNTS_NpcJobEquipInit_None(NetworkWriter writer, NTS_NpcJobEquipInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            writer.Write(value.IsIgnoreOwner);
        }

        public static NTS_NpcJobEquipInit _ReadNTS_NpcJobEquipInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobEquipInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                IsIgnoreOwner = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Make-science layout: npc init, a build component network id, then the continue-job flag
        /// as a plain bool.
        /// </summary>
        public static void _WriteNTS_NpcJobMakeScienceInit_None(NetworkWriter writer, NTS_NpcJobMakeScienceInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsContinueJob);
        }

        public static NTS_NpcJobMakeScienceInit _ReadNTS_NpcJobMakeScienceInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobMakeScienceInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsContinueJob = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Medicate: MedicateType is written before JobType, and the reader takes them in that
        /// order; the collector and the status controller id come after both codes.
        /// </summary>
        public static void _WriteNTS_NpcJobMedicateInit_None(NetworkWriter writer, NTS_NpcJobMedicateInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.MedicateType);
            writer.WritePackedUInt32((uint)value.JobType);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            writer.WritePackedUInt32((uint)value.NTIdentityIDStatusControllerMedicate);
        }

        public static NTS_NpcJobMedicateInit _ReadNTS_NpcJobMedicateInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobMedicateInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                MedicateType = (byte)reader.ReadPackedUInt32(),
                JobType = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTIdentityIDStatusControllerMedicate = (int)reader.ReadPackedUInt32(),
            };
        }

        public static void _WriteNTS_NpcJobRepairBuildComponentInit_None(NetworkWriter writer, NTS_NpcJobRepairBuildComponentInit value)
        {
            // The struct has no fields: nothing goes on the wire.
        }

        /// <summary>
        /// Reads nothing, matching the empty writer, and returns a default struct. Whatever follows
        /// in the stream is read right where the previous field ended.
        /// </summary>
        public static NTS_NpcJobRepairBuildComponentInit _ReadNTS_NpcJobRepairBuildComponentInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobRepairBuildComponentInit
            {

            };
        }

        /// <summary>
        /// Plant-harvest layout: npc init, the target terrain block, then the direct-job flag.
        /// </summary>
        public static void _WriteNTS_NpcJobTerrainPlantHarvestInit_None(NetworkWriter writer, NTS_NpcJobTerrainPlantHarvestInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.TerrainBlockTarget);
            writer.Write(value.IsDirectJob);
        }

        public static NTS_NpcJobTerrainPlantHarvestInit _ReadNTS_NpcJobTerrainPlantHarvestInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTerrainPlantHarvestInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
                IsDirectJob = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Plant-prepare layout: npc init followed only by the target terrain block.
        /// </summary>
        public static void _WriteNTS_NpcJobTerrainPlantPrepareInit_None(NetworkWriter writer, NTS_NpcJobTerrainPlantPrepareInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.TerrainBlockTarget);
        }

        public static NTS_NpcJobTerrainPlantPrepareInit _ReadNTS_NpcJobTerrainPlantPrepareInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTerrainPlantPrepareInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Fuel transport: after the collector come the build component id and the fuel index,
        /// packed as unsigned like the other ints.
        /// </summary>
        public static void _WriteNTS_NpcJobTransportFuelToBuildComponentInit_None(NetworkWriter writer, NTS_NpcJobTransportFuelToBuildComponentInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.FuelIndex);
        }

        public static NTS_NpcJobTransportFuelToBuildComponentInit _ReadNTS_NpcJobTransportFuelToBuildComponentInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTransportFuelToBuildComponentInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                FuelIndex = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Transport-from-component layout has no collector: after npc init and Type come four
        /// packed ints, namely component id, slot index, count and target terrain block.
        /// </summary>
        public static void _WriteNTS_NpcJobTransportItemFromBuildComponentInit_None(NetworkWriter writer, NTS_NpcJobTransportItemFromBuildComponentInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SlotIndex);
            writer.WritePackedUInt32((uint)value.Count);
            writer.WritePackedUInt32((uint)value.TerrainBlockTarget);
        }

        /// <summary>
        /// The four ints are read in the writer's order; Count is restored through (int), so a
        /// negative count round-trips just as a positive one does.
        /// </summary>
        public static NTS_NpcJobTransportItemFromBuildComponentInit _ReadNTS_NpcJobTransportItemFromBuildComponentInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTransportItemFromBuildComponentInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                SlotIndex = (int)reader.ReadPackedUInt32(),
                Count = (int)reader.ReadPackedUInt32(),
                TerrainBlockTarget = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Transport-to-component layout: npc init, Type, the collector, then the component id and
        /// slot index.
        /// </summary>
        public static void _WriteNTS_NpcJobTransportItemToBuildComponentInit_None(NetworkWriter writer, NTS_NpcJobTransportItemToBuildComponentInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SlotIndex);
        }

        public static NTS_NpcJobTransportItemToBuildComponentInit _ReadNTS_NpcJobTransportItemToBuildComponentInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTransportItemToBuildComponentInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                SlotIndex = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Three nested structs in a row: npc init, the collector, then the target groups. Each one
        /// consumes its own variable-length arrays before the next one starts.
        /// </summary>
        public static void _WriteNTS_NpcJobTransportItemToBuildComponentPreInit_None(NetworkWriter writer, NTS_NpcJobTransportItemToBuildComponentPreInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            _WriteNTS_BuildComponentsPreNpcTargets_None(writer, value.NTS_BuildComponentsPreNpcTargets);
        }

        public static NTS_NpcJobTransportItemToBuildComponentPreInit _ReadNTS_NpcJobTransportItemToBuildComponentPreInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTransportItemToBuildComponentPreInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTS_BuildComponentsPreNpcTargets = _ReadNTS_BuildComponentsPreNpcTargets_None(reader),
            };
        }

        /// <summary>
        /// Zone transport: npc init, the collector, then the one-int zone target, each through its
        /// own writer.
        /// </summary>
        public static void _WriteNTS_NpcJobTransportItemToZoneInit_None(NetworkWriter writer, NTS_NpcJobTransportItemToZoneInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            _WriteNTS_ItemContainerCollector_None(writer, value.NTS_ItemContainerCollector);
            _WriteNTS_ItemContainerTerrainZoneTarget_None(writer, value.NTS_ItemContainerTerrainZoneTarget);
        }

        public static NTS_NpcJobTransportItemToZoneInit _ReadNTS_NpcJobTransportItemToZoneInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobTransportItemToZoneInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                NTS_ItemContainerCollector = _ReadNTS_ItemContainerCollector_None(reader),
                NTS_ItemContainerTerrainZoneTarget = _ReadNTS_ItemContainerTerrainZoneTarget_None(reader),
            };
        }

        public static void _WriteNTS_NpcJobUseArtilleryChangePosition_None(NetworkWriter writer, NTS_NpcJobUseArtilleryChangePosition value)
        {
            // The struct has no fields: nothing goes on the wire.
        }

        /// <summary>
        /// Returns a default struct without touching the reader, mirroring the writer.
        /// </summary>
        public static NTS_NpcJobUseArtilleryChangePosition _ReadNTS_NpcJobUseArtilleryChangePosition_None(NetworkReader reader)
        {
            return new NTS_NpcJobUseArtilleryChangePosition
            {

            };
        }

        /// <summary>
        /// Artillery setup layout: npc init, a Type code, then the build component network id.
        /// </summary>
        public static void _WriteNTS_NpcJobUseArtilleryInit_None(NetworkWriter writer, NTS_NpcJobUseArtilleryInit value)
        {
            _WriteNTS_CreatureJobNpcInit_None(writer, value.NTS_NpcJobNpcInit);
            writer.WritePackedUInt32((uint)value.Type);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
        }

        public static NTS_NpcJobUseArtilleryInit _ReadNTS_NpcJobUseArtilleryInit_None(NetworkReader reader)
        {
            return new NTS_NpcJobUseArtilleryInit
            {
                NTS_NpcJobNpcInit = _ReadNTS_CreatureJobNpcInit_None(reader),
                Type = (byte)reader.ReadPackedUInt32(),
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// Combat-state message layout: the npc network id, the combat flag, then the InvalidType
        /// code, which the reader restores through a (byte) cast.
        /// </summary>
        public static void _WriteNTS_NpcSetCombatState_None(NetworkWriter writer, NTS_NpcSetCombatState value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.Write(value.IsInCombatState);
            writer.WritePackedUInt32((uint)value.InvalidType);
        }

        public static NTS_NpcSetCombatState _ReadNTS_NpcSetCombatState_None(NetworkReader reader)
        {
            return new NTS_NpcSetCombatState
            {
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                IsInCombatState = reader.ReadBoolean(),
                InvalidType = (byte)reader.ReadPackedUInt32(),
            };
        }

        /// <summary>
        /// The enum is cast to uint for packing, so its numeric value is what travels, not its
        /// name.
        /// </summary>
        public static void _WriteNTS_SetSpeedMode_None(NetworkWriter writer, NTS_SetSpeedMode value)
        {
            writer.WritePackedUInt32((uint)value.SpeedMode);
        }

        /// <summary>
        /// The cast back to SPEEDMODE does not check the number. A value with no matching member
        /// becomes an unnamed enum value rather than raising an error.
        /// </summary>
        public static NTS_SetSpeedMode _ReadNTS_SetSpeedMode_None(NetworkReader reader)
        {
            return new NTS_SetSpeedMode
            {
                SpeedMode = (NTTimeManager.SPEEDMODE)reader.ReadPackedUInt32(),
            };
        }

        public static void _WriteNTS_BuildComponentsPreNpcTargets_None(NetworkWriter writer, NTS_BuildComponentsPreNpcTargets value)
        {
            // The groups go out as a UInt16 count followed by each group: its network ids (as an
            // Int32 array) and its slot indices (as a byte array with its size).
            if (value.NTS_BCMultiInfos == null)
            {
                // A null group list sends a zero count and stops. The reader then builds an empty
                // group array, not null.
                writer.Write((UInt16)0);
                return;
            }
            // The group count is followed by the groups themselves, each written by the loop
            // below.
            writer.Write((UInt16)value.NTS_BCMultiInfos.Length);
            for (int i = 0; i < value.NTS_BCMultiInfos.Length; i++)
            {
                _WriteArrayInt32_None(writer, value.NTS_BCMultiInfos[i].NTIdentidyIDs);
                // WriteBytesFull writes the byte array with its own length prefix, which
                // ReadBytesAndSize on the read side uses to know how many bytes to take.
                writer.WriteBytesFull(value.NTS_BCMultiInfos[i].SlotIndices);
            }
        }

        public static NTS_BuildComponentsPreNpcTargets _ReadNTS_BuildComponentsPreNpcTargets_None(NetworkReader reader)
        {
            // The count is read as a UInt16 into an int, so it lies between 0 and 65535. Zero
            // gives an empty array, and the loop then does not run.
            int count = reader.ReadUInt16();
            NTS_BuildComponentsPreNpcTargets.NTS_BCMultiInfo[] infos = new NTS_BuildComponentsPreNpcTargets.NTS_BCMultiInfo[count];
            for (int i = 0; i < count; i++)
            {
                // Each group reads its id array first, then its size-prefixed bytes, mirroring the
                // writer. The two lengths are independent on the wire, so a group may carry three
                // ids and one slot byte.
                infos[i] = new NTS_BuildComponentsPreNpcTargets.NTS_BCMultiInfo
                {
                    NTIdentidyIDs = _ReadArrayInt32_None(reader),
                    SlotIndices = reader.ReadBytesAndSize()
                };
            }
            // The group array is wrapped in a fresh outer struct; it is never null here, even when
            // the sender's list was null.
            return new NTS_BuildComponentsPreNpcTargets { NTS_BCMultiInfos = infos };
        }

        public static void _WriteArrayNTS_CreatureJobBreakUpInit_None(NetworkWriter writer, NTS_CreatureJobBreakUpInit[] value)
        {
            // A null array goes out as a count of zero, like an empty one; the reader rebuilds it
            // as an empty array.
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            // Each element goes through the single-entry writer, so an element's bytes are its npc
            // init followed by its Type, with no separator between elements.
            for (UInt16 i = 0; i < value.Length; i++)
            {
                _WriteNTS_CreatureJobBreakUpInit_None(writer, value[i]);
            }
        }

        public static NTS_CreatureJobBreakUpInit[] _ReadArrayNTS_CreatureJobBreakUpInit_None(NetworkReader reader)
        {
            // Worked case: a stream holding count 2 yields a two-element array, each element read
            // as npc init plus one Type byte.
            int arraySize = reader.ReadUInt16();
            // A zero count returns a fresh empty array without allocating for the loop, so callers
            // get a non-null array even when the sender passed null.
            if (arraySize == 0) { return new NTS_CreatureJobBreakUpInit[0]; }
            var array = new NTS_CreatureJobBreakUpInit[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                array[i] = _ReadNTS_CreatureJobBreakUpInit_None(reader);
            }
            return array;
        }

        public static void _WriteArrayNTS_CreatureJobNpcInit_None(NetworkWriter writer, NTS_CreatureJobNpcInit[] value)
        {
            // A null array goes out as a count of zero, like an empty one; the reader rebuilds it
            // as an empty array.
            if (value == null)
            {
                writer.Write((UInt16)0);
                return;
            }
            UInt16 arraySize = (UInt16)value.Length;
            writer.Write(arraySize);
            for (UInt16 i = 0; i < value.Length; i++)
            {
                // Elements are written one after another with no per-element length, so the reader
                // relies on the count and on each element's fixed read sequence to find the
                // boundaries.
                _WriteNTS_CreatureJobNpcInit_None(writer, value[i]);
            }
        }

        public static NTS_CreatureJobNpcInit[] _ReadArrayNTS_CreatureJobNpcInit_None(NetworkReader reader)
        {
            // The count comes from a UInt16, so at most 65535 elements are read. For a count of 3,
            // exactly three npc init structs are pulled from the stream.
            int arraySize = reader.ReadUInt16();
            // As in the break-up reader, a zero count short-circuits to an empty array, so a null
            // list sent by the writer arrives as an empty one.
            if (arraySize == 0) { return new NTS_CreatureJobNpcInit[0]; }
            var array = new NTS_CreatureJobNpcInit[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                array[i] = _ReadNTS_CreatureJobNpcInit_None(reader);
            }
            return array;
        }
    }
}
