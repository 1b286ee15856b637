using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (blueprints placed): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildFurnitureInfoTotal : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildFurnitureInfoTotal NTS_BuildFurnitureInfoTotal;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildFurnitureInfoTotal_None(writer, NTS_BuildFurnitureInfoTotal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildFurnitureInfoTotal = Unity.GeneratedNetworkCode._ReadNTS_BuildFurnitureInfoTotal_None(reader);
    }
}
