using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server start info of a new game, sent in several sequenced parts: the science fields
/// and start position, then the start npcs and start items part by part. IsFinished marks the last
/// part.
/// </summary>
public class NTMC_LoadSendStartInfos : NTMessageBase
{
    public Int32 SequenzID;

    public Int32[] ScienceFields;
    public Vector2 StartPosition;
    public NTS_NpcInitInfosSequenz NTS_NpcInitInfosSequenz;
    public NTS_ItemUnitSequenz NTS_ItemUnitSequenz;
    public Boolean IsFinished;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);

        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, ScienceFields);
        writer.Write(StartPosition);
        Unity.GeneratedNetworkCode._WriteNTS_NpcInitInfosSequenz_None(writer, NTS_NpcInitInfosSequenz);
        Unity.GeneratedNetworkCode._WriteNTS_ItemUnitSequenz_None(writer, NTS_ItemUnitSequenz);
        writer.Write(IsFinished);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        ScienceFields = Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader);
        StartPosition = reader.ReadVector2();
        NTS_NpcInitInfosSequenz = Unity.GeneratedNetworkCode._ReadNTS_NpcInitInfosSequenz_None(reader);
        NTS_ItemUnitSequenz = Unity.GeneratedNetworkCode._ReadNTS_ItemUnitSequenz_None(reader);
        IsFinished = reader.ReadBoolean();
    }
}
