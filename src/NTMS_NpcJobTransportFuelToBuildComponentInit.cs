/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize). The payload field is named NpcJobTransportFuelToBuildComponentInit but holds a
/// NTS_NpcJobTransportFuelToBuildComponentInit, as Serialize writes it.
/// </summary>
public partial class NTMS_NpcJobTransportFuelToBuildComponentInit : NTMessageBase
{
    public NTS_NpcJobTransportFuelToBuildComponentInit NpcJobTransportFuelToBuildComponentInit;
}
