using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event animal attack): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventAnimalAttack : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventAnimalAttack NTS_AIEventAnimalAttack;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventAnimalAttack_None(writer, NTS_AIEventAnimalAttack);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventAnimalAttack = Unity.GeneratedNetworkCode._ReadNTS_AIEventAnimalAttack_None(reader);
    }
}
