/*
 * Sends clients an owner's chosen research field as a single payload, with no SequenzID written
 * ahead of it.
 */
using UnityEngine.Networking;

/// <summary>
/// Server-to-client: an owner's choice of the field to research.
/// </summary>
public class NTMS_ScienceSetProgressInfo : NTMessageBase
{
    public NTS_ScienceSetProgressInfo NTS_ScienceSetProgressInfo;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ScienceSetProgressInfo_None(writer, NTS_ScienceSetProgressInfo);
    }

    /// <summary>
    /// The generated reader must mirror Serialize's writer, or the fields come out misaligned.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        NTS_ScienceSetProgressInfo = Unity.GeneratedNetworkCode._ReadNTS_ScienceSetProgressInfo_None(reader);
    }
}
