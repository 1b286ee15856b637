using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (ai event player trade action from client). The server checks it, applies it and sends the result on
/// to the clients as NTMS_AIEventPlayerTradeActionFromClient.
/// </summary>
public class NTMC_AIEventPlayerTradeActionFromClient : NTMessageBase
{
    public NTS_AIEventPlayerTradeActionFromClient NTS_AIEventPlayerTradeActionFromClient;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AIEventPlayerTradeActionFromClient_None(writer, NTS_AIEventPlayerTradeActionFromClient);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AIEventPlayerTradeActionFromClient = Unity.GeneratedNetworkCode._ReadNTS_AIEventPlayerTradeActionFromClient_None(reader);
    }
}
