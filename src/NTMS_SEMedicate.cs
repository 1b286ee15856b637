using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a treatment of a patient): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SEMedicate : NTMessageBase
{
    public int SequenzID;
    public NTS_SEMedicate NTS_SEMedicate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SEMedicate_None(writer, NTS_SEMedicate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SEMedicate = Unity.GeneratedNetworkCode._ReadNTS_SEMedicate_None(reader);
    }
}
