/// <summary>
/// Client-to-server ping of a multiplayer control marker (the other part holds Serialize and
/// Deserialize).
/// </summary>
public partial class NTMC_AIMPControlPing : NTMessageBase
{
    public NTS_AIMPControlPing NTS_AIMPControlPing;
}
