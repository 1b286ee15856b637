using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client state update (build component space program) that a client sent; OwnerID is
/// that client, so it can skip its own update.
/// </summary>
public class NTMS_StateUpdateBuildComponentSpaceProgram : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateBuildComponentSpaceProgram NTS_StateUpdateBuildComponentSpaceProgram;

    /// <summary>
    /// The wire order is SequenzID, OwnerID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentSpaceProgram_None(writer, NTS_StateUpdateBuildComponentSpaceProgram);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateBuildComponentSpaceProgram = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentSpaceProgram_None(reader);
    }
}
