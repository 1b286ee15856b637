/// <summary>
/// Holds the component ID, job ID, craft item, count, an infinity flag, the craft type and item
/// infos.
/// </summary>
public struct NTS_BuildComponentCraftAddCraftJob
{
	public int NTIdentityIDBuildComponent;
	public int CraftJobID;
	public int CraftItemID;
	public int Count;
	public bool IsInfinity;
	public int CraftType;
	public CraftInfo.CraftItemInfo[] ItemInfos;
}
