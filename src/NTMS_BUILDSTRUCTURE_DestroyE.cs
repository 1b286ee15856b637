using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (an explosion destroy part): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BUILDSTRUCTURE_DestroyE : NTMessageBase
{
    public int SequenzID;
    public NTS_BUILDSTRUCTURE_DestroyE NTS_BUILDSTRUCTURE_DestroyE;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BUILDSTRUCTURE_DestroyE_None(writer, NTS_BUILDSTRUCTURE_DestroyE);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BUILDSTRUCTURE_DestroyE = Unity.GeneratedNetworkCode._ReadNTS_BUILDSTRUCTURE_DestroyE_None(reader);
    }
}
