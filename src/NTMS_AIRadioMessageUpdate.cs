using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai radio message update): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIRadioMessageUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_AIRadioMessageUpdate NTS_AIRadioMessageUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIRadioMessageUpdate_None(writer, NTS_AIRadioMessageUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIRadioMessageUpdate = Unity.GeneratedNetworkCode._ReadNTS_AIRadioMessageUpdate_None(reader);
    }
}
