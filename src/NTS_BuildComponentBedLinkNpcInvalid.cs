/// <summary>
/// Pairs a bed component identity ID with an integer reason code.
/// </summary>
public struct NTS_BuildComponentBedLinkNpcInvalid
{
	public int NTIdentityIDBuildComponent;
	public int Reason;	
}
