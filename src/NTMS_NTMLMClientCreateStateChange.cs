using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message: all clients go on to the next world create state.
/// </summary>
public class NTMS_NTMLMClientCreateStateChange : NTMessageBase
{
    public NetworkMainLoadManager.CLIENT_CREATE_STATE ClientCreateState;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write((Int32)ClientCreateState);
    }

    public override void Deserialize(NetworkReader reader)
    {
        ClientCreateState = (NetworkMainLoadManager.CLIENT_CREATE_STATE)reader.ReadInt32();
    }
}
