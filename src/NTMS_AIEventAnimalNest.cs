using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event animal nest): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventAnimalNest : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventAnimalNest NTS_AIEventAnimalNest;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventAnimalNest_None(writer, NTS_AIEventAnimalNest);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventAnimalNest = Unity.GeneratedNetworkCode._ReadNTS_AIEventAnimalNest_None(reader);
    }
}
