/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize). The payload field is named NTS_NpcJobCraftInit but holds a
/// NTS_NpcJobBuildComponentActionInit, as Serialize writes it.
/// </summary>
public partial class NTMS_NpcJobCraftInit : NTMessageBase
{
    public NTS_NpcJobBuildComponentActionInit NTS_NpcJobCraftInit;
}
