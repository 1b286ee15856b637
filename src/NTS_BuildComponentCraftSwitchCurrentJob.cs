/// <summary>
/// Pairs a component identity ID with the job ID to make current.
/// </summary>
public struct NTS_BuildComponentCraftSwitchCurrentJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
}
