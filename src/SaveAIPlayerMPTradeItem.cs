using System;

/// <summary>
/// Saved state of AIPlayerMPTradeItem.
/// AIPlayerMPTradeItem.Save fills it and AIPlayerMPTradeItem.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIPlayerMPTradeItem
{
	public int Item;
	public int CountAction;
}
