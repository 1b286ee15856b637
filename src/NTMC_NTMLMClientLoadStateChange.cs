using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server message: the sending client reached a new world load state.
/// </summary>
public class NTMC_NTMLMClientLoadStateChange : NTMessageBase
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
