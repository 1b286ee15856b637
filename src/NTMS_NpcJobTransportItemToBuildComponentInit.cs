/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_NpcJobTransportItemToBuildComponentInit : NTMessageBase
{
    public NTS_NpcJobTransportItemToBuildComponentInit NTS_NpcJobTransportItemToBuildComponentInit;
}
