/*
 * Carries one player's start data from server to client. Serialize writes the fields in the order
 * they are declared, and Deserialize must read them back in exactly that order, because the stream
 * holds no field tags. Any field added, removed or reordered must change both methods in the same
 * way.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client start info of one player (OwnerID), sent in several sequenced parts like
/// NTMC_LoadSendStartInfos, plus the tech speed mode of the game. IsFinished marks the last part.
/// </summary>
public class NTMS_LoadSendStartInfos : NTMessageBase
{
    public Int32 SequenzID;

    public Int32 OwnerID;
    public Settings.TECHSPEEDMODE TechSpeedMode;
    public Int32[] ScienceFields;
    public Vector2 StartPosition;
    public NTS_NpcInitInfosSequenz NTS_NpcInitInfosSequenz;
    public NTS_ItemUnitSequenz NTS_ItemUnitSequenz;
    public Boolean IsFinished;

    public override void Serialize(NetworkWriter writer)
    {
        // The ids go as packed unsigned ints, so small values take few bytes. Casting back to
        // Int32 in Deserialize restores the same bits.
        writer.WritePackedUInt32((UInt32)SequenzID);

        writer.WritePackedUInt32((UInt32)OwnerID);
        // The enum goes as a plain 4-byte Int32, and Deserialize casts it back to
        // Settings.TECHSPEEDMODE.
        writer.Write((Int32)TechSpeedMode);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, ScienceFields);
        writer.Write(StartPosition);
        Unity.GeneratedNetworkCode._WriteNTS_NpcInitInfosSequenz_None(writer, NTS_NpcInitInfosSequenz);
        Unity.GeneratedNetworkCode._WriteNTS_ItemUnitSequenz_None(writer, NTS_ItemUnitSequenz);
        writer.Write(IsFinished);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        OwnerID = (Int32)reader.ReadPackedUInt32();
        TechSpeedMode = (Settings.TECHSPEEDMODE)reader.ReadInt32();
        ScienceFields = Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader);
        StartPosition = reader.ReadVector2();
        NTS_NpcInitInfosSequenz = Unity.GeneratedNetworkCode._ReadNTS_NpcInitInfosSequenz_None(reader);
        NTS_ItemUnitSequenz = Unity.GeneratedNetworkCode._ReadNTS_ItemUnitSequenz_None(reader);
        IsFinished = reader.ReadBoolean();
    }
}
