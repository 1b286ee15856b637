using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component reactor component connect): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentReactorComponentConnect : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentReactorComponentConnect NTS_BuildComponentReactorComponentConnect;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentReactorComponentConnect_None(writer, NTS_BuildComponentReactorComponentConnect);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentReactorComponentConnect = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentReactorComponentConnect_None(reader);
    }
}
