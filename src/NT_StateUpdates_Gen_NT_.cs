/*
 * Network messages that each wrap one state-update payload, together with an OwnerID and, in every
 * message except the terrain-zone one, a SequenzID. Serialize writes the integer fields as packed
 * unsigned values and then passes the payload to the generated writer for its type. Deserialize
 * reads the same fields in the same order through the matching generated reader. Fields are read
 * back purely by position, so the two methods of a class must stay in step: any change to the
 * order or to the writer used must be mirrored in the other method.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// This message has no SequenzID, so its stream begins directly with OwnerID; it must not be read
/// with the layout of the sequenced messages below.
/// </summary>
public class NTMS_StateUpdateTerrainZoneItemsAllowed : NTMessageBase
{
    public int OwnerID;
    public NTS_StateUpdateTerrainZoneItemsAllowed NTS_StateUpdateTerrainZoneItemsAllowed;

    public override void Serialize(NetworkWriter writer)
    {
        // The int is reinterpreted as uint for packing. In the default unchecked context, a
        // negative OwnerID becomes a large unsigned value and the int cast in Deserialize restores
        // it exactly, but it takes the longest packed form.
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateTerrainZoneItemsAllowed_None(writer, NTS_StateUpdateTerrainZoneItemsAllowed);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // Mirrors Serialize: packed owner ID first, then the payload through the reader of the
        // same generated type.
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateTerrainZoneItemsAllowed = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateTerrainZoneItemsAllowed_None(reader);
    }
}
/// <summary>
/// Wire layout is SequenzID, then OwnerID, then the payload; every message below keeps this
/// three-field order.
/// </summary>
public class NTMS_StateUpdateChangeName : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateChangeName NTS_StateUpdateChangeName;

    public override void Serialize(NetworkWriter writer)
    {
        // With the packed format, small values are cheap: a SequenzID of 200 packs into one byte
        // and an OwnerID of 1000 into two, before the payload bytes follow.
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateChangeName_None(writer, NTS_StateUpdateChangeName);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // Swapping these two reads without swapping the writes in Serialize would silently give
        // each field the other's value, because nothing in the stream labels them.
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateChangeName = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateChangeName_None(reader);
    }
}

/// <summary>
/// Adds only the two packed IDs; everything else on the wire comes from the generated writer for
/// NTS_StateUpdateNpcJobSections.
/// </summary>
public class NTMS_StateUpdateNpcJobSections : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateNpcJobSections NTS_StateUpdateNpcJobSections;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcJobSections_None(writer, NTS_StateUpdateNpcJobSections);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // Every field is assigned here, so reusing an instance for another incoming message leaves
        // nothing from the previous one.
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateNpcJobSections = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcJobSections_None(reader);
    }
}

/// <summary>
/// The field type, the generated writer and the generated reader all name the same payload type;
/// changing one alone would break the round trip.
/// </summary>
public class NTMS_StateUpdateNpcJobSectionType : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateNpcJobSectionType NTS_StateUpdateNpcJobSectionType;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcJobSectionType_None(writer, NTS_StateUpdateNpcJobSectionType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateNpcJobSectionType = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcJobSectionType_None(reader);
    }
}

/// <summary>
/// Same three-field layout as the other sequenced messages, carrying an NTS_StateUpdateNpcSchedule
/// payload.
/// </summary>
public class NTMS_StateUpdateNpcSchedule : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateNpcSchedule NTS_StateUpdateNpcSchedule;

    public override void Serialize(NetworkWriter writer)
    {
        // Serialize sends the current field values as they are, without checks.
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcSchedule_None(writer, NTS_StateUpdateNpcSchedule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateNpcSchedule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcSchedule_None(reader);
    }
}

public partial class NTMS_StateUpdateNpcClothesSet : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        // NTS_StateUpdateNpcClothesSet is a member of this partial class and is written after the
        // two IDs, like the payload of every other message here.
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcClothesSet_None(writer, NTS_StateUpdateNpcClothesSet);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        // Deserialize assigns the partial-class member, so it must have the type the generated
        // reader returns.
        NTS_StateUpdateNpcClothesSet = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcClothesSet_None(reader);
    }
}

/// <summary>
/// Carries an NTS_StateUpdateNpcStatusSettings payload behind the usual SequenzID and OwnerID.
/// </summary>
public class NTMS_StateUpdateNpcStatusSettings : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateNpcStatusSettings NTS_StateUpdateNpcStatusSettings;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcStatusSettings_None(writer, NTS_StateUpdateNpcStatusSettings);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateNpcStatusSettings = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcStatusSettings_None(reader);
    }
}

/// <summary>
/// Build-component messages from here on share the same header; only the payload type and its
/// generated writer and reader change.
/// </summary>
public class NTMS_StateUpdateBuildComponentDeepDrilling : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentDeepDrilling NTS_StateUpdateBuildComponentDeepDrilling;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentDeepDrilling_None(writer, NTS_StateUpdateBuildComponentDeepDrilling);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentDeepDrilling = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentDeepDrilling_None(reader);
    }
}

/// <summary>
/// The field name says MineralResourceSensor, but its type is
/// NTS_StateUpdateBuildComponentResourceScanner, and the ResourceScanner writer and reader are
/// used. Any new code must pair it with those.
/// </summary>
public class NTMS_StateUpdateBuildComponentMineralResourceSensor : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentResourceScanner NTS_StateUpdateBuildComponentMineralResourceSensor;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentResourceScanner_None(writer, NTS_StateUpdateBuildComponentMineralResourceSensor);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        // Reads a ResourceScanner payload, matching the writer in Serialize rather than the
        // field's name.
        NTS_StateUpdateBuildComponentMineralResourceSensor = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentResourceScanner_None(reader);
    }
}
/// <summary>
/// Carries an NTS_StateUpdateBuildComponentPowerSwitch payload; the header fields are packed the
/// same way as in every sequenced message.
/// </summary>
public class NTMS_StateUpdateBuildComponentPowerSwitch : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentPowerSwitch NTS_StateUpdateBuildComponentPowerSwitch;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentPowerSwitch_None(writer, NTS_StateUpdateBuildComponentPowerSwitch);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // Header reads come first and in write order, so the reader is positioned at the payload
        // when the generated reader runs.
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentPowerSwitch = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentPowerSwitch_None(reader);
    }
}
/// <summary>
/// Turret payload behind the standard SequenzID and OwnerID header.
/// </summary>
public class NTMS_StateUpdateBuildComponentTurret : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentTurret NTS_StateUpdateBuildComponentTurret;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        // The payload is written last, so its size does not affect where the header fields sit in
        // the stream.
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentTurret_None(writer, NTS_StateUpdateBuildComponentTurret);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentTurret = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentTurret_None(reader);
    }
}

/// <summary>
/// Bed payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildComponentBed : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentBed NTS_StateUpdateBuildComponentBed;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentBed_None(writer, NTS_StateUpdateBuildComponentBed);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        // The generated reader consumes exactly what its writer produced; pairing it with a
        // different payload type's writer would desynchronise everything read afterwards.
        NTS_StateUpdateBuildComponentBed = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentBed_None(reader);
    }
}

/// <summary>
/// Fuel module payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildFuelModule : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildFuelModule NTS_StateUpdateBuildFuelModule;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildFuelModule_None(writer, NTS_StateUpdateBuildFuelModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildFuelModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildFuelModule_None(reader);
    }
}

/// <summary>
/// Fuel rod module payload; it uses its own generated writer and reader, separate from the fuel
/// module message above.
/// </summary>
public class NTMS_StateUpdateBuildFuelRodModule : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildFuelRodModule NTS_StateUpdateBuildFuelRodModule;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildFuelRodModule_None(writer, NTS_StateUpdateBuildFuelRodModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildFuelRodModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildFuelRodModule_None(reader);
    }
}

/// <summary>
/// Forbid module payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildForbidModule : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildForbidModule NTS_StateUpdateBuildForbidModule;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildForbidModule_None(writer, NTS_StateUpdateBuildForbidModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildForbidModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildForbidModule_None(reader);
    }
}

/// <summary>
/// Power module payload behind the standard header; it is a different type from the power switch
/// message above.
/// </summary>
public class NTMS_StateUpdateBuildPowerModule : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildPowerModule NTS_StateUpdateBuildPowerModule;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildPowerModule_None(writer, NTS_StateUpdateBuildPowerModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildPowerModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildPowerModule_None(reader);
    }
}

/// <summary>
/// DoorTPNL payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildDoorTPNL : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildDoorTPNL NTS_StateUpdateBuildDoorTPNL;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildDoorTPNL_None(writer, NTS_StateUpdateBuildDoorTPNL);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildDoorTPNL = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildDoorTPNL_None(reader);
    }
}

/// <summary>
/// Lightning protector payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildComponentLightningProtector : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentLightningProtector NTS_StateUpdateBuildComponentLightningProtector;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentLightningProtector_None(writer, NTS_StateUpdateBuildComponentLightningProtector);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // A negative ID written through the uint cast comes back unchanged here, since both casts
        // are unchecked.
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentLightningProtector = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentLightningProtector_None(reader);
    }
}

/// <summary>
/// NpcCS payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateNpcCS : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateNpcCS NTS_StateUpdateNpcCS;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcCS_None(writer, NTS_StateUpdateNpcCS);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateNpcCS = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcCS_None(reader);
    }
}

/// <summary>
/// BCMPriority payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBCMPriority : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBCMPriority NTS_StateUpdateBCMPriority;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBCMPriority_None(writer, NTS_StateUpdateBCMPriority);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBCMPriority = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBCMPriority_None(reader);
    }
}

/// <summary>
/// Sprinkler payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildComponentSprinkler : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentSprinkler NTS_StateUpdateBuildComponentSprinkler;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentSprinkler_None(writer, NTS_StateUpdateBuildComponentSprinkler);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentSprinkler = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentSprinkler_None(reader);
    }
}
/// <summary>
/// Reactor component payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildComponentReactorComponent : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentReactorComponent NTS_StateUpdateBuildComponentReactorComponent;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentReactorComponent_None(writer, NTS_StateUpdateBuildComponentReactorComponent);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentReactorComponent = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentReactorComponent_None(reader);
    }
}

/// <summary>
/// Disposal payload behind the standard header.
/// </summary>
public class NTMS_StateUpdateBuildComponentDisposal : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentDisposal NTS_StateUpdateBuildComponentDisposal;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentDisposal_None(writer, NTS_StateUpdateBuildComponentDisposal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentDisposal = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentDisposal_None(reader);
    }
}

/// <summary>
/// On-wall component payload behind the standard header; the same field order and pairing rules
/// apply as for every message in this file.
/// </summary>
public class NTMS_StateUpdateBuildComponentOnWall : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentOnWall NTS_StateUpdateBuildComponentOnWall;
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentOnWall_None(writer, NTS_StateUpdateBuildComponentOnWall);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // Same read order as the other sequenced messages: SequenzID, OwnerID, then the payload.
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentOnWall = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentOnWall_None(reader);
    }
}
