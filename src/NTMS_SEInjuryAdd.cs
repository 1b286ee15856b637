using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (an injury: its entry, the skill gain and the direct damage): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SEInjuryAdd : NTMessageBase
{
    public int SequenzID;
    public NTS_SEInjuryAdd NTS_SEInjuryAdd;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SEInjuryAdd_None(writer, NTS_SEInjuryAdd);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SEInjuryAdd = Unity.GeneratedNetworkCode._ReadNTS_SEInjuryAdd_None(reader);
    }
}
