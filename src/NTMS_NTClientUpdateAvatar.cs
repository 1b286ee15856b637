/// <summary>
/// Server-to-client avatar of a client (the other part holds the ids, Serialize and Deserialize).
/// </summary>
public partial class NTMS_NTClientUpdateAvatar : NTMessageBase
{
    public NTS_Image NTS_Image;
}
