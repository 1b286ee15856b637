using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event animal defend): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventAnimalDefend : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventAnimalDefend NTS_AIEventAnimalDefend;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventAnimalDefend_None(writer, NTS_AIEventAnimalDefend);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventAnimalDefend = Unity.GeneratedNetworkCode._ReadNTS_AIEventAnimalDefend_None(reader);
    }
}
