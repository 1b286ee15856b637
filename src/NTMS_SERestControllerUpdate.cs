using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (how a creature stays in a bed): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SERestControllerUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_SERestControllerUpdate NTS_SERestControllerUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SERestControllerUpdate_None(writer, NTS_SERestControllerUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SERestControllerUpdate = Unity.GeneratedNetworkCode._ReadNTS_SERestControllerUpdate_None(reader);
    }
}
