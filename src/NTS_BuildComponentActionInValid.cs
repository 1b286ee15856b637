/// <summary>
/// Pairs a build component identity ID with an integer reason code.
/// </summary>
public struct NTS_BuildComponentActionInValid
{
	public int NTIdentityIDBuildComponent;
	public int Reason;
}
