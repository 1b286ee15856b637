/*
 * Holds multiplayer trade offers between two AI players and converts them to save records and
 * back. Players are saved by OwnerID and restored through NTSettings.GetLoadMappedOwnerID and
 * AIPlayerManager. Items are saved by PSIItem ID and resolved through ItemDataBase, and the expiry
 * timer loads and saves itself. AITradePriceInfo pairs an item id with a float price.
 */
using System.Collections.Generic;

public class AITradePriceInfo
{
    public int   ItemID;
    public float Price;
}

public class AIPlayerMPTradeInfo
{
    public int ID;
    public AIPlayer AIPlayerOffer;
    public AIPlayer AIPlayerReceive;
    public bool IsCounterOffer;

    public int CurrencyCount;
    public float CurrencyFactor;

    public List<AIPlayerMPTradeItem> AIPlayerMPTradeItems = new List<AIPlayerMPTradeItem>();

    public NTTimerExpire NTTimerExpire = new NTTimerExpire();

    /// <summary>
    /// Appends to AIPlayerMPTradeItems without clearing it, so loading into an instance that
    /// already has items keeps those too.
    /// </summary>
    public void Load( SaveAIPlayerMPTradeInfo save )
    {
        ID = save.ID;
        AIPlayerOffer = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID( save.AIPlayerOffer ) );
        AIPlayerReceive = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID( save.AIPlayerReceive ) );
        IsCounterOffer = save.IsCounterOffer;

        CurrencyFactor = save.CurrencyFactor;
        CurrencyCount = save.CurrencyCount;

        NTTimerExpire.Load( save.NTTimerExpire );
        
        foreach( SaveAIPlayerMPTradeItem item in save.AIPlayerMPTradeItems )
        {
            AIPlayerMPTradeItem tradeItem = new AIPlayerMPTradeItem();
            tradeItem.Load( item );

            AIPlayerMPTradeItems.Add( tradeItem );
        }
    }

    public SaveAIPlayerMPTradeInfo Save()
    {
        SaveAIPlayerMPTradeInfo save = new SaveAIPlayerMPTradeInfo();
        save.ID = ID;
        // Reads OwnerID directly, so both players must be set before saving.
        save.AIPlayerOffer = AIPlayerOffer.OwnerID;
        save.AIPlayerReceive = AIPlayerReceive.OwnerID;
        save.IsCounterOffer = IsCounterOffer;

        save.CurrencyFactor = CurrencyFactor;
        save.CurrencyCount = CurrencyCount;

        save.NTTimerExpire = NTTimerExpire.Save();
       
        foreach ( AIPlayerMPTradeItem item in AIPlayerMPTradeItems )
        {
            save.AIPlayerMPTradeItems.Add( item.Save() );
        }

        return save;
    }
}

public class AIPlayerMPTradeItem
{
    public ItemResource Item;
    public int CountAction;

    public void Load( SaveAIPlayerMPTradeItem save )
    {
        // Item is resolved by ID from the item database; Save later reads Item.PSIItem, so it
        // needs Item to be set.
        Item = ItemDataBase.GetItemByID<ItemResource>( save.Item );
        CountAction = save.CountAction;
    }

    public SaveAIPlayerMPTradeItem Save()
    {
        SaveAIPlayerMPTradeItem save = new SaveAIPlayerMPTradeItem();
        save.Item = Item.PSIItem.ID;
        save.CountAction = CountAction;

        return save;
    }
}
