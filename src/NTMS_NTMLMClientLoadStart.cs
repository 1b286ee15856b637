using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client start of loading a saved world: the network settings id, the head of the save
/// data that follows in parts, and how the saved owners map to the players now in the game.
/// </summary>
public class NTMS_NTMLMClientLoadStart : NTMessageBase
{
    public NTS_LoadNTSettings NTS_LoadNTSettings;
    public NTS_LargeDataHead NTS_LargeDataHead;
    public NTS_LoadOwnerIDMappersB NTS_LoadOwnerIDMappers;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_LoadNTSettings_None(writer, NTS_LoadNTSettings);
        Unity.GeneratedNetworkCode._WriteNTS_LargeDataHead_None(writer, NTS_LargeDataHead);
        Unity.GeneratedNetworkCode._WriteNTS_LoadOwnerIDMappersB_None(writer, NTS_LoadOwnerIDMappers);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_LoadNTSettings = Unity.GeneratedNetworkCode._ReadNTS_LoadNTSettings_None(reader);
        NTS_LargeDataHead = Unity.GeneratedNetworkCode._ReadNTS_LargeDataHead_None(reader);
        NTS_LoadOwnerIDMappers = Unity.GeneratedNetworkCode._ReadNTS_LoadOwnerIDMappersB_None(reader);
    }
}
