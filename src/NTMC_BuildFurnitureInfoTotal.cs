using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (blueprints placed): the player's placement, under its owner id, with the
/// move of a component. The server applies it and sends the result on to the clients as
/// NTMS_BuildFurnitureInfoTotal.
/// </summary>
public class NTMC_BuildFurnitureInfoTotal : NTMessageBase
{
    public NTS_BuildFurnitureInfoTotal NTS_BuildFurnitureInfoTotal;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildFurnitureInfoTotal_None(writer, NTS_BuildFurnitureInfoTotal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildFurnitureInfoTotal = Unity.GeneratedNetworkCode._ReadNTS_BuildFurnitureInfoTotal_None(reader);
    }
}
