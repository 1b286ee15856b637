/// <summary>
/// Server-to-client ping of a multiplayer control marker (the other part holds Serialize and
/// Deserialize).
/// </summary>
public partial class NTMS_AIMPControlPing : NTMessageBase
{
    public NTS_AIMPControlPing NTS_AIMPControlPing;
}
