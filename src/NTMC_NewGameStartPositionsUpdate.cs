using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server update of the start position and game settings a player chose in the new game
/// menu.
/// </summary>
public class NTMC_NewGameStartPositionsUpdate : NTMessageBase
{
    public NTS_NewGameStartPositionsUpdate NTS_NewGameStartPositionsUpdate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NewGameStartPositionsUpdate_None(writer, NTS_NewGameStartPositionsUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NewGameStartPositionsUpdate = Unity.GeneratedNetworkCode._ReadNTS_NewGameStartPositionsUpdate_None(reader);
    }
}
