using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (combat po projectile stay): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CombatPOProjectileStay : NTMessageBase
{
    public int SequenzID;
    public NTS_CombatPOProjectileStay NTS_CombatPOProjectileStay;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CombatPOProjectileStay_None(writer, NTS_CombatPOProjectileStay);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CombatPOProjectileStay = Unity.GeneratedNetworkCode._ReadNTS_CombatPOProjectileStay_None(reader);
    }
}
