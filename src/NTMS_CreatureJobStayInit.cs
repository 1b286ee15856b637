/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_CreatureJobStayInit : NTMessageBase
{
    public NTS_CreatureJobStayInit NTS_CreatureJobStayInit;
}
