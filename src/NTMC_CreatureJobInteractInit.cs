using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (creature job interact init), with whether the player gave it as a
/// command. The server checks it, applies it and sends the result on to the clients as
/// NTMS_CreatureJobInteractInit.
/// </summary>
public class NTMC_CreatureJobInteractInit : NTMessageBase
{
    public bool IsPlayerCommand;
    public NTS_CreatureJobInteractInit NTS_CreatureJobInteractInit;

    /// <summary>
    /// The wire order is IsPlayerCommand, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(IsPlayerCommand);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobInteractInit_None(writer, NTS_CreatureJobInteractInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        IsPlayerCommand = reader.ReadBoolean();
        NTS_CreatureJobInteractInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobInteractInit_None(reader);
    }
}
