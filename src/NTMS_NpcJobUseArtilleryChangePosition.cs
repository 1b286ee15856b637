/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_NpcJobUseArtilleryChangePosition : NTMessageBase
{
    public NTS_NpcJobUseArtilleryChangePosition NTS_NpcJobUseArtilleryChangePosition;
}
