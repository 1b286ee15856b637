/// <summary>
/// Server-to-client state update of the hair and clothes of an npc (the other part holds the ids,
/// Serialize and Deserialize).
/// </summary>
public partial class NTMS_StateUpdateNpcClothesSet : NTMessageBase
{
    public NTS_StateUpdateNpcClothesSet NTS_StateUpdateNpcClothesSet;
}
