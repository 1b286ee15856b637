/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_NpcJobTransportItemToBuildComponentPreInit : NTMessageBase
{
    public NTS_NpcJobTransportItemToBuildComponentPreInit NTS_NpcJobTransportItemToBuildComponentPreInit;
}
