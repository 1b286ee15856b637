/// <summary>
/// Server-to-client job message (the other part, in NTMS_.cs, holds SequenzID, Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_NpcJobTerrainPlantPrepareInit : NTMessageBase
{
    public NTS_NpcJobTerrainPlantPrepareInit NTS_NpcJobTerrainPlantPrepareInit;
}
