using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (damage status controller server): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_DamageStatusControllerServer : NTMessageBase
{
    public int SequenzID;
    public NTS_DamageStatusControllerServer NTS_DamageStatusControllerServer;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_DamageStatusControllerServer_None(writer, NTS_DamageStatusControllerServer);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_DamageStatusControllerServer = Unity.GeneratedNetworkCode._ReadNTS_DamageStatusControllerServer_None(reader);
    }
}
