using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server message: the sending client reached a new world create state.
/// </summary>
public class NTMC_NTMLMClientCreateStateChange : NTMessageBase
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
