using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (item container over take): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_ItemContainerOverTake : NTMessageBase
{
    public int SequenzID;
    public NTS_ItemContainerOverTake NTS_ItemContainerOverTake;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_ItemContainerOverTake_None(writer, NTS_ItemContainerOverTake);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_ItemContainerOverTake = Unity.GeneratedNetworkCode._ReadNTS_ItemContainerOverTake_None(reader);
    }
}
