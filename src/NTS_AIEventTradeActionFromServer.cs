/*
 * Holds a timestamp, the requesting player, both NPC identity IDs, an int invalid flag, item
 * counts, the trader's new currency count and a skill sync record for each NPC.
 */
using System;

public struct NTS_AIEventTradeActionFromServer
{
	public Int64 TimeStamp;

	public int AIPlayerIDRequest;
	public int NTIdentityIDNpcYou;
	public int NTIdentityIDNpcTrader;
	public int IsInvalid;

	public NTS_ItemCountInfo[] NTS_ItemCountInfos;
	public int NewCurrencyCountTrader;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfoYou;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfoTrader;
}
