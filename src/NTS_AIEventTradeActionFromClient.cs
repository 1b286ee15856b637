/// <summary>
/// Holds your NPC and the trader NPC identity IDs, a trader-is-NPC flag and item counts.
/// </summary>
public struct NTS_AIEventTradeActionFromClient
{
	public int NTIdentityIDNpcYou;
	public int NTIdentityIDNpcTrader;
	public bool IsNpcTrader;

	public NTS_ItemCountInfo[] NTS_ItemCountInfos;
}
