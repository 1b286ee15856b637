using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client state update (build component interaction) that a client sent; OwnerID is that
/// client, so it can skip its own update.
/// </summary>
public class NTMS_StateUpdateBuildComponentInteraction : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentInteraction NTS_StateUpdateBuildComponentInteraction;

    /// <summary>
    /// The wire order is SequenzID, OwnerID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentInteraction_None(writer, NTS_StateUpdateBuildComponentInteraction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentInteraction = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentInteraction_None(reader);
    }
}
