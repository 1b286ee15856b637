/// <summary>
/// One attribute modifier of a creature: which attribute it changes (AttrType), by how much
/// (Value), and where it comes from (AttrCause, with CauseType naming the source within that
/// cause, -1 when there is none). ID and Type are the entry's id and kind from the JSON data.
/// Instances are shared by reference: equipment, skills and traits hand the same object to
/// NpcAttributeManager, which finds and removes them again by identity.
/// </summary>
[System.Serializable]
public class NpcAttributeInfo
{
    public int ID;
    public NpcAttributeManager.ATT_MOD AttrType;
    public int Type;
    public float Value;
    public NpcAttributeManager.ATT_MOD_CAUSE AttrCause = NpcAttributeManager.ATT_MOD_CAUSE.UNKNOWN;
    public int CauseType = -1;
}
