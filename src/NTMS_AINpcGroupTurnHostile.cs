using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai npc group turn hostile): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AINpcGroupTurnHostile : NTMessageBase
{
    public int SequenzID;
    public NTS_AINpcGroupTurnHostile NTS_AINpcGroupTurnHostile;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AINpcGroupTurnHostile_None(writer, NTS_AINpcGroupTurnHostile);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AINpcGroupTurnHostile = Unity.GeneratedNetworkCode._ReadNTS_AINpcGroupTurnHostile_None(reader);
    }
}
