using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message: all clients go on to the next world load state.
/// </summary>
public class NTMS_NTMLMClientLoadStateChange : NTMessageBase
{
    public NetworkMainLoadManager.CLIENT_LOAD_STATE ClientLoadState;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write((Int32)ClientLoadState);
    }

    public override void Deserialize(NetworkReader reader)
    {
        ClientLoadState = (NetworkMainLoadManager.CLIENT_LOAD_STATE)reader.ReadInt32();
    }
}
