/// <summary>
/// Client-to-server request for a go-to-terrain-block job (the other part, in NTMS_.cs, holds
/// Serialize and Deserialize).
/// </summary>
public partial class NTMC_CreatureJobGoToTerrainBlockInit : NTMessageBase
{
    public NTS_CreatureJobGoToTerrainBlockInit NTS_CreatureJobGoToTerrainBlockInit;
}
