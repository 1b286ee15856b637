using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client part of a large payload (the save file of a loaded world), after the head in
/// NTMS_NTMLMClientLoadStart.
/// </summary>
public class NTMS_LargeDataData : NTMessageBase
{
    public NTS_LargeDataData NTS_LargeDataData;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_LargeDataData_None(writer, NTS_LargeDataData);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_LargeDataData = Unity.GeneratedNetworkCode._ReadNTS_LargeDataData_None(reader);
    }
}
