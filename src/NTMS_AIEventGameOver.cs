using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event game over): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventGameOver : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventGameOver NTS_AIEventGameOver;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventGameOver_None(writer, NTS_AIEventGameOver);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventGameOver = Unity.GeneratedNetworkCode._ReadNTS_AIEventGameOver_None(reader);
    }
}
