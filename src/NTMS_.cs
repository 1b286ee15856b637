/*
 * Defines network message classes, each wrapping one payload value for a creature or NPC job,
 * movement or combat event, so it can be written to and read from Unity's UNET NetworkWriter and
 * NetworkReader. Every NTMS_ class writes its SequenzID first as a packed unsigned integer and
 * then passes its payload to a generated per-type writer. Deserialize reads the same two values
 * back in the same order. The final NTMC_ class has no sequence number and carries only its
 * payload. Sender and receiver must therefore agree on which class a message body belongs to,
 * because the bytes carry no self-describing layout.
 */
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// Message carrying a sequence number and an NTS_NpcJobInvalid payload. The wire body is the packed
/// SequenzID followed directly by whatever the generated writer emits for the payload.
/// </summary>
public class NTMS_NpcJobInvalid : NTMessageBase {
    /// <summary>
    /// Goes onto the wire before the payload. It is cast to uint for packing, so a negative value
    /// such as -1 travels as 4294967295 and casts back to -1 when read, since the casts are
    /// unchecked by default.
    /// </summary>
    public int SequenzID;
    public NTS_NpcJobInvalid NTS_NpcJobInvalid;
    public NTMS_NpcJobInvalid() { }
    public override void Serialize(NetworkWriter writer) {
        // The packed form has variable length. A value up to 240 takes one byte, while a cast
        // negative value takes the longest five-byte form, so small non-negative sequence numbers
        // keep messages short.
        writer.WritePackedUInt32((uint)SequenzID);
        // The payload must come after the sequence number. Deserialize reads in exactly this
        // order, and swapping the two writes would make the reader decode payload bytes as the
        // sequence number.
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobInvalid_None(writer, this.NTS_NpcJobInvalid);
    }
    public override void Deserialize(NetworkReader reader) {
        // Mirrors the write: the packed uint is read first and cast back to int. Reading the
        // payload first would misalign every following field.
        SequenzID = (int)reader.ReadPackedUInt32();
        // Replaces the payload field with a freshly read value, so any previous contents of this
        // instance are discarded.
        this.NTS_NpcJobInvalid = Unity.GeneratedNetworkCode._ReadNTS_NpcJobInvalid_None(reader);
    }
}
/// <summary>
/// Same two-part layout, with the payload typed as NTS_JobGoToTerrainBlockInstantInit. Its own
/// generated reader and writer pair must match that type.
/// </summary>
public class NTMS_JobGoToTerrainBlockInstantInit : NTMessageBase {
    public int SequenzID;
    public NTS_JobGoToTerrainBlockInstantInit NTS_JobGoToTerrainBlockInstantInit;
    public NTMS_JobGoToTerrainBlockInstantInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // The generated writer is specific to this payload type. Passing a payload of another type
        // would not compile, which keeps each message bound to one payload layout.
        Unity.GeneratedNetworkCode._WriteNTS_JobGoToTerrainBlockInstantInit_None(writer, this.NTS_JobGoToTerrainBlockInstantInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_JobGoToTerrainBlockInstantInit = Unity.GeneratedNetworkCode._ReadNTS_JobGoToTerrainBlockInstantInit_None(reader);
    }
}
/// <summary>
/// Pairs with NTMS_JobGoToTerrainBlockJumpFinish by name. The two classes share layout rules but
/// not payload types, so each side must deserialize with the class the sender used.
/// </summary>
public class NTMS_JobGoToTerrainBlockJumpStart : NTMessageBase {
    public int SequenzID;
    public NTS_JobGoToTerrainBlockJumpStart NTS_JobGoToTerrainBlockJumpStart;
    public NTMS_JobGoToTerrainBlockJumpStart() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_JobGoToTerrainBlockJumpStart_None(writer, this.NTS_JobGoToTerrainBlockJumpStart);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        // Reads the JumpStart payload after the sequence number. A body written by the JumpFinish
        // class would be decoded with the wrong reader here.
        this.NTS_JobGoToTerrainBlockJumpStart = Unity.GeneratedNetworkCode._ReadNTS_JobGoToTerrainBlockJumpStart_None(reader);
    }
}
/// <summary>
/// Same layout as the other NTMS_ classes, with an NTS_JobGoToTerrainBlockJumpFinish payload.
/// </summary>
public class NTMS_JobGoToTerrainBlockJumpFinish : NTMessageBase {
    public int SequenzID;
    public NTS_JobGoToTerrainBlockJumpFinish NTS_JobGoToTerrainBlockJumpFinish;
    public NTMS_JobGoToTerrainBlockJumpFinish() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_JobGoToTerrainBlockJumpFinish_None(writer, this.NTS_JobGoToTerrainBlockJumpFinish);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_JobGoToTerrainBlockJumpFinish = Unity.GeneratedNetworkCode._ReadNTS_JobGoToTerrainBlockJumpFinish_None(reader);
    }
}
public partial class NTMS_JobGoToTerrainBlockInit : NTMessageBase {
    /// <summary>
    /// This partial class lists only SequenzID. The payload field
    /// NTS_CreatureJobGoToTerrainBlockInit that Serialize and Deserialize use is not declared in
    /// this class body.
    /// </summary>
    public int SequenzID;
    public NTMS_JobGoToTerrainBlockInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // Uses the same CreatureJobGoToTerrainBlockInit helper as
        // NTMC_CreatureJobGoToTerrainBlockInit. This body differs from that one only by the
        // leading packed sequence number, so the two messages cannot be read with each other's
        // Deserialize.
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobGoToTerrainBlockInit_None(writer, this.NTS_CreatureJobGoToTerrainBlockInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobGoToTerrainBlockInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobGoToTerrainBlockInit_None(reader);
    }
}
public partial class NTMS_CreatureJobGoToTerrainBlockAnimalTotalInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the animal total-init go-to message. Its payload field
    /// NTS_CreatureJobGoToTerrainBlockAnimalTotalInit is not declared in this class body either.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobGoToTerrainBlockAnimalTotalInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobGoToTerrainBlockAnimalTotalInit_None(writer, this.NTS_CreatureJobGoToTerrainBlockAnimalTotalInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobGoToTerrainBlockAnimalTotalInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobGoToTerrainBlockAnimalTotalInit_None(reader);
    }
}
/// <summary>
/// Wraps an NTS_CreatureJobStayAnimalConvertTotalInit payload declared here as a public field, in
/// the same sequence-then-payload layout.
/// </summary>
public class NTMS_CreatureJobStayAnimalConvertTotalInit : NTMessageBase {
    public int SequenzID;
    public NTS_CreatureJobStayAnimalConvertTotalInit NTS_CreatureJobStayAnimalConvertTotalInit;
    public NTMS_CreatureJobStayAnimalConvertTotalInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobStayAnimalConvertTotalInit_None(writer, this.NTS_CreatureJobStayAnimalConvertTotalInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobStayAnimalConvertTotalInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobStayAnimalConvertTotalInit_None(reader);
    }
}
public partial class NTMS_CreatureJobStayInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the stay-init message. The NTS_CreatureJobStayInit payload it uses is
    /// not a field of this class body.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobStayInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobStayInit_None(writer, this.NTS_CreatureJobStayInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobStayInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobStayInit_None(reader);
    }
}
public partial class NTMS_CreatureJobConsumeInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the consume-init message. Its payload field is named
    /// NTS_CreatureJobEatInit rather than after the class.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobConsumeInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // Writes the field NTS_CreatureJobEatInit with the ConsumeInit helper. That field's type
        // must be what this writer accepts and what the ConsumeInit reader in Deserialize returns,
        // or the code will not compile.
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobConsumeInit_None(writer, NTS_CreatureJobEatInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        // Stores the ConsumeInit reader's result into NTS_CreatureJobEatInit, keeping the same
        // field name used on write.
        NTS_CreatureJobEatInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobConsumeInit_None(reader);
    }
}
public partial class NTMS_CreatureJobInteractInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the interact-init message. Serialize and Deserialize both use the
    /// NTS_CreatureJobInteractInit payload.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobInteractInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobInteractInit_None(writer, this.NTS_CreatureJobInteractInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobInteractInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobInteractInit_None(reader);
    }
}
public partial class NTMS_CreatureJobBreakUpAndPathInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the break-up-and-path init message. Its payload goes through the
    /// BreakUpAndPathInit reader and writer pair.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobBreakUpAndPathInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobBreakUpAndPathInit_None(writer, this.NTS_CreatureJobBreakUpAndPathInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobBreakUpAndPathInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobBreakUpAndPathInit_None(reader);
    }
}
public partial class NTMS_NpcJobMakeScienceInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the make-science init message. Its NTS_NpcJobMakeScienceInit payload
    /// follows it on the wire.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobMakeScienceInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobMakeScienceInit_None(writer, this.NTS_NpcJobMakeScienceInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobMakeScienceInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobMakeScienceInit_None(reader);
    }
}
public partial class NTMS_NpcJobEquipInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the equip-init message, followed on the wire by the NTS_NpcJobEquipInit
    /// payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobEquipInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobEquipInit_None(writer, this.NTS_NpcJobEquipInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobEquipInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobEquipInit_None(reader);
    }
}
public partial class NTMS_NpcJobTransportItemToZoneInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the transport-item-to-zone init message. The layout is identical to the
    /// other NTMS_ classes.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTransportItemToZoneInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToZoneInit_None(writer, this.NTS_NpcJobTransportItemToZoneInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTransportItemToZoneInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToZoneInit_None(reader);
    }
}
public partial class NTMS_NpcJobTransportFuelToBuildComponentInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the fuel-transport init message. Unlike most payload fields here, this
    /// payload field has no NTS_ prefix.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTransportFuelToBuildComponentInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // Writes the field NpcJobTransportFuelToBuildComponentInit with the NTS_-prefixed
        // generated helper. Renaming the field means changing both this line and the assignment in
        // Deserialize.
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportFuelToBuildComponentInit_None(writer, NpcJobTransportFuelToBuildComponentInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        NpcJobTransportFuelToBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportFuelToBuildComponentInit_None(reader);
    }
}
public partial class NTMS_NpcJobTransportItemToBuildComponentInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the transport-item-to-build-component init message. Compare this with
    /// the PreInit class further down, which has its own payload type and helper pair.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTransportItemToBuildComponentInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToBuildComponentInit_None(writer, this.NTS_NpcJobTransportItemToBuildComponentInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTransportItemToBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToBuildComponentInit_None(reader);
    }
}
public partial class NTMS_NpcJobCraftInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the craft-init message, whose payload goes through helpers named for a
    /// different job.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobCraftInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // The craft message writes its NTS_NpcJobCraftInit field with the BuildComponentActionInit
        // helper. The field's type must be the one this helper and its reader handle.
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildComponentActionInit_None(writer, NTS_NpcJobCraftInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        // Reads with the BuildComponentActionInit reader to match the writer used in Serialize.
        NTS_NpcJobCraftInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildComponentActionInit_None(reader);
    }
}
public partial class NTMS_NpcJobMedicateInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the medicate-init message, followed by the NTS_NpcJobMedicateInit
    /// payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobMedicateInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobMedicateInit_None(writer, this.NTS_NpcJobMedicateInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobMedicateInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobMedicateInit_None(reader);
    }
}
public partial class NTMS_NpcJobTransportItemFromBuildComponentInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the transport-item-from-build-component init message. The direction in
    /// the name is the only difference from the to-build-component class.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTransportItemFromBuildComponentInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemFromBuildComponentInit_None(writer, this.NTS_NpcJobTransportItemFromBuildComponentInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTransportItemFromBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemFromBuildComponentInit_None(reader);
    }
}
public partial class NTMS_NpcJobTerrainPlantPrepareInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the plant-prepare init message. The payload is read and written by the
    /// TerrainPlantPrepareInit helpers.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTerrainPlantPrepareInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTerrainPlantPrepareInit_None(writer, this.NTS_NpcJobTerrainPlantPrepareInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTerrainPlantPrepareInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTerrainPlantPrepareInit_None(reader);
    }
}
public partial class NTMS_NpcJobTerrainPlantHarvestInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the plant-harvest init message, with the same layout as the prepare
    /// message but a different payload type.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTerrainPlantHarvestInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTerrainPlantHarvestInit_None(writer, this.NTS_NpcJobTerrainPlantHarvestInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTerrainPlantHarvestInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTerrainPlantHarvestInit_None(reader);
    }
}
public partial class NTMS_NpcJobTransportItemToBuildComponentPreInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the PreInit variant of the transport-to-build-component message. Its
    /// payload uses a separate helper pair from the Init variant.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobTransportItemToBuildComponentPreInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToBuildComponentPreInit_None(writer, this.NTS_NpcJobTransportItemToBuildComponentPreInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobTransportItemToBuildComponentPreInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToBuildComponentPreInit_None(reader);
    }
}
public partial class NTMS_NpcJobBuildClearItemsInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the build-clear-items init message, followed by the
    /// NTS_NpcJobBuildClearItemsInit payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobBuildClearItemsInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildClearItemsInit_None(writer, this.NTS_NpcJobBuildClearItemsInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobBuildClearItemsInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildClearItemsInit_None(reader);
    }
}
public partial class NTMS_NpcJobBuildBuildComponentPreInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the build-component PreInit message, followed by the
    /// NTS_NpcJobBuildBuildComponentPreInit payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobBuildBuildComponentPreInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildBuildComponentPreInit_None(writer, this.NTS_NpcJobBuildBuildComponentPreInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobBuildBuildComponentPreInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildBuildComponentPreInit_None(reader);
    }
}
public partial class NTMS_NpcJobRepairBuildComponentInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the repair init message. The payload is handled by the
    /// RepairBuildComponentInit helpers.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobRepairBuildComponentInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobRepairBuildComponentInit_None(writer, this.NTS_NpcJobRepairBuildComponentInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobRepairBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobRepairBuildComponentInit_None(reader);
    }
}
public partial class NTMS_NpcJobUseArtilleryInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the artillery-use init message. The position-change message that follows
    /// shares this layout but has its own payload type.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobUseArtilleryInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobUseArtilleryInit_None(writer, this.NTS_NpcJobUseArtilleryInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobUseArtilleryInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobUseArtilleryInit_None(reader);
    }
}
public partial class NTMS_NpcJobUseArtilleryChangePosition : NTMessageBase {
    /// <summary>
    /// Sequence number for the artillery position-change message, followed by the
    /// NTS_NpcJobUseArtilleryChangePosition payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobUseArtilleryChangePosition() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobUseArtilleryChangePosition_None(writer, this.NTS_NpcJobUseArtilleryChangePosition);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobUseArtilleryChangePosition = Unity.GeneratedNetworkCode._ReadNTS_NpcJobUseArtilleryChangePosition_None(reader);
    }
}
/// <summary>
/// Wraps an NTS_NpcSetCombatState payload declared here as a public field, with the usual
/// sequence-then-payload layout.
/// </summary>
public class NTMS_NpcSetCombatState : NTMessageBase {
    public int SequenzID;
    public NTS_NpcSetCombatState NTS_NpcSetCombatState;
    public NTMS_NpcSetCombatState() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcSetCombatState_None(writer, this.NTS_NpcSetCombatState);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcSetCombatState = Unity.GeneratedNetworkCode._ReadNTS_NpcSetCombatState_None(reader);
    }
}
public partial class NTMS_NpcJobCombatRangeInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the ranged-combat init message. The three update messages below each
    /// carry their own payload type.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobCombatRangeInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangeInit_None(writer, this.NTS_NpcJobCombatRangeInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobCombatRangeInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangeInit_None(reader);
    }
}
public partial class NTMS_NpcJobCombatRangePathUpdate : NTMessageBase {
    /// <summary>
    /// Sequence number for the ranged-combat path update, followed by the
    /// NTS_NpcJobCombatRangePathUpdate payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobCombatRangePathUpdate() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangePathUpdate_None(writer, this.NTS_NpcJobCombatRangePathUpdate);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobCombatRangePathUpdate = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangePathUpdate_None(reader);
    }
}
/// <summary>
/// Ranged-combat target update whose payload field is declared in this class.
/// </summary>
public class NTMS_NpcJobCombatRangeTargetUpdate : NTMessageBase {
    public int SequenzID;
    public NTS_NpcJobCombatRangeTargetUpdate NTS_NpcJobCombatRangeTargetUpdate;
    public NTMS_NpcJobCombatRangeTargetUpdate() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangeTargetUpdate_None(writer, this.NTS_NpcJobCombatRangeTargetUpdate);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobCombatRangeTargetUpdate = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangeTargetUpdate_None(reader);
    }
}
/// <summary>
/// Ranged-combat aiming update whose payload field is declared in this class. Its helpers are the
/// AimingUpdate pair.
/// </summary>
public class NTMS_NpcJobCombatRangeAimingUpdate : NTMessageBase {
    public int SequenzID;
    public NTS_NpcJobCombatRangeAimingUpdate NTS_NpcJobCombatRangeAimingUpdate;
    public NTMS_NpcJobCombatRangeAimingUpdate() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangeAimingUpdate_None(writer, this.NTS_NpcJobCombatRangeAimingUpdate);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobCombatRangeAimingUpdate = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangeAimingUpdate_None(reader);
    }
}
public partial class NTMS_CreatureJobCombatMeleePathUpdate : NTMessageBase {
    /// <summary>
    /// Sequence number for a Creature-named melee path update whose payload field and helpers carry
    /// NpcJob names.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobCombatMeleePathUpdate() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        // Writes NTS_NpcJobCombatMeleePathUpdate with the NpcJob helper even though the class is
        // Creature-named. The reader in Deserialize uses the same NpcJob pair, so the two stay
        // consistent.
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatMeleePathUpdate_None(writer, this.NTS_NpcJobCombatMeleePathUpdate);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobCombatMeleePathUpdate = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatMeleePathUpdate_None(reader);
    }
}
/// <summary>
/// Wraps an NTS_CreatureJobOffStateInit payload declared here as a public field.
/// </summary>
public class NTMS_CreatureJobOffStateInit : NTMessageBase {
    public int SequenzID;
    public NTS_CreatureJobOffStateInit NTS_CreatureJobOffStateInit;
    public NTMS_CreatureJobOffStateInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobOffStateInit_None(writer, this.NTS_CreatureJobOffStateInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobOffStateInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobOffStateInit_None(reader);
    }
}
/// <summary>
/// Carries an NTS_CreatureChangePosition payload after the sequence number. Like every NTMS_ class,
/// it writes the payload even when the field holds its default value.
/// </summary>
public class NTMS_CreatureChangePosition : NTMessageBase {
    public int SequenzID;
    public NTS_CreatureChangePosition NTS_CreatureChangePosition;
    public NTMS_CreatureChangePosition() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureChangePosition_None(writer, this.NTS_CreatureChangePosition);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureChangePosition = Unity.GeneratedNetworkCode._ReadNTS_CreatureChangePosition_None(reader);
    }
}
public partial class NTMS_CreatureJobCombatMeleeInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the melee-combat init message, followed by the
    /// NTS_CreatureJobCombatMeleeInit payload.
    /// </summary>
    public int SequenzID;
    public NTMS_CreatureJobCombatMeleeInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobCombatMeleeInit_None(writer, this.NTS_CreatureJobCombatMeleeInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobCombatMeleeInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobCombatMeleeInit_None(reader);
    }
}
/// <summary>
/// Melee controller sync message whose payload field is declared in this class. Its layout is the
/// same as the melee init message but its payload type is different.
/// </summary>
public class NTMS_CreatureJobCombatMeleeControllerSync : NTMessageBase {
    public int SequenzID;
    public NTS_CreatureJobCombatMeleeControllerSync NTS_CreatureJobCombatMeleeControllerSync;
    public NTMS_CreatureJobCombatMeleeControllerSync() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobCombatMeleeControllerSync_None(writer, this.NTS_CreatureJobCombatMeleeControllerSync);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_CreatureJobCombatMeleeControllerSync = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobCombatMeleeControllerSync_None(reader);
    }
}
public partial class NTMS_NpcJobBurningInit : NTMessageBase {
    /// <summary>
    /// Sequence number for the burning init message, followed by the NTS_NpcJobBurningInit payload.
    /// </summary>
    public int SequenzID;
    public NTMS_NpcJobBurningInit() { }
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBurningInit_None(writer, this.NTS_NpcJobBurningInit);
    }
    public override void Deserialize(NetworkReader reader) {
        SequenzID = (int)reader.ReadPackedUInt32();
        this.NTS_NpcJobBurningInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBurningInit_None(reader);
    }
}
public partial class NTMC_CreatureJobGoToTerrainBlockInit : NTMessageBase {
    /// <summary>
    /// Unlike every NTMS_ class above, this message has no SequenzID, so its body is only the
    /// payload.
    /// </summary>
    public NTMC_CreatureJobGoToTerrainBlockInit() { }
    public override void Serialize(NetworkWriter writer) {
        // Writes only the payload with the same CreatureJobGoToTerrainBlockInit helper that
        // NTMS_JobGoToTerrainBlockInit uses after its sequence number. Reading this body with that
        // class would take payload bytes as a sequence number.
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobGoToTerrainBlockInit_None(writer, this.NTS_CreatureJobGoToTerrainBlockInit);
    }
    public override void Deserialize(NetworkReader reader) {
        // Reads the payload straight from the start of the body, matching Serialize, which writes
        // nothing before it.
        this.NTS_CreatureJobGoToTerrainBlockInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobGoToTerrainBlockInit_None(reader);
    }
}
