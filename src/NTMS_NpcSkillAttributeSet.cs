using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a skill attribute of an npc set): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_NpcSkillAttributeSet : NTMessageBase
{
    public int SequenzID;
    public NTS_NpcSkillAttributeSet NTS_NpcSkillAttributeSet;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NpcSkillAttributeSet_None(writer, NTS_NpcSkillAttributeSet);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_NpcSkillAttributeSet = Unity.GeneratedNetworkCode._ReadNTS_NpcSkillAttributeSet_None(reader);
    }
}
