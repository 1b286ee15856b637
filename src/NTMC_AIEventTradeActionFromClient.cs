using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (ai event trade action from client). The server checks it, applies it and sends the result on
/// to the clients as NTMS_AIEventTradeActionFromClient.
/// </summary>
public class NTMC_AIEventTradeActionFromClient : NTMessageBase
{
    public NTS_AIEventTradeActionFromClient NTS_AIEventTradeActionFromClient;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AIEventTradeActionFromClient_None(writer, NTS_AIEventTradeActionFromClient);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AIEventTradeActionFromClient = Unity.GeneratedNetworkCode._ReadNTS_AIEventTradeActionFromClient_None(reader);
    }
}
