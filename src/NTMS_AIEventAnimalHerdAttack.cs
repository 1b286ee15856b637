using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event animal herd attack): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventAnimalHerdAttack : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventAnimalHerdAttack NTS_AIEventAnimalHerdAttack;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventAnimalHerdAttack_None(writer, NTS_AIEventAnimalHerdAttack);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventAnimalHerdAttack = Unity.GeneratedNetworkCode._ReadNTS_AIEventAnimalHerdAttack_None(reader);
    }
}
