/// <summary>
/// Pairs a component identity ID with the craft job ID to cancel.
/// </summary>
public struct NTS_BuildComponentCraftCancelCraftJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
}
