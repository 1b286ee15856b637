using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client start position and game settings of one player in the new game menu.
/// LastUpdateID lets a client drop an update older than one it already applied.
/// </summary>
public class NTMS_NewGameStartPositionsUpdate : NTMessageBase
{
    public Int32 LastUpdateID;

    public NTS_NewGameStartPositionsUpdate NTS_NewGameStartPositionsUpdate;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)LastUpdateID);
        Unity.GeneratedNetworkCode._WriteNTS_NewGameStartPositionsUpdate_None(writer, NTS_NewGameStartPositionsUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        LastUpdateID = (Int32)reader.ReadPackedUInt32();
        NTS_NewGameStartPositionsUpdate = Unity.GeneratedNetworkCode._ReadNTS_NewGameStartPositionsUpdate_None(reader);
    }
}
