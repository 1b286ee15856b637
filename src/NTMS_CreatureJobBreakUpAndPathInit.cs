/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_CreatureJobBreakUpAndPathInit : NTMessageBase
{
    public NTS_CreatureJobBreakUpAndPathInit NTS_CreatureJobBreakUpAndPathInit;
}
