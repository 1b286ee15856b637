using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a body buried in a grave): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentGraveBuryCreature : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentGraveBuryCreature NTS_BuildComponentGraveBuryCreature;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentGraveBuryCreature_None(writer, NTS_BuildComponentGraveBuryCreature);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentGraveBuryCreature = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentGraveBuryCreature_None(reader);
    }
}
