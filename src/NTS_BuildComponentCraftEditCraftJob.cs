/// <summary>
/// Holds the component and job IDs, the new count, an infinity flag and item infos.
/// </summary>
public struct NTS_BuildComponentCraftEditCraftJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
	public int Count;
	public bool IsInfinity;
	public CraftInfo.CraftItemInfo[] ItemInfos;
}
