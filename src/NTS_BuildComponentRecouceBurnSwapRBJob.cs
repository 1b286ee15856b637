/// <summary>
/// Holds a component identity ID and two job IDs named CraftJobID0 and CraftJobID1.
/// </summary>
public struct NTS_BuildComponentRecouceBurnSwapRBJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID0;
	public int CraftJobID1;
}
