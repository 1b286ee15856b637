using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client state update (build component craft) that a client sent; OwnerID is that
/// client, so it can skip its own update.
/// </summary>
public class NTMS_StateUpdateBuildComponentCraft : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentCraft NTS_StateUpdateBuildComponentCraft;

    /// <summary>
    /// The wire order is SequenzID, OwnerID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentCraft_None(writer, NTS_StateUpdateBuildComponentCraft);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentCraft = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentCraft_None(reader);
    }
}
