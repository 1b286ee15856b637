/// <summary>
/// Pairs a component identity ID with an integer reason code.
/// </summary>
public struct NTS_BuildComponentCraftJobActionInvalid
{
	public int NTIdentityIDBuildComponent;
	public int Reason;
}
