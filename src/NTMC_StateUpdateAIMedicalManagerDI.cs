using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (a i medical manager d i). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateAIMedicalManagerDI : NTMessageBase
{
    public NTS_StateUpdateAIMedicalManagerDI NTS_StateUpdateAIMedicalManagerDI;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateAIMedicalManagerDI_None(writer, NTS_StateUpdateAIMedicalManagerDI);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateAIMedicalManagerDI = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateAIMedicalManagerDI_None(reader);
    }
}
