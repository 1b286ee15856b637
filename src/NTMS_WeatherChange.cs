using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (weather change): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_WeatherChange : NTMessageBase
{
    public int SequenzID;
    public NTS_WeatherChange NTS_WeatherChange;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_WeatherChange_None(writer, NTS_WeatherChange);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_WeatherChange = Unity.GeneratedNetworkCode._ReadNTS_WeatherChange_None(reader);
    }
}
