using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft job action invalid): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftJobActionInvalid : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftJobActionInvalid NTS_BuildComponentCraftJobActionInvalid;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftJobActionInvalid_None(writer, NTS_BuildComponentCraftJobActionInvalid);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftJobActionInvalid = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftJobActionInvalid_None(reader);
    }
}
