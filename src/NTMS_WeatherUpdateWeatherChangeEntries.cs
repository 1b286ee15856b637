using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (weather plan): the server has put a weather in front of its plan and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_WeatherUpdateWeatherChangeEntries : NTMessageBase
{
    public int SequenzID;
    public NTS_WeatherUpdateWeatherChangeEntries NTS_WeatherUpdateWeatherChangeEntries;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_WeatherUpdateWeatherChangeEntries_None(writer, NTS_WeatherUpdateWeatherChangeEntries);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_WeatherUpdateWeatherChangeEntries = Unity.GeneratedNetworkCode._ReadNTS_WeatherUpdateWeatherChangeEntries_None(reader);
    }
}
