namespace Unity
{
    /// Auto-generated NT message serialization code.
    public partial class GeneratedNetworkCode
    {

        // Message 'NTS_BuildComponentRecouceBurnCancelRBJob.'

        public static NTS_BuildComponentRecouceBurnCancelRBJob _ReadNTS_BuildComponentRecouceBurnCancelRBJob_None(UnityEngine.Networking.NetworkReader reader)
        {
            // Fields are read in exactly the order the matching writer emits them. The stream
            // carries no field tags, so reordering either side shifts every later value into the
            // wrong field.
            NTS_BuildComponentRecouceBurnCancelRBJob value = new NTS_BuildComponentRecouceBurnCancelRBJob();

            // Each int field travels as a packed UInt32. The int-to-uint cast and its reverse are
            // lossless, so negative values survive, but they take the widest encoding. An ID of
            // 100 packs into one byte, while -1 becomes 4294967295 and costs five bytes.
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.RecourceBurnJobID = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentRecouceBurnSwitchCurrentJob.'
        public static void _WriteNTS_BuildComponentRecouceBurnSwitchCurrentJob_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentRecouceBurnSwitchCurrentJob value)
        {
            // The layout is the component ID, then the job ID, the same two packed fields the
            // cancel-job reader above expects.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.RecourceBurnJobID);
        }

        public static NTS_BuildComponentRecouceBurnSwitchCurrentJob _ReadNTS_BuildComponentRecouceBurnSwitchCurrentJob_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentRecouceBurnSwitchCurrentJob value = new NTS_BuildComponentRecouceBurnSwitchCurrentJob();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.RecourceBurnJobID = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentRecouceBurnJobActionInvalid.'
        public static void _WriteNTS_BuildComponentRecouceBurnJobActionInvalid_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentRecouceBurnJobActionInvalid value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Reason is an int sent packed, so codes from 0 to 240 fit in a single byte.
            writer.WritePackedUInt32((uint)value.Reason);
        }

        public static NTS_BuildComponentRecouceBurnJobActionInvalid _ReadNTS_BuildComponentRecouceBurnJobActionInvalid_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentRecouceBurnJobActionInvalid value = new NTS_BuildComponentRecouceBurnJobActionInvalid();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.Reason = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Generate Code For NTS_BuildComponentItemSlot
        public static void _WriteNTS_BuildComponentItemSlot_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentItemSlot value)
        {
            // The slot index goes first, then the nested item unit. Whatever field order the
            // item-unit writer uses becomes part of this layout too.
            writer.WritePackedUInt32((uint)value.Index);
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnit);
        }

        public static void _WriteNTS_BuildComponentAddItem_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentAddItem value)
        {
            // TimeStamp is a long sent as a packed UInt64. The long-to-ulong cast pair round-trips
            // any value, negatives included.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // A bool is written as one byte, so the reader must call ReadBoolean at exactly this
            // position.
            writer.Write(value.IsSpecial);
            // The nested slot comes last, so its variable length never shifts any field of this
            // message.
            _WriteNTS_BuildComponentItemSlot_None(writer, value.NTS_BuildComponentItemSlot);
        }

        public static NTS_BuildComponentItemSlot _ReadNTS_BuildComponentItemSlot_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentItemSlot value = new NTS_BuildComponentItemSlot();

            value.Index = (int)reader.ReadPackedUInt32();
            value.NTS_ItemUnit = _ReadNTS_ItemUnitResource_None(reader);

            return value;
        }

        public static NTS_BuildComponentAddItem _ReadNTS_BuildComponentAddItem_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentAddItem value = new NTS_BuildComponentAddItem();

            // This reads back the timestamp, ID, flag and slot in the order the add writer
            // produced them.
            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.IsSpecial = reader.ReadBoolean();
            value.NTS_BuildComponentItemSlot = _ReadNTS_BuildComponentItemSlot_None(reader);

            return value;
        }

        /// <summary>
        /// Removing an item uses the same byte layout as adding one: timestamp, component ID,
        /// special flag, then slot.
        /// </summary>
        public static void _WriteNTS_BuildComponentRemoveItem_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentRemoveItem value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsSpecial);
            _WriteNTS_BuildComponentItemSlot_None(writer, value.NTS_BuildComponentItemSlot);
        }

        public static NTS_BuildComponentRemoveItem _ReadNTS_BuildComponentRemoveItem_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentRemoveItem value = new NTS_BuildComponentRemoveItem();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.IsSpecial = reader.ReadBoolean();
            value.NTS_BuildComponentItemSlot = _ReadNTS_BuildComponentItemSlot_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentCraftFinishCraftJob.'
        public static void _WriteNTS_BuildComponentCraftFinishCraftJob_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentCraftFinishCraftJob value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // The skill sync info is appended after the ID. Its size depends on the nested writer,
            // so any field added after it must be added on both sides in the same place.
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        public static NTS_BuildComponentCraftFinishCraftJob _ReadNTS_BuildComponentCraftFinishCraftJob_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentCraftFinishCraftJob value = new NTS_BuildComponentCraftFinishCraftJob();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentRecouceBurnFinishRBJob.'
        public static void _WriteNTS_BuildComponentRecouceBurnFinishRBJob_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentRecouceBurnFinishRBJob value)
        {
            // This has the same layout as the craft-finish message: timestamp, component ID, then
            // nested skill sync info.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
        }

        public static NTS_BuildComponentRecouceBurnFinishRBJob _ReadNTS_BuildComponentRecouceBurnFinishRBJob_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentRecouceBurnFinishRBJob value = new NTS_BuildComponentRecouceBurnFinishRBJob();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentLinkNpc.'
        public static void _WriteNTS_BuildComponentLinkNpc_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentLinkNpc value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.WritePackedUInt32((uint)value.SlotIndex);
            // AutoAssignType is widened to uint on write but narrowed to byte on read, so it must
            // stay within 0 to 255 to arrive unchanged; 256 would read back as 0.
            writer.WritePackedUInt32((uint)value.AutoAssignType);
        }

        public static NTS_BuildComponentLinkNpc _ReadNTS_BuildComponentLinkNpc_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentLinkNpc value = new NTS_BuildComponentLinkNpc();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTIdentityIDNpc = (int)reader.ReadPackedUInt32();
            value.SlotIndex = (int)reader.ReadPackedUInt32();
            // Only the low eight bits of the packed value are kept here.
            value.AutoAssignType = (byte)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentBedLinkNpcInvalid.'
        public static void _WriteNTS_BuildComponentBedLinkNpcInvalid_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentBedLinkNpcInvalid value)
        {
            // This has the same two-field layout as the other invalid-action messages: component
            // ID, then a packed reason code.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Reason);
        }

        public static NTS_BuildComponentBedLinkNpcInvalid _ReadNTS_BuildComponentBedLinkNpcInvalid_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentBedLinkNpcInvalid value = new NTS_BuildComponentBedLinkNpcInvalid();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.Reason = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentBedUnlinkNpcOnSlot.'
        public static void _WriteNTS_BuildComponentBedUnlinkNpcOnSlot_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentBedUnlinkNpcOnSlot value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            // The slot index follows the NPC ID, so both sides must agree on that order.
            writer.WritePackedUInt32((uint)value.SlotIndex);
        }

        public static NTS_BuildComponentBedUnlinkNpcOnSlot _ReadNTS_BuildComponentBedUnlinkNpcOnSlot_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentBedUnlinkNpcOnSlot value = new NTS_BuildComponentBedUnlinkNpcOnSlot();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTIdentityIDNpc = (int)reader.ReadPackedUInt32();
            value.SlotIndex = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentBedChangeType.'
        public static void _WriteNTS_BuildComponentBedChangeType_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentBedChangeType value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Type is narrowed to byte on read, so only values from 0 to 255 round-trip.
            writer.WritePackedUInt32((uint)value.Type);
        }

        public static NTS_BuildComponentBedChangeType _ReadNTS_BuildComponentBedChangeType_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentBedChangeType value = new NTS_BuildComponentBedChangeType();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // Only the low eight bits of the packed value are kept.
            value.Type = (byte)reader.ReadPackedUInt32();

            return value;
        }

        // Array Write: Int32[]
#if false // repeat of _WriteArrayInt32_None, built once in GeneratedNetworkCode.cs (same bytes)
        public static void _WriteArrayInt32_None(UnityEngine.Networking.NetworkWriter writer, int[] value)
        {
            // A null array is sent as a count of zero, so the receiver cannot tell null from
            // empty.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The count prefix is a fixed two-byte ushort, not packed. Arrays must therefore hold
            // at most 65535 elements.
            ushort length = (ushort)value.Length;
            writer.Write(length);
            for (ushort i = 0; i < value.Length; ++i)
            {
                // Each element is packed on its own. For example, {5, 300, -1} costs 2 bytes of
                // count, then 1 + 2 + 5 bytes, for 10 bytes in total.
                writer.WritePackedUInt32((uint)value[i]);
            }
        }
#endif

        // Message 'NTS_BuildComponentPowerSwitchSetUpdateState.'
        public static void _WriteNTS_BuildComponentPowerSwitchSetUpdateState_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentPowerSwitchSetUpdateState value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.State);
            // The schedule array comes before the power-state changes. Both are variable in
            // length, so the reader has to consume them in this same order.
            _WriteArrayInt32_None(writer, value.TimeSchedule);
            _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
        }

        public static NTS_BuildComponentPowerSwitchSetUpdateState _ReadNTS_BuildComponentPowerSwitchSetUpdateState_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentPowerSwitchSetUpdateState value = new NTS_BuildComponentPowerSwitchSetUpdateState();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.State = (int)reader.ReadPackedUInt32();
            // _ReadArrayInt32_None must read the two-byte count that _WriteArrayInt32_None writes
            // before the elements.
            value.TimeSchedule = _ReadArrayInt32_None(reader);
            value.NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentResourceScannerUpdate.'
        public static void _WriteNTS_BuildComponentResourceScannerUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentResourceScannerUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Radius is an int sent packed; values from 0 to 240 cost one byte.
            writer.WritePackedUInt32((uint)value.Radius);
        }

        public static NTS_BuildComponentResourceScannerUpdate _ReadNTS_BuildComponentResourceScannerUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentResourceScannerUpdate value = new NTS_BuildComponentResourceScannerUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.Radius = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentResourceScannerSetStateUpdate.'
        public static void _WriteNTS_BuildComponentResourceScannerSetStateUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentResourceScannerSetStateUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SpeedIndex);
        }

        public static NTS_BuildComponentResourceScannerSetStateUpdate _ReadNTS_BuildComponentResourceScannerSetStateUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentResourceScannerSetStateUpdate value = new NTS_BuildComponentResourceScannerSetStateUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.SpeedIndex = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentDeepDrillingChangeItemCount.'
        public static void _WriteNTS_BuildComponentDeepDrillingChangeItemCount_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentDeepDrillingChangeItemCount value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Count);
            // The reset flag is the final byte of this message.
            writer.Write(value.IsResetDeepDrillingController);
        }

        public static NTS_BuildComponentDeepDrillingChangeItemCount _ReadNTS_BuildComponentDeepDrillingChangeItemCount_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentDeepDrillingChangeItemCount value = new NTS_BuildComponentDeepDrillingChangeItemCount();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.Count = (int)reader.ReadPackedUInt32();
            value.IsResetDeepDrillingController = reader.ReadBoolean();

            return value;
        }

        // Message 'NTS_BuildComponentArtillerySetSettingsServer.'
        public static void _WriteNTS_BuildComponentArtillerySetSettingsServer_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentArtillerySetSettingsServer value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // A Vector3 is written as three fixed four-byte floats, 12 bytes in all, with no
            // packing.
            writer.Write(value.HitPosition);
        }

        public static NTS_BuildComponentArtillerySetSettingsServer _ReadNTS_BuildComponentArtillerySetSettingsServer_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentArtillerySetSettingsServer value = new NTS_BuildComponentArtillerySetSettingsServer();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // ReadVector3 consumes those 12 bytes as x, y, z in that order.
            value.HitPosition = reader.ReadVector3();

            return value;
        }

        // Message 'NTS_BuildComponentArtilleryChangeOrientation.'
        public static void _WriteNTS_BuildComponentArtilleryChangeOrientation_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentArtilleryChangeOrientation value)
        {
            // Here the component ID precedes the timestamp, which is the reverse of most messages
            // in this file. The reader below mirrors this order.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.Write(value.IsActive);
        }

        public static NTS_BuildComponentArtilleryChangeOrientation _ReadNTS_BuildComponentArtilleryChangeOrientation_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentArtilleryChangeOrientation value = new NTS_BuildComponentArtilleryChangeOrientation();

            // The ID is read before the timestamp, matching the writer above.
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.IsActive = reader.ReadBoolean();

            return value;
        }

        // Message 'NTS_BuildComponentArtilleryStartUsing.'
        public static void _WriteNTS_BuildComponentArtilleryStartUsing_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentArtilleryStartUsing value)
        {
            // This uses the same ID-first order as the orientation message.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt64((ulong)value.TimeStamp);
        }

        public static NTS_BuildComponentArtilleryStartUsing _ReadNTS_BuildComponentArtilleryStartUsing_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentArtilleryStartUsing value = new NTS_BuildComponentArtilleryStartUsing();

            // The ID is read before the timestamp, as written.
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.TimeStamp = (long)reader.ReadPackedUInt64();

            return value;
        }

        // Message 'NTS_BuildComponentActionInValid.'
        public static void _WriteNTS_BuildComponentActionInValid_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentActionInValid value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Reason);
        }

        public static NTS_BuildComponentActionInValid _ReadNTS_BuildComponentActionInValid_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentActionInValid value = new NTS_BuildComponentActionInValid();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.Reason = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentArtilleryChangeAmmo.'
        public static void _WriteNTS_BuildComponentArtilleryChangeAmmo_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentArtilleryChangeAmmo value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // AmmoID is packed; a negative ID survives the round trip but costs five bytes.
            writer.WritePackedUInt32((uint)value.AmmoID);
        }

        public static NTS_BuildComponentArtilleryChangeAmmo _ReadNTS_BuildComponentArtilleryChangeAmmo_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentArtilleryChangeAmmo value = new NTS_BuildComponentArtilleryChangeAmmo();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.AmmoID = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentTurretSetTarget.'
        public static void _WriteNTS_BuildComponentTurretSetTarget_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentTurretSetTarget value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.NTIdentityIDTarget);
            // The seed travels with the target. It is an int, so negative seeds round-trip through
            // the uint cast but take five bytes.
            writer.WritePackedUInt32((uint)value.Seed);
        }

        public static NTS_BuildComponentTurretSetTarget _ReadNTS_BuildComponentTurretSetTarget_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentTurretSetTarget value = new NTS_BuildComponentTurretSetTarget();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTIdentityIDTarget = (int)reader.ReadPackedUInt32();
            value.Seed = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentTurretSetState.'
        public static void _WriteNTS_BuildComponentTurretSetState_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentTurretSetState value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // The four search flags are one byte each, and their order is fixed: NPC main, NPC
            // hostile, animal main, animal hostile.
            writer.Write(value.IsSearchNpcsMain);
            writer.Write(value.IsSearchNpcsHostile);
            writer.Write(value.IsSearchAnimalMain);
            writer.Write(value.IsSearchAnimalsHostile);
        }

        public static NTS_BuildComponentTurretSetState _ReadNTS_BuildComponentTurretSetState_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentTurretSetState value = new NTS_BuildComponentTurretSetState();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // The flags are read in the same order the writer emits them.
            value.IsSearchNpcsMain = reader.ReadBoolean();
            value.IsSearchNpcsHostile = reader.ReadBoolean();
            value.IsSearchAnimalMain = reader.ReadBoolean();
            value.IsSearchAnimalsHostile = reader.ReadBoolean();

            return value;
        }

        // Message 'NTS_BuildComponentGraveBuryCreature.'
        public static void _WriteNTS_BuildComponentGraveBuryCreature_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentGraveBuryCreature value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
        }

        public static NTS_BuildComponentGraveBuryCreature _ReadNTS_BuildComponentGraveBuryCreature_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentGraveBuryCreature value = new NTS_BuildComponentGraveBuryCreature();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentDoorTPNL.'
        public static void _WriteNTS_BuildComponentDoorTPNL_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentDoorTPNL value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // TPNL is already unsigned, so there is no sign change in either direction.
            writer.WritePackedUInt32((uint)value.TPNL);
        }

        public static NTS_BuildComponentDoorTPNL _ReadNTS_BuildComponentDoorTPNL_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentDoorTPNL value = new NTS_BuildComponentDoorTPNL();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // The packed value is kept as uint, so TPNL's full 0 to 4294967295 range round-trips.
            value.TPNL = (uint)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentLightningProtectorSetState.'
        public static void _WriteNTS_BuildComponentLightningProtectorSetState_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentLightningProtectorSetState value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsConnectedWithPowerSystem);
        }

        public static NTS_BuildComponentLightningProtectorSetState _ReadNTS_BuildComponentLightningProtectorSetState_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentLightningProtectorSetState value = new NTS_BuildComponentLightningProtectorSetState();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.IsConnectedWithPowerSystem = reader.ReadBoolean();

            return value;
        }

        // Message 'NTS_BuildComponentTestTargetChangeMaterial.'
        public static void _WriteNTS_BuildComponentTestTargetChangeMaterial_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentTestTargetChangeMaterial value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // MaterialType is written before Type; both are strings and are read back in that
            // order.
            writer.Write(value.MaterialType);
            writer.Write(value.Type);
        }

        public static NTS_BuildComponentTestTargetChangeMaterial _ReadNTS_BuildComponentTestTargetChangeMaterial_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentTestTargetChangeMaterial value = new NTS_BuildComponentTestTargetChangeMaterial();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // The reads follow the write order: MaterialType, then Type.
            value.MaterialType = reader.ReadString();
            value.Type = reader.ReadString();

            return value;
        }

        // Generate Code For NTS_BuildComponentSprinklerUpdate
        public static void _WriteNTS_BuildComponentSprinklerUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentSprinklerUpdate value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Type is narrowed to byte when read, so it must stay within 0 to 255.
            writer.WritePackedUInt32((uint)value.Type);
        }

        // Array: NTS_BuildComponentSprinklerUpdate[]
        public static void _WriteArrayNTS_BuildComponentSprinklerUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentSprinklerUpdate[] value)
        {
            // A null array is sent as a zero count, just as in the Int32 array writer.
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The count is a fixed two-byte ushort, so at most 65535 updates fit in one message.
            ushort length = (ushort)value.Length;
            writer.Write(length);
            for (ushort i = 0; i < value.Length; ++i)
            {
                _WriteNTS_BuildComponentSprinklerUpdate_None(writer, value[i]);
            }
        }

        public static void _WriteNTS_BuildComponentSprinklerUpdates_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentSprinklerUpdates value)
        {
            // The timestamp comes first, then the counted array of per-sprinkler updates.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            _WriteArrayNTS_BuildComponentSprinklerUpdate_None(writer, value.NTS_BuildComponentSprinklerUpdate);
        }

        public static NTS_BuildComponentSprinklerUpdate _ReadNTS_BuildComponentSprinklerUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentSprinklerUpdate value = new NTS_BuildComponentSprinklerUpdate();

            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // Only the low eight bits of the packed Type are kept.
            value.Type = (byte)reader.ReadPackedUInt32();

            return value;
        }

        // Array: NTS_BuildComponentSprinklerUpdate[]
        public static NTS_BuildComponentSprinklerUpdate[] _ReadArrayNTS_BuildComponentSprinklerUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
           // This reads the fixed two-byte count written by the matching array writer, so it
           // always yields a value from 0 to 65535.
           int length = reader.ReadUInt16();
            // A zero count returns a fresh empty array, so an array sent as null arrives as empty
            // and never as null.
            if (length == 0)
            {
                return new NTS_BuildComponentSprinklerUpdate[0];
            }
            // Exactly length elements are read, each with the same field order as the
            // single-update writer.
            var output = new NTS_BuildComponentSprinklerUpdate[length];
            for (int i = 0; i < length; ++i)
            {
                output[i] = _ReadNTS_BuildComponentSprinklerUpdate_None(reader);
            }
            return output;
        }

        public static NTS_BuildComponentSprinklerUpdates _ReadNTS_BuildComponentSprinklerUpdates_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentSprinklerUpdates value = new NTS_BuildComponentSprinklerUpdates();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTS_BuildComponentSprinklerUpdate = _ReadArrayNTS_BuildComponentSprinklerUpdate_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentReactorComponentConnect.'
        public static void _WriteNTS_BuildComponentReactorComponentConnect_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorComponentConnect value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            // Component 0 is written before component 1, and the reader assigns them in that same
            // order.
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent0);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent1);
        }

        public static NTS_BuildComponentReactorComponentConnect _ReadNTS_BuildComponentReactorComponentConnect_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorComponentConnect value = new NTS_BuildComponentReactorComponentConnect();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent0 = (int)reader.ReadPackedUInt32();
            value.NTIdentityIDBuildComponent1 = (int)reader.ReadPackedUInt32();

            return value;
        }

        // Message 'NTS_BuildComponentReactorReactorStateUpdate.'
        public static void _WriteNTS_BuildComponentReactorReactorStateUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorReactorStateUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // State is cast to int and written as a fixed four-byte Int32, not packed. The reader
            // must use ReadInt32 at this position.
            writer.Write((int)value.State);
            writer.Write(value.IsPreExplosion);
            writer.Write(value.IsChangeFuelRod);
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnitResource);
        }

        public static NTS_BuildComponentReactorReactorStateUpdate _ReadNTS_BuildComponentReactorReactorStateUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorReactorStateUpdate value = new NTS_BuildComponentReactorReactorStateUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            // This reads exactly the four fixed bytes written for State and casts them back to the
            // enum. Switching either side to packed encoding would misalign everything after it.
            value.State = (ReactorStateController.STATE)reader.ReadInt32();
            value.IsPreExplosion = reader.ReadBoolean();
            value.IsChangeFuelRod = reader.ReadBoolean();
            value.NTS_ItemUnitResource = _ReadNTS_ItemUnitResource_None(reader);

            return value;
        }

        // Message 'NTS_BuildComponentReactorFuelRodUpdate.'
        public static void _WriteNTS_BuildComponentReactorFuelRodUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorFuelRodUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Here the item unit comes before the IsDone flag, whereas the reactor state update
            // writes its flags before the item unit.
            _WriteNTS_ItemUnitResource_None(writer, value.NTS_ItemUnitResource);
            writer.Write(value.IsDone);
        }

        public static NTS_BuildComponentReactorFuelRodUpdate _ReadNTS_BuildComponentReactorFuelRodUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorFuelRodUpdate value = new NTS_BuildComponentReactorFuelRodUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.NTS_ItemUnitResource = _ReadNTS_ItemUnitResource_None(reader);
            // IsDone is read after the nested item unit, matching the writer's order.
            value.IsDone = reader.ReadBoolean();

            return value;
        }

        // Message 'NTS_BuildComponentReactorSyncUpdate.'
        public static void _WriteNTS_BuildComponentReactorSyncUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorSyncUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // Both readings are fixed four-byte floats, so this message body is two packed fields
            // followed by exactly 8 bytes.
            writer.Write(value.TemperatureCurrent);
            writer.Write(value.FuelRodStatusCurrent);
        }

        public static NTS_BuildComponentReactorSyncUpdate _ReadNTS_BuildComponentReactorSyncUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorSyncUpdate value = new NTS_BuildComponentReactorSyncUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.TemperatureCurrent = reader.ReadSingle();
            value.FuelRodStatusCurrent = reader.ReadSingle();

            return value;
        }

        // Message 'NTS_BuildComponentReactorCoreUpdate.'
        public static void _WriteNTS_BuildComponentReactorCoreUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorCoreUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsOn);
            writer.Write(value.IsCoolingOn);
            writer.Write(value.IsAlarmOn);
            // The temperature is written last, after the three one-byte flags.
            writer.Write(value.TemperatureCurrent);
        }

        public static NTS_BuildComponentReactorCoreUpdate _ReadNTS_BuildComponentReactorCoreUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorCoreUpdate value = new NTS_BuildComponentReactorCoreUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.IsOn = reader.ReadBoolean();
            value.IsCoolingOn = reader.ReadBoolean();
            value.IsAlarmOn = reader.ReadBoolean();
            // This reads the four-byte temperature after the three flags.
            value.TemperatureCurrent = reader.ReadSingle();

            return value;
        }

        // Message 'NTS_BuildComponentReactorComponentSetStateUpdate.'
        public static void _WriteNTS_BuildComponentReactorComponentSetStateUpdate_None(UnityEngine.Networking.NetworkWriter writer, NTS_BuildComponentReactorComponentSetStateUpdate value)
        {
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // GenerationIndex is sent packed, ahead of the two one-byte flags.
            writer.WritePackedUInt32((uint)value.GenerationIndex);
            writer.Write(value.IsCoolingOn);
            writer.Write(value.IsAlarmOn);
        }

        public static NTS_BuildComponentReactorComponentSetStateUpdate _ReadNTS_BuildComponentReactorComponentSetStateUpdate_None(UnityEngine.Networking.NetworkReader reader)
        {
            NTS_BuildComponentReactorComponentSetStateUpdate value = new NTS_BuildComponentReactorComponentSetStateUpdate();

            value.TimeStamp = (long)reader.ReadPackedUInt64();
            value.NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32();
            value.GenerationIndex = (int)reader.ReadPackedUInt32();
            value.IsCoolingOn = reader.ReadBoolean();
            value.IsAlarmOn = reader.ReadBoolean();

            return value;
        }
    }
}
