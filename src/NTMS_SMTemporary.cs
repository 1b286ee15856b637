using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a mood added to a creature): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SMTemporary : NTMessageBase
{
    public int SequenzID;
    public NTS_SMTemporary NTS_SMTemporary;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SMTemporary_None(writer, NTS_SMTemporary);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SMTemporary = Unity.GeneratedNetworkCode._ReadNTS_SMTemporary_None(reader);
    }
}
