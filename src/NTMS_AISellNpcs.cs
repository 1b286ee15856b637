using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai sell npcs): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISellNpcs : NTMessageBase
{
    public int SequenzID;
    public NTS_AISellNpcs NTS_AISellNpcs;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISellNpcs_None(writer, NTS_AISellNpcs);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISellNpcs = Unity.GeneratedNetworkCode._ReadNTS_AISellNpcs_None(reader);
    }
}
