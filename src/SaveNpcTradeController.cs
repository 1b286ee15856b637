/*
 * Flat record of one NPC's trade state: the last bartered item as a SaveItemUnitResource, the
 * barter and trade option lists, the start price values and the currency fields.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of NpcTradeController.
/// NpcTradeController.Save fills it and NpcTradeController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcTradeController
{
	public SaveItemUnitResource LastItemUnitTradedBarter;
	public string TradeKey;
	/// <summary>
	/// The fixed and random barter options use the same record type but are kept in separate lists.
	/// </summary>
	public List<SaveNpcBarterOption> SaveNpcBarterOptions = new List<SaveNpcBarterOption>();
	public List<SaveNpcBarterOption> SaveNpcBarterOptionsRandom = new List<SaveNpcBarterOption>();
	public float StartPriceModYou;
	public float StartPriceModTrader;
	public float StartPriceInfluenceYou;
	public float StartPriceInfluenceTrader;
	public float CurrencyDropWhenKilled;
	public int MaxCurrencyWhenKilled;
	public int CurrencyCount;
	public bool IsSearchMarketTable;
	public bool IsNpcTrader;
	public List<SaveNpcTradeOption> SaveNpcTradeOptions = new List<SaveNpcTradeOption>();
}
