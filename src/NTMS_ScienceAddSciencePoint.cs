using UnityEngine.Networking;

/// <summary>
/// Server-to-client: a science point added to an owner's field, with the skill the colonist gained.
/// </summary>
public class NTMS_ScienceAddSciencePoint : NTMessageBase
{
    public NTS_ScienceAddSciencePoint NTS_ScienceAddSciencePoint;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ScienceAddSciencePoint_None(writer, NTS_ScienceAddSciencePoint);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_ScienceAddSciencePoint = Unity.GeneratedNetworkCode._ReadNTS_ScienceAddSciencePoint_None(reader);
    }
}
