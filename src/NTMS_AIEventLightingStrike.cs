using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event lighting strike): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventLightingStrike : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventLightingStrike NTS_AIEventLightingStrike;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventLightingStrike_None(writer, NTS_AIEventLightingStrike);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventLightingStrike = Unity.GeneratedNetworkCode._ReadNTS_AIEventLightingStrike_None(reader);
    }
}
