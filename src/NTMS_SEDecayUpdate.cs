using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a body decomposes): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SEDecayUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_SEDecayUpdate NTS_SEDecayUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SEDecayUpdate_None(writer, NTS_SEDecayUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SEDecayUpdate = Unity.GeneratedNetworkCode._ReadNTS_SEDecayUpdate_None(reader);
    }
}
