using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai settings change difficulty): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISettingsChangeDifficulty : NTMessageBase
{
    public int SequenzID;
    public NTS_AISettingsChangeDifficulty NTS_AISettingsChangeDifficulty;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISettingsChangeDifficulty_None(writer, NTS_AISettingsChangeDifficulty);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISettingsChangeDifficulty = Unity.GeneratedNetworkCode._ReadNTS_AISettingsChangeDifficulty_None(reader);
    }
}
