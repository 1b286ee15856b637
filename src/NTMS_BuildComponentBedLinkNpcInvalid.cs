using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component bed link npc invalid): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentBedLinkNpcInvalid : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentBedLinkNpcInvalid NTS_BuildComponentBedLinkNpcInvalid;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBedLinkNpcInvalid_None(writer, NTS_BuildComponentBedLinkNpcInvalid);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentBedLinkNpcInvalid = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBedLinkNpcInvalid_None(reader);
    }
}
