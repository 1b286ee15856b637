using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai settings change peace mode): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISettingsChangePeaceMode : NTMessageBase
{
    public int SequenzID;
    public NTS_AISettingsChangePeaceMode NTS_AISettingsChangePeaceMode;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISettingsChangePeaceMode_None(writer, NTS_AISettingsChangePeaceMode);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISettingsChangePeaceMode = Unity.GeneratedNetworkCode._ReadNTS_AISettingsChangePeaceMode_None(reader);
    }
}
