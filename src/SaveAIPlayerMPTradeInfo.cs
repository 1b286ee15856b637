using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIPlayerMPTradeInfo.
/// AIPlayerMPTradeInfo.Save fills it and AIPlayerMPTradeInfo.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIPlayerMPTradeInfo
{
	public int ID;
	public int AIPlayerOffer;
	public int AIPlayerReceive;
	public bool IsCounterOffer;
	public float CurrencyFactor;
	public int CurrencyCount;
	public SaveNTTimerExpire NTTimerExpire;
	public List<SaveAIPlayerMPTradeItem> AIPlayerMPTradeItems = new List<SaveAIPlayerMPTradeItem>();
}
