/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize). The payload field is named NTS_CreatureJobEatInit but holds a
/// NTS_CreatureJobConsumeInit, as Serialize writes it.
/// </summary>
public partial class NTMS_CreatureJobConsumeInit : NTMessageBase
{
    public NTS_CreatureJobConsumeInit NTS_CreatureJobEatInit;
}
