using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client state update (a i medical manager d i) that a client sent; OwnerID is that
/// client, so it can skip its own update.
/// </summary>
public class NTMS_StateUpdateAIMedicalManagerDI : NTMessageBase
{
    public int SequenzID;
    public int OwnerID;
    public NTS_StateUpdateAIMedicalManagerDI NTS_StateUpdateAIMedicalManagerDI;

    /// <summary>
    /// The wire order is SequenzID, OwnerID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)OwnerID);
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateAIMedicalManagerDI_None(writer, NTS_StateUpdateAIMedicalManagerDI);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        OwnerID = (int)reader.ReadPackedUInt32();
        NTS_StateUpdateAIMedicalManagerDI = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateAIMedicalManagerDI_None(reader);
    }
}
