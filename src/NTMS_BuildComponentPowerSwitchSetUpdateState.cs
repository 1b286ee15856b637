using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component power switch set update state): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentPowerSwitchSetUpdateState : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentPowerSwitchSetUpdateState NTS_BuildComponentPowerSwitchSetUpdateState;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentPowerSwitchSetUpdateState_None(writer, NTS_BuildComponentPowerSwitchSetUpdateState);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentPowerSwitchSetUpdateState = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentPowerSwitchSetUpdateState_None(reader);
    }
}
