using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server update of the camera and view settings of the sending player.
/// </summary>
public class NTMC_PlayerSettingsUpdate : NTMessageBase
{
    public NTS_PlayerSettingsUpdate NTS_PlayerSettingsUpdate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_PlayerSettingsUpdate_None(writer, NTS_PlayerSettingsUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_PlayerSettingsUpdate = Unity.GeneratedNetworkCode._ReadNTS_PlayerSettingsUpdate_None(reader);
    }
}
