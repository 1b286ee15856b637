/// <summary>
/// Holds the component ID, a job ID named CraftJobID, the craft item, a count, an infinity flag and
/// burn item infos.
/// </summary>
public struct NTS_BuildComponentRecouceBurnEditRBJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
	public int CraftItemID;
	public int Count;
	public bool IsInfinity;
	public ResourceBurnInfo.BurnItemInfo[] ItemInfos;
}
