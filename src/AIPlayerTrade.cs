/*
 * Models one trade screen as a list of rows, one per tradable item or captive npc, and prices the
 * exchange between "you" and a trader. A ReInit method first rebuilds the rows from one of four
 * sources: an npc's trade options, its captive group members, two AI players' stored items, or a
 * saved offer. The UpdateItems methods then fill each row's held counts. Requested moves go into
 * each row's signed CountAction, either from the add methods or from a client message. A
 * recalculation pass clamps those moves to the held counts, prices every row and sums the net and
 * total values, which the currency checks then compare against both sides' funds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The rows and totals are mutable state shared by all methods. RecalculateAll or
/// RecalculateAllAITradeOffer has to run after counts or actions change, because only they clamp
/// CountAction and refresh the prices and totals.
/// </summary>
public class AIPlayerTradeController
{
    /// <summary>
    /// Working rows. Every public ReInit method empties this list through Clear first, so rows
    /// never carry over from one trade to the next.
    /// </summary>
    public List<AIPlayerTradeItem> AIPlayerTradeItems = new List<AIPlayerTradeItem>();
    /// <summary>
    /// Filled only by CopyToSortedList, with the same row objects in their current order. Clear
    /// does not empty it, so it can still hold rows from a previous trade until it is copied again.
    /// </summary>
    public List<AIPlayerTradeItem> AIPlayerTradeItemsSorted = new List<AIPlayerTradeItem>();

    /// <summary>
    /// Net signed value of all rows after a recalculation. Positive means the trader owes you and
    /// negative means you owe the trader, in the same units as the currency fields below.
    /// </summary>
    public decimal PriceExactYou = 0;
    /// <summary>
    /// Both currency fields hold the integer counts passed to a recalculation, divided by 100 and
    /// rounded to two places; e.g. 1234 becomes 12.34.
    /// </summary>
    public decimal CurrencyCountYou = 0;
    public decimal CurrencyCountTrader = 0;
    /// <summary>
    /// Sum of the absolute row values. A trade where each side gives 5.00 has PriceExactYou 0 but
    /// PriceFullTradeValue 10.00.
    /// </summary>
    public decimal PriceFullTradeValue = 0;

    /// <summary>
    /// True only when the rows are captive npcs from an npc group rather than items.
    /// SetUpFromNTSFromClientServer chooses its branch from the message's own flag instead.
    /// </summary>
    public bool IsNpcTrader = false;

    public AIPlayerTradeController( )
    {
    }

    /// <summary>
    /// Resets IsNpcTrader before any early return, so a null npc leaves an empty item trade. When
    /// the npc's trade controller is flagged as an npc trader, the rows come from its captive group
    /// instead. Otherwise one row is added per trade option whose item resolves and has price info.
    /// CountTrader stays 0 here; UpdateItemsFromNpcTrader fills it from the same options.
    /// </summary>
    public void ReInitFromNpcTrader( Npc npc )
	{
        Clear();

        IsNpcTrader = false;

        if( npc == null )
        {
            return;
        }

        if( npc.NpcTradeController.IsNpcTrader )
        {
            ReInitFromNpcNpcTrader( npc );
            return;
        }

        foreach (NpcTradeOption option in npc.NpcTradeController.NpcTradeOptions)
        {
            ItemResource item = ItemDataBase.GetItemByID<ItemResource>( option.ID );

            if( item == null ){ continue; }
            // Rows without price info are skipped because both recalculations read the price info
            // of every item row.
            if( AITradeManager.GetAITradePriceInfo( item.PSIItem.ID ) == null ){ continue; }

            int count = option.Count;
            AIPlayerTradeItem playerTradeItem = new AIPlayerTradeItem();
            playerTradeItem.Item = item;

            AIPlayerTradeItems.Add( playerTradeItem );
        }
	}

	/// <summary>
	/// Sets IsNpcTrader only when the npc's controller is an AIControllerNpcGroup. For any other
	/// controller the list stays empty and the flag stays false as the caller left it.
	/// </summary>
	void ReInitFromNpcNpcTrader( Npc npc )
    {
        AIControllerNpcGroup aICNG = npc.AIController as AIControllerNpcGroup;

        if (aICNG == null)
            return;

        IsNpcTrader = true;

        List<Npc> npcs = aICNG.Npcs;

        foreach ( Npc k_npc in npcs )
        {
            // Only alive captives become rows. Each starts with CountTrader 1 and CountYou 0, so
            // unless those counts change, a recalculation clamps its action to between -1 and 0.
            if(k_npc.NpcStatusController.IsCaptive() && !k_npc.NpcStatusController.IsDead())
            {
                AIPlayerTradeItem playerTradeItem = new AIPlayerTradeItem();
                playerTradeItem.Npc = k_npc;
                playerTradeItem.CountTrader = 1;

                AIPlayerTradeItems.Add( playerTradeItem );
            }
        }
    }

    /// <summary>
    /// Overwrites rather than adds to each row's CountYou with the AI player's total held count of
    /// that row's item, so calling it again just refreshes the values.
    /// </summary>
    public void UpdateItemsFromAIPlayerYou( int aiPlayerID )
    {
        foreach (AIPlayerTradeItem item in AIPlayerTradeItems)
        {
            item.CountYou = TerrainZoneItems.GetCountOfItemValuesTotal( item.Item, aiPlayerID);
        }
    }

    /// <summary>
    /// Same as above for CountTrader, used when the trader is another AI player.
    /// </summary>
    public void UpdateItemsFromAIPlayerTarget( int aiPlayerID )
    {
        foreach (AIPlayerTradeItem item in AIPlayerTradeItems)
        {
            item.CountTrader = TerrainZoneItems.GetCountOfItemValuesTotal( item.Item, aiPlayerID );
        }
    }

    /// <summary>
    /// Does nothing for captive trades. Each option's count is written to every row holding the
    /// same item object, compared by reference. Rows whose item has no option keep their previous
    /// CountTrader.
    /// </summary>
    public void UpdateItemsFromNpcTrader( Npc npc )
    {
        if( npc.NpcTradeController.IsNpcTrader )
        {
            return;
        }

        foreach( NpcTradeOption option in npc.NpcTradeController.NpcTradeOptions )
        {
            ItemResource item_Option = ItemDataBase.GetItemByID<ItemResource>( option.ID );
            int count = option.Count;

            foreach( AIPlayerTradeItem aiItem in AIPlayerTradeItems )
            {
                if( aiItem.Item == item_Option )
                {
                    aiItem.CountTrader = count;
                }
            }
        }
    }

    /// <summary>
    /// Adds to, rather than replaces, the CountAction of every row with this item, so repeated
    /// calls accumulate and the sum is only clamped by a later recalculation. Positive values move
    /// items from you to the trader, negative values the other way.
    /// </summary>
    public void AddItemAction( ItemResource item, int value )
    {
        foreach (AIPlayerTradeItem tI in AIPlayerTradeItems)
        {
            if( tI.Item == item )
            {
                tI.CountAction = tI.CountAction + value;
            }
        }
    }

    /// <summary>
    /// Captive counterpart of AddItemAction, matching rows by npc reference.
    /// </summary>
    public void AddItemNpcAction( Npc npc, int value )
    {
        foreach ( AIPlayerTradeItem tI in AIPlayerTradeItems )
        {
            if( tI.Npc == npc )
            {
                tI.CountAction = tI.CountAction + value;
            }
        }
    }

    /// <summary>
    /// Clamps every row's action, computes the counts after the trade and the per-unit prices, then
    /// sums PriceExactYou and PriceFullTradeValue. The totals are reset first so repeated calls do
    /// not accumulate. npcTrader's trade controller supplies the base factors, and both npcs feed
    /// the discount from AITradeManager.
    /// </summary>
    public void RecalculateAll( Npc npcYou, Npc npcTrader, int currencyCountYou, int currencyCountTrader )
    {
        PriceExactYou = 0;
        PriceFullTradeValue = 0;

        foreach( AIPlayerTradeItem aiItemTrade in AIPlayerTradeItems )
        {
            aiItemTrade.InvalidYou = false;
            aiItemTrade.InvalidTrader = false;

            //Invalid neither buying or selling
            if( aiItemTrade.Npc != null )
            {
                // A captive that fails the check is frozen: its action is zeroed and both invalid
                // flags are set, so it adds nothing to the totals.
                if( !AITF.IsNpcBuySellValid( aiItemTrade.Npc ) )
                {
                    aiItemTrade.CountAction = 0;
                    aiItemTrade.InvalidYou = true;
                    aiItemTrade.InvalidTrader = true;
                }
            }
            // Decrement count if trader does not have enough

            if (aiItemTrade.CountAction < 0)
            {
                // Example: CountTrader 3 with CountAction -5 becomes -3, so the trader never gives
                // more than it holds; likewise CountYou 2 with CountAction 4 becomes 2 below.
                if (aiItemTrade.CountAction < -aiItemTrade.CountTrader)
                {
                    aiItemTrade.CountAction = -aiItemTrade.CountTrader;
                }
            }

            // Decrement count if you does not have enough

            if( aiItemTrade.CountAction > 0)
            {
                if( aiItemTrade.CountAction > aiItemTrade.CountYou)
                {
                    aiItemTrade.CountAction = aiItemTrade.CountYou;
                }
            }

            // Calculate item counts
            if( aiItemTrade.CountAction < 0 )
            {
                //This means trader(npc) is selling
                aiItemTrade.CountCalcTrader      = aiItemTrade.CountTrader + aiItemTrade.CountAction;
                // Both branches use the same formulas; e.g. CountYou 5, CountTrader 3 and
                // CountAction -2 give CountCalcYou 7 and CountCalcTrader 1.
                aiItemTrade.CountCalcYou  = aiItemTrade.CountYou - aiItemTrade.CountAction;
            }
            else
            {
                //This means you are selling
                aiItemTrade.CountCalcYou    = aiItemTrade.CountYou - aiItemTrade.CountAction;
                aiItemTrade.CountCalcTrader = aiItemTrade.CountTrader + aiItemTrade.CountAction;
            }

            // These factors depend only on the two npcs, not on the row, so every row gets the
            // same pair.
            decimal mod_you     = AITradeManager.GetFinalDiscountMod( npcYou, npcTrader, npcTrader.NpcTradeController.StartPriceInfluenceYou );
            decimal mod_trader  = AITradeManager.GetFinalDiscountMod( npcYou, npcTrader, npcTrader.NpcTradeController.StartPriceInfluenceTrader );

            // The discount lowers the factor used when you buy (negative actions) and raises the
            // one used when you sell. For example, StartPriceModYou 1 with mod_you 10 gives 0.90,
            // and StartPriceModTrader 0.2 with mod_trader 5 gives 0.25.
            decimal priceModYou = decimal.Round( (decimal)npcTrader.NpcTradeController.StartPriceModYou  - mod_you / 100m, 2);
            decimal priceModTrader = decimal.Round( (decimal)npcTrader.NpcTradeController.StartPriceModTrader + mod_trader / 100m, 2);

            //Get price modifiers per count of item
            if ( aiItemTrade.Item != null )
            {
                // Throws if the item has no price info. Item rows are only added with price info,
                // on both the offer and the npc paths.
                decimal price = decimal.Round( (decimal)AITradeManager.GetAITradePriceInfo( aiItemTrade.Item.PSIItem.ID ).Price, 2);

                // E.g. price 4.00 with factors 0.90 and 0.25 gives 3.60 per unit you buy and 1.00
                // per unit you sell.
                aiItemTrade.PriceModPerYou = decimal.Round( price * priceModYou, 2);
                aiItemTrade.PriceModPerTrader   = decimal.Round( price * priceModTrader, 2);
            }
            else if( aiItemTrade.Npc != null )
            {
                // Captive rows have no Item and are priced from the npc itself.
                decimal price = AITF.CaluclateNpcPrice( aiItemTrade.Npc, false );

                aiItemTrade.PriceModPerYou = decimal.Round( price * priceModYou, 2);
                aiItemTrade.PriceModPerTrader   = decimal.Round( price * priceModTrader, 2);
            }

            // Quest objects skip the floor below and can keep a per-unit price under 0.01,
            // including 0.
            if( aiItemTrade.Item is ItemQuestObject)
            {
            }
            else
            {
                // new decimal(1, 0, 0, false, 2) is 0.01, so every other item or captive is priced
                // at no less than one hundredth per unit.
                if (aiItemTrade.PriceModPerYou < new decimal(1, 0, 0, false, 2)){ aiItemTrade.PriceModPerYou = new decimal(1, 0, 0, false, 2); }
                if (aiItemTrade.PriceModPerTrader < new decimal(1, 0, 0, false, 2)){ aiItemTrade.PriceModPerTrader = new decimal(1, 0, 0, false, 2); }
            }

            //Calculate Yours wanted price
            aiItemTrade.PriceYou = GetModifierFactor( aiItemTrade.CountAction, aiItemTrade.PriceModPerYou, aiItemTrade.PriceModPerTrader );
            // The buy factor applies to negative actions and the sell factor otherwise. With the
            // numbers above, an action of -3 adds -10.80 and an action of 2 adds 2.00.
            PriceExactYou = PriceExactYou + aiItemTrade.PriceYou;

            PriceFullTradeValue = PriceFullTradeValue + System.Math.Abs(aiItemTrade.PriceYou);
        }

        // Set after the loop and independent of the rows, so the two currency checks compare the
        // new totals with these new funds.
        CurrencyCountYou = decimal.Round( (decimal)currencyCountYou / 100m, 2);
        CurrencyCountTrader = decimal.Round( (decimal)currencyCountTrader / 100m, 2);
    }

    /// <summary>
    /// Applies counts from a client message to matching rows after checking each against the held
    /// counts, and returns the first failure. Rows are updated as they pass, so a failure leaves
    /// earlier rows with their new CountAction. The message's IsNpcTrader flag picks whether ids
    /// resolve to npcs or to items. With no rows nothing is resolved and VALID is returned; when
    /// several entries match one row, the last one wins.
    /// </summary>
    public AITF.TRADE_INVALID SetUpFromNTSFromClientServer( NTS_AIEventTradeActionFromClient nts )
    {
        if (nts.IsNpcTrader)
        {
            foreach (AIPlayerTradeItem aitItem in AIPlayerTradeItems)
            {
                foreach ( NTS_ItemCountInfo nts_ItemCountInfo in nts.NTS_ItemCountInfos )
                {
                    // Every entry is resolved for every row, so an id that does not resolve fails
                    // the whole message even if it would match no row.
                    Npc npc = NTIdentityManager.GetObjectAs<Npc>( nts_ItemCountInfo.ItemID );

                    if (npc == null)
                    {
                        return AITF.TRADE_INVALID.CONVERT_NPC_NULL;
                    }

                    if ( aitItem.Npc != npc ) { continue; }

                    // Positive counts are checked against CountYou, and zero or negative counts
                    // against CountTrader. For example, Count -4 with CountTrader 3 fails, while
                    // Count 0 with CountTrader 3 passes and clears the action.
                    if( nts_ItemCountInfo.Count > 0 )
                    {
                        if( nts_ItemCountInfo.Count > aitItem.CountYou )
                        {
                            return AITF.TRADE_INVALID.CONVERT_COUNT;
                        }
                    }
                    else
                    {
                        if( -nts_ItemCountInfo.Count > aitItem.CountTrader )
                        {
                            return AITF.TRADE_INVALID.CONVERT_COUNT;
                        }
                    }

                    aitItem.CountAction = nts_ItemCountInfo.Count;
                }
            }
        }
        else
        {
            foreach (AIPlayerTradeItem aiItem in AIPlayerTradeItems)
            {
                foreach ( NTS_ItemCountInfo nts_ItemCountInfo in nts.NTS_ItemCountInfos )
                {
                    // Item counterpart of the npc branch above, with the same checks; rows match
                    // by the resolved item reference.
                    ItemResource item = ItemDataBase.GetItemByID<ItemResource>( nts_ItemCountInfo.ItemID );

                    if( item == null )
                    {
                        return AITF.TRADE_INVALID.CONVERT_ITEM_NULL;
                    }

                    if( aiItem.Item != item ){ continue; }

                    if( nts_ItemCountInfo.Count > 0 )
                    {
                        if( nts_ItemCountInfo.Count > aiItem.CountYou )
                        {
                            return AITF.TRADE_INVALID.CONVERT_COUNT;
                        }
                    }
                    else
                    {
                        if( -nts_ItemCountInfo.Count > aiItem.CountTrader )
                        {
                            return AITF.TRADE_INVALID.CONVERT_COUNT;
                        }
                    }

                    aiItem.CountAction = nts_ItemCountInfo.Count;
                }
            }
        }

        return AITF.TRADE_INVALID.VALID;
    }

    /// <summary>
    /// Reads CountAction as it stands, so before a recalculation it can report actions that
    /// clamping would later reduce to 0.
    /// </summary>
    public bool IsAnyActionDone()
    {
        foreach (AIPlayerTradeItem aiItem in AIPlayerTradeItems)
        {
            if (aiItem.CountAction != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Valid when your funds cover the net amount you pay. CurrencyCountYou 5.00 passes for
    /// PriceExactYou -4.50 and fails for -6.00.
    /// </summary>
    public bool IsCurrencyCountValidYou()
    {
        if (PriceExactYou >= -CurrencyCountYou)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Valid when the trader's funds cover what it owes you; e.g. CurrencyCountTrader 3.00 fails
    /// for PriceExactYou 4.00.
    /// </summary>
    public bool IsCurrencyCountValidTrader()
    {
        if (CurrencyCountTrader >= PriceExactYou)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// How far PriceExactYou exceeds the trader's funds. With the numbers above this is 1.00, and
    /// it is zero or negative when the trader can pay.
    /// </summary>
    public decimal GetLosePrice()
    {
        return PriceExactYou - CurrencyCountTrader;
    }

    /// <summary>
    /// The first parameter is a signed count, not a price. Negative counts (you buying) are
    /// multiplied by modYou and the others by modTrader, so the result keeps the count's sign.
    /// </summary>
    public decimal GetModifierFactor(int price, decimal modYou, decimal modTrader )
    {
        if( price < 0 ){ return (decimal)price * modYou; }
        else{ return (decimal)price * modTrader; }
    }

    /// <summary>
    /// Empties only the working rows; totals, currency fields, IsNpcTrader and the sorted list keep
    /// their values.
    /// </summary>
    public void Clear()
    {
        AIPlayerTradeItems.Clear();
    }

    /// <summary>
    /// Keeps the rows and their held counts so the same trade can restart; totals stay as they were
    /// until a recalculation.
    /// </summary>
    public void ClearTradeActions()
    {
        foreach (AIPlayerTradeItem aiItem in AIPlayerTradeItems)
        {
            aiItem.CountAction = 0;
        }
    }

    /// <summary>
    /// Copies references, so the sorted list shares row objects with AIPlayerTradeItems and sees
    /// later count and price changes.
    /// </summary>
    public void CopyToSortedList()
    {
        AIPlayerTradeItemsSorted.Clear();

        foreach(AIPlayerTradeItem aiItem in AIPlayerTradeItems)
        {
            AIPlayerTradeItemsSorted.Add( aiItem );
        }
    }

    /// <summary>
    /// Builds rows from two AI players' stored items: first the sender's, then the receiver's.
    /// Currency, non-positive counts, non-resource items and items without price info are left out.
    /// Counts are not set here, so UpdateItemsFromAIPlayerYou and UpdateItemsFromAIPlayerTarget
    /// must follow. The dictionary indexer throws KeyNotFoundException when either player has no
    /// container.
    /// </summary>
    public void ReInitFromAIPlayerTradeOffer( int aiPlayerSend, int aiPlayerRecieve )
    {
        Clear();

        //Get item container from AIPlayer you(InteractorPlayer) 
        TerrainZoneItemCountInfoContainer container_your   = TerrainZoneItems.TerrainZoneItemCountInfosDict[ aiPlayerSend ];
        TerrainZoneItemCountInfoContainer container_trader = TerrainZoneItems.TerrainZoneItemCountInfosDict[ aiPlayerRecieve ];

        foreach( TerrainZoneItemCountInfo cont_y in container_your.TerrainZoneItemCountInfos )
        {
            ItemResource itemResource = cont_y.Item as ItemResource;

            if( itemResource == null ){ continue; }
            if( cont_y.Count <= 0 ){ continue; }
            if( itemResource.PSIItem.ID == Settings.ITEMID_CURRENCY ){ continue; }
            if( AITradeManager.GetAITradePriceInfo( itemResource.PSIItem.ID ) == null ){ continue; }

            AIPlayerTradeItem playerTradeItem = new AIPlayerTradeItem();
            playerTradeItem.Item = itemResource;

            AIPlayerTradeItems.Add( playerTradeItem );
        }

        foreach ( TerrainZoneItemCountInfo cont_t in container_trader.TerrainZoneItemCountInfos )
        {
            ItemResource itemResource = cont_t.Item as ItemResource;

            if( itemResource == null ){ continue; }
            if( cont_t.Count <= 0 ){ continue; }
            // Skips items already added, so an item held by both players gets a single row,
            // created in the sender pass.
            if( IsAIPlayerTradeItemContain( itemResource ) ){ continue; }

            if( itemResource.PSIItem.ID == Settings.ITEMID_CURRENCY ){ continue; }
            if( AITradeManager.GetAITradePriceInfo( itemResource.PSIItem.ID ) == null ){ continue; }

            AIPlayerTradeItem playerTradeItem = new AIPlayerTradeItem();
            playerTradeItem.Item = itemResource;

            AIPlayerTradeItems.Add( playerTradeItem );
        }
    }

    /// <summary>
    /// Overwrites, rather than adds to, CountAction on rows whose item matches an offer entry.
    /// isRevert flips the sign, so an offered 4 becomes -4 and the giving side swaps. Rows with no
    /// matching entry keep their current action.
    /// </summary>
    public void AddActionCountsFromAIPlayerTradeInfo( AIPlayerMPTradeInfo aiInfo, bool isRevert )
    {
        //For items
        foreach( AIPlayerTradeItem aiPlayerTradeItem in AIPlayerTradeItems )
        {
            foreach ( AIPlayerMPTradeItem aiTradeItem in aiInfo.AIPlayerMPTradeItems )
            {
                if( aiPlayerTradeItem.Item == aiTradeItem.Item )
                {
                    aiPlayerTradeItem.CountAction = isRevert == true ? -aiTradeItem.CountAction : aiTradeItem.CountAction;
                }
            }
        }
    }

    /// <summary>
    /// Reference comparison on Item; captive rows have a null Item and never match a non-null item.
    /// </summary>
    bool IsAIPlayerTradeItemContain( ItemResource item )
    {
        foreach( AIPlayerTradeItem aiTradeItem in AIPlayerTradeItems )
        {
            if( aiTradeItem.Item == item ){ return true; }
        }

        return false;
    }

    /// <summary>
    /// Same clamping, counting and summing as RecalculateAll, but both per-unit factors come from
    /// one priceMod instead of the npcs' settings and discounts. As a result, buying and selling an
    /// item cost the same per unit.
    /// </summary>
    public void RecalculateAllAITradeOffer( int currencyCountYou, int currencyCountTrader, float priceMod )
    {
        PriceExactYou = 0;
        PriceFullTradeValue = 0;

        foreach( AIPlayerTradeItem aiItemTrade in AIPlayerTradeItems )
        {
            aiItemTrade.InvalidYou = false;
            aiItemTrade.InvalidTrader = false;

            //Invalid neither buying or selling
            if( aiItemTrade.Npc != null )
            {
                if( !AITF.IsNpcBuySellValid( aiItemTrade.Npc ) )
                {
                    aiItemTrade.CountAction = 0;
                    aiItemTrade.InvalidYou = true;
                    aiItemTrade.InvalidTrader = true;
                }
            }
            // Decrement count if trader does not have enough

            if (aiItemTrade.CountAction < 0)
            {
                if (aiItemTrade.CountAction < -aiItemTrade.CountTrader)
                {
                    aiItemTrade.CountAction = -aiItemTrade.CountTrader;
                }
            }

            // Decrement count if you does not have enough

            if( aiItemTrade.CountAction > 0)
            {
                if( aiItemTrade.CountAction > aiItemTrade.CountYou)
                {
                    aiItemTrade.CountAction = aiItemTrade.CountYou;
                }
            }

            // Calculate item counts
            if( aiItemTrade.CountAction < 0 )
            {
                //This means trader(npc) is selling
                aiItemTrade.CountCalcTrader      = aiItemTrade.CountTrader + aiItemTrade.CountAction;
                aiItemTrade.CountCalcYou  = aiItemTrade.CountYou - aiItemTrade.CountAction;
            }
            else
            {
                //This means you are selling
                aiItemTrade.CountCalcYou    = aiItemTrade.CountYou - aiItemTrade.CountAction;
                aiItemTrade.CountCalcTrader = aiItemTrade.CountTrader + aiItemTrade.CountAction;
            }

            //We gonna abuse this & now presume both traders having the same priceMod value.
            decimal priceModYou = decimal.Round( (decimal)priceMod, 2);
            // priceMod is rounded to two places, e.g. 0.857 becomes 0.86, so with price 4.00 both
            // per-unit prices are 3.44.
            decimal priceModTrader = decimal.Round( (decimal)priceMod, 2);

            //Get price modifiers per count of item
            if ( aiItemTrade.Item != null )
            {
                decimal price = decimal.Round( (decimal)AITradeManager.GetAITradePriceInfo( aiItemTrade.Item.PSIItem.ID ).Price, 2);

                aiItemTrade.PriceModPerYou = decimal.Round( price * priceModYou, 2);
                aiItemTrade.PriceModPerTrader   = decimal.Round( price * priceModTrader, 2);
            }
            else if( aiItemTrade.Npc != null )
            {
                decimal price = AITF.CaluclateNpcPrice( aiItemTrade.Npc, false );

                aiItemTrade.PriceModPerYou = decimal.Round( price * priceModYou, 2);
                aiItemTrade.PriceModPerTrader   = decimal.Round( price * priceModTrader, 2);
            }

            if( aiItemTrade.Item is ItemQuestObject)
            {
            }
            else
            {
                // The 0.01 floor applies only when priceMod is non-zero, so priceMod 0 prices
                // every row at 0 and the totals stay 0.
                if (aiItemTrade.PriceModPerYou < new decimal(1, 0, 0, false, 2) && priceMod != 0){ aiItemTrade.PriceModPerYou = new decimal(1, 0, 0, false, 2); }
                if (aiItemTrade.PriceModPerTrader < new decimal(1, 0, 0, false, 2) && priceMod != 0){ aiItemTrade.PriceModPerTrader = new decimal(1, 0, 0, false, 2); }
            }

            //Calculate Yours wanted price
            aiItemTrade.PriceYou = GetModifierFactor( aiItemTrade.CountAction, aiItemTrade.PriceModPerYou, aiItemTrade.PriceModPerTrader );
            PriceExactYou = PriceExactYou + aiItemTrade.PriceYou;

            PriceFullTradeValue = PriceFullTradeValue + System.Math.Abs(aiItemTrade.PriceYou);
        }

        CurrencyCountYou = decimal.Round( (decimal)currencyCountYou / 100m, 2);
        CurrencyCountTrader = decimal.Round( (decimal)currencyCountTrader / 100m, 2);
    }

    /// <summary>
    /// Rebuilds the rows from a saved offer alone, taking each row's action from the offer and
    /// negating it when isRevert is set. Held counts stay 0, so a recalculation before the counts
    /// are filled clamps every action to 0.
    /// </summary>
    public void ReInitFromAIPlayerCancelOffer( AIPlayerMPTradeInfo aiInfo, bool isRevert )
    {
        Clear();

        foreach( AIPlayerMPTradeItem aiPlayerTradeItem in aiInfo.AIPlayerMPTradeItems )
        {
            ItemResource itemResource = aiPlayerTradeItem.Item;

            if( itemResource == null ){ continue; }
            if( itemResource.PSIItem.ID == Settings.ITEMID_CURRENCY ){ continue; }
            if( AITradeManager.GetAITradePriceInfo( itemResource.PSIItem.ID ) == null ){ continue; }

            AIPlayerTradeItem playerTradeItem = new AIPlayerTradeItem();
            playerTradeItem.Item = itemResource;
            playerTradeItem.CountAction = isRevert == true ? -aiPlayerTradeItem.CountAction : aiPlayerTradeItem.CountAction;

            AIPlayerTradeItems.Add( playerTradeItem );
        }
    }
}

/// <summary>
/// One tradable row for either an item or a captive npc; each ReInit method sets exactly one of
/// Item and Npc.
/// </summary>
public class AIPlayerTradeItem
{
    public ItemResource Item;
    public Npc  Npc;

    /// <summary>
    /// Counts each side holds before the trade.
    /// </summary>
    public int CountYou     = 0;
    public int CountTrader     = 0;

    /// <summary>
    /// Signed move: positive units go from you to the trader, negative units from the trader to
    /// you.
    /// </summary>
    public int CountAction = 0;
    /// <summary>
    /// Counts after the trade, written by a recalculation.
    /// </summary>
    public int CountCalcYou = 0;
    public int CountCalcTrader = 0;

    /// <summary>
    /// Signed value of this row: the count times the factor for its direction. PriceModPerYou is
    /// the per-unit price when you buy and PriceModPerTrader when you sell.
    /// </summary>
    public decimal PriceYou = 0;
    public decimal PriceModPerYou = 0;
    public decimal PriceModPerTrader = 0;

    /// <summary>
    /// Both flags are set together, only for captives that fail the buy/sell check during a
    /// recalculation.
    /// </summary>
    public bool InvalidYou = false;
    public bool InvalidTrader = false;
}
