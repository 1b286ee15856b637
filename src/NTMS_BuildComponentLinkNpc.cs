using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component link npc): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentLinkNpc : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentLinkNpc NTS_BuildComponentLinkNpc;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentLinkNpc_None(writer, NTS_BuildComponentLinkNpc);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentLinkNpc = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentLinkNpc_None(reader);
    }
}
