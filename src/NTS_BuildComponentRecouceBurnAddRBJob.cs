/// <summary>
/// Holds the component and job IDs, the craft item, a count, infinity and special flags, and burn
/// item infos.
/// </summary>
public struct NTS_BuildComponentRecouceBurnAddRBJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
	public int CraftItemID;
	public int Count;
	public bool IsInfinity;
	public bool IsSpecial;
	public ResourceBurnInfo.BurnItemInfo[] ItemInfos;
}
