/*
 * Sends a client the refusal of its science action as a single payload, with no sequence or owner
 * id written ahead of it.
 */
using UnityEngine.Networking;

/// <summary>
/// Server-to-client: the client's science action was refused.
/// </summary>
public class NTMS_ScienceActionInvalid : NTMessageBase
{
    public NTS_ScienceActionInvalid NTS_ScienceActionInvalid;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ScienceActionInvalid_None(writer, NTS_ScienceActionInvalid);
    }

    /// <summary>
    /// Reads only the payload, through the generated reader that matches Serialize's writer.
    /// </summary>
    public override void Deserialize(NetworkReader reader)
    {
        NTS_ScienceActionInvalid = Unity.GeneratedNetworkCode._ReadNTS_ScienceActionInvalid_None(reader);
    }
}
