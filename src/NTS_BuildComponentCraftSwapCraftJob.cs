/// <summary>
/// Holds a component identity ID and the two craft job IDs to swap.
/// </summary>
public struct NTS_BuildComponentCraftSwapCraftJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID0;
	public int CraftJobID1;
}
