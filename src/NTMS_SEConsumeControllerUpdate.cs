using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a creature's food value after it ate): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SEConsumeControllerUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_SEConsumeControllerUpdate NTS_SEConsumeControllerUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SEConsumeControllerUpdate_None(writer, NTS_SEConsumeControllerUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SEConsumeControllerUpdate = Unity.GeneratedNetworkCode._ReadNTS_SEConsumeControllerUpdate_None(reader);
    }
}
