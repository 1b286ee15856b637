using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai despawn creatures): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIDespawnCreatures : NTMessageBase
{
    public int SequenzID;
    public NTS_AIDespawnCreatures NTS_AIDespawnCreatures;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIDespawnCreatures_None(writer, NTS_AIDespawnCreatures);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIDespawnCreatures = Unity.GeneratedNetworkCode._ReadNTS_AIDespawnCreatures_None(reader);
    }
}
