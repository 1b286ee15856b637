/// <summary>
/// Pairs a component identity ID with the craft job ID to delete.
/// </summary>
public struct NTS_BuildComponentCraftDeleteCraftJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
}
