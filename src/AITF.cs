/*
 * Runs a colony NPC's trade with another NPC over the network. The client turns the nonzero rows
 * of its trade controller into a request, blocks further sends and starts a cool-down. The server
 * re-checks both NPCs and rebuilds the trade in a shared check controller before it moves
 * currency, items or NPCs. Each result, valid or invalid, is applied on the server through the
 * same handler that clients use, then broadcast. When the controller's IsNpcTrader is set, rows
 * carry NPC identity IDs and NPCs change hands; otherwise rows carry item IDs.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;

public static partial class AITF
{
    /// <summary>
    /// Base price of every NPC in CaluclateNpcPrice, before skills, talents, traits and age are
    /// applied.
    /// </summary>
    public const decimal NPC_PRICE_ENTITY = 265;
    /// <summary>
    /// CaluclateNpcPrice adds this for each skill level and the next constant for each talent
    /// level.
    /// </summary>
    public const decimal NPC_PRICE_PER_SKILL = 10;
    public const decimal NPC_PRICE_PER_TALENT = 10;

    /// <summary>
    /// Serves two roles. It is the most distinct nonzero rows one request may carry, and the factor
    /// that turns a decimal PriceExactYou into whole currency units, so a price of 2.5 becomes 250.
    /// </summary>
    public const int MAX_DIFF_ITEMS_PER_TRADE = 100;
    /// <summary>
    /// Radius around the trader or the market table that is passed to the trade-zone spawn planner.
    /// </summary>
    public const float MAX_TRADINGZONE_DIST = 25;
    /// <summary>
    /// Lifetime of a player-to-player offer; CreateAIPlayerMPTradeInfo multiplies it by 1000 for
    /// the expiry timer, giving 720000.
    /// </summary>
    public const float PLAYER_TRADE_OFFER_TIME = 720f;

    /// <summary>
    /// Sent as a byte in server replies and cast back for the log, so the member order is the wire
    /// format; VALID is the value every success check compares against.
    /// </summary>
    public enum TRADE_INVALID
    {
        VALID,
        NPC_YOU,
        NPC_TRADER,
        TRADE_BLOCKED,
        CONVERT_ITEM_NULL,
        CONVERT_COUNT,
        CONVERT_NPC_NULL,
        CURRENCY_YOU,
        CURRENCY_TRADER,
        NO_ITEMS_YOU,
        TRADE_NPC_INVALID,
        TRADE_NPC_WRONGOWNER_TRADER,
        NO_TRADE_ACTIONS,
    }

    /// <summary>
    /// WFSA is set when a client sends any trade request and cleared when the server handles or
    /// answers a request from the main owner; while it is set, every NTSend method returns false
    /// without sending.
    /// </summary>
    public static bool IsWFSA()
    {
        return isWFSA;
    }

    public static void SetWFSA(bool value)
    {
        isWFSA = value;
    }

    public static bool isWFSA = false;

    /// <summary>
    /// Set together with WFSA on send; only Update clears it, once the cool-down timer reports
    /// done.
    /// </summary>
    public static bool IsWaitTrade;
    /// <summary>
    /// Cool-down built with 3. SetMin at each send restarts it, and SetMax parks it while no send
    /// is pending.
    /// </summary>
    public static SyncTimerCoolDown SyncTimerTradeWait = new SyncTimerCoolDown(3);

    /// <summary>
    /// Init and DestroyAll reset the same three values, so a new session starts with sending
    /// allowed and the timer parked.
    /// </summary>
    public static void Init()
    {
        SetWFSA(false);
        SyncTimerTradeWait.SetMax();
        IsWaitTrade = false;
    }

    public static void DestroyAll()
    {
        SetWFSA(false);
        SyncTimerTradeWait.SetMax();
        IsWaitTrade = false;
    }

    /// <summary>
    /// Advances the cool-down only while a send is pending; when Check passes, IsWaitTrade drops
    /// and the timer is parked again. WFSA is not touched here, so sending stays blocked until the
    /// server reply arrives.
    /// </summary>
    public static void Update()
    {
        if(!IsWaitTrade)
        {
            return;
        }

        SyncTimerTradeWait.UpdateAsync();
        if (SyncTimerTradeWait.Check())
        {
            IsWaitTrade = false;
            SyncTimerTradeWait.SetMax();
        }
    }

    /// <summary>
    /// Client entry for an NPC trade. It returns false with no side effects if a reply is still
    /// awaited or the built request has no rows (nothing changed, or too many rows). On success it
    /// blocks sends, restarts the cool-down, sends, and clears the local trade actions so the panel
    /// shows a fresh controller.
    /// </summary>
    public static bool NTSendTradeActionClient(Npc npcYou, Npc npcTrader, AIPlayerTradeController aiTradeController)
    {
        if (IsWFSA()) { return false; }

        NTS_AIEventTradeActionFromClient nts = CreateNTSTradeActionClient(npcYou, npcTrader, aiTradeController);
        if(nts.NTS_ItemCountInfos.Length == 0) { return false; }

        SetWFSA(true);
        IsWaitTrade = true;
        SyncTimerTradeWait.SetMin();
        NetworkAIEventManager.SendAIEventTradeActionFromClient(nts);
        aiTradeController.ClearTradeActions();
        MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeController();
        return true;
    }

    /// <summary>
    /// Scratch list shared with CreateNTSPlayerTradeActionClient; each builder clears it first, so
    /// it holds only the rows of the latest build.
    /// </summary>
    private static List<AIPlayerTradeItem> aiPlayerTradeItemsCheck = new List<AIPlayerTradeItem>();

    /// <summary>
    /// Copies every row with a nonzero CountAction, keeping its sign: positive is what npcYou's
    /// side gives, negative is what it takes. More than MAX_DIFF_ITEMS_PER_TRADE such rows yields
    /// an empty array, which callers read as nothing to send. The server also uses this to rebuild
    /// the broadcast from its own check controller.
    /// </summary>
    private static NTS_AIEventTradeActionFromClient CreateNTSTradeActionClient(Npc npcYou, Npc npcTrader, AIPlayerTradeController aiTradeController)
    {
        aiPlayerTradeItemsCheck.Clear();

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction == 0) { continue; }
            aiPlayerTradeItemsCheck.Add(tradeItem);
        }

        if (aiPlayerTradeItemsCheck.Count > MAX_DIFF_ITEMS_PER_TRADE) { return new NTS_AIEventTradeActionFromClient() { NTS_ItemCountInfos = new NTS_ItemCountInfo[0] }; }

        NTS_AIEventTradeActionFromClient nts = new NTS_AIEventTradeActionFromClient()
        {
            NTIdentityIDNpcYou = npcYou.NTIdentity.ID,
            NTIdentityIDNpcTrader = npcTrader.NTIdentity.ID,
            IsNpcTrader = aiTradeController.IsNpcTrader,
            NTS_ItemCountInfos = new NTS_ItemCountInfo[aiPlayerTradeItemsCheck.Count]
        };


        // For an NPC trader each row is an NPC, so ItemID holds that NPC's network identity ID
        // instead of an item ID.
        if (aiTradeController.IsNpcTrader)
        {
            for (int i = 0; i < aiPlayerTradeItemsCheck.Count; i++)
            {
                nts.NTS_ItemCountInfos[i] = new NTS_ItemCountInfo()
                {
                    ItemID = aiPlayerTradeItemsCheck[i].Npc.NTIdentity.ID,
                    Count = aiPlayerTradeItemsCheck[i].CountAction
                };
            }
        }
        else
        {
            for (int i = 0; i < aiPlayerTradeItemsCheck.Count; i++)
            {
                nts.NTS_ItemCountInfos[i] = new NTS_ItemCountInfo()
                {
                    ItemID = aiPlayerTradeItemsCheck[i].Item.PSIItem.ID,
                    Count = aiPlayerTradeItemsCheck[i].CountAction
                };
            }
        }

        return nts;
    }

    /// <summary>
    /// Server handler. Clearing WFSA for MAIN_OWNER_ID requests lets the host, whose own requests
    /// arrive here, send again. The checks run in order and the first failure sends its code: both
    /// NPCs alive, trader not blocked, rows accepted by the rebuilt controller, at least one
    /// action. The shared check controller is rebuilt each time, so it carries nothing from an
    /// earlier request.
    /// </summary>
    public static void AIEventTradeActionFromClientServer(NTS_AIEventTradeActionFromClient nts, int aiPlayerID)
    {
        Npc npcYou = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcYou);
        Npc npcTrader = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcTrader);

        if(aiPlayerID == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }

        if (npcYou == null || npcYou.NpcStatusController.IsDead())
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, TRADE_INVALID.NPC_YOU);
            return;
        }

        if (npcTrader == null || npcTrader.NpcStatusController.IsDead())
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, TRADE_INVALID.NPC_TRADER);
            return;
        }

        if(npcTrader.NpcTradeController.IsAIControllerBlockTradeServer())
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, TRADE_INVALID.TRADE_BLOCKED);
            return;
        }

        AIPlayerTradeController newTradeController = AITradeManager.AIPlayerTradeControllerNTSCheck;
        newTradeController.ReInitFromNpcTrader(npcTrader);
        newTradeController.UpdateItemsFromNpcTrader(npcTrader);
        newTradeController.UpdateItemsFromAIPlayerYou(aiPlayerID);

        TRADE_INVALID tradeInvalid = newTradeController.SetUpFromNTSFromClientServer(nts);
        if (tradeInvalid != TRADE_INVALID.VALID)
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, tradeInvalid);
            return;
        }

        if (!newTradeController.IsAnyActionDone())
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, TRADE_INVALID.NO_TRADE_ACTIONS);
            return;
        }

        // Prices are recalculated with the requester's total currency in its zones and the
        // trader's CurrencyCount, so execution below uses server-side amounts and not the
        // client's.
        newTradeController.RecalculateAll(npcYou, npcTrader, TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerID), npcTrader.NpcTradeController.CurrencyCount);

        if (newTradeController.IsNpcTrader)
        {
            tradeInvalid = TryExecuteTradeNpcNpcTrader(newTradeController, npcYou, npcTrader);
        }
        else
        {
            tradeInvalid = TryExecuteTradeNpcTrader(newTradeController, npcYou, npcTrader);
        }

        if (tradeInvalid != TRADE_INVALID.VALID)
        {
            SendAIEventTradeActionFromServerInvalid(npcYou, npcTrader, aiPlayerID, tradeInvalid);
            return;
        }

        // PriceExactYou is negative when npcYou pays. With a trader holding 500, a price of -2.5
        // gives 500 + 250 = 750, and a price of 3 gives 500 - 300 = 200. The clamp keeps the
        // result from going below zero.
        int newCurrencyCountTrader = npcTrader.NpcTradeController.CurrencyCount + (int)(-newTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE);
        newCurrencyCountTrader = Mathf.Clamp(newCurrencyCountTrader, 0, int.MaxValue);

        NTS_NpcSkillSyncInfo nts_SkillSyncInfoYou = NTS_NpcSkillSyncInfo.Null();
        NTS_NpcSkillSyncInfo nts_SkillSyncInfoTrader = NTS_NpcSkillSyncInfo.Null();

        // The full trade value, truncated to int, grants charisma to both NPCs only when it is
        // above 1; otherwise both sync infos stay Null.
        int cValue = (int)newTradeController.PriceFullTradeValue;

        if (cValue > 1)
        {
            nts_SkillSyncInfoYou = NpcAttributeManager.ASV_Charism(npcYou, cValue);
            nts_SkillSyncInfoTrader = NpcAttributeManager.ASV_Charism(npcTrader, cValue);
        }

        // The reply is rebuilt from the server's controller, so the broadcast rows are the ones
        // the server accepted and executed, not the client's raw request.
        nts = CreateNTSTradeActionClient(npcYou, npcTrader, newTradeController);
        SendAIEventTradeActionFromServerValid(nts, npcYou, npcTrader, aiPlayerID, newCurrencyCountTrader, nts_SkillSyncInfoYou, nts_SkillSyncInfoTrader);
    }

    /// <summary>
    /// Scratch lists for one execution; each TryExecute method clears the ones it uses before
    /// filling them.
    /// </summary>
    private static List<Npc> npcsBuy = new List<Npc>();
    private static List<Npc> npcsSell = new List<Npc>();

    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsCurrency = new List<ItemContainerDestroyStruct>();

    private static List<ItemContainerSpawnStruct> itemContainerSpawnStructs = new List<ItemContainerSpawnStruct>();
    private static List<ItemUnitResource> itemUnitsToSpawn = new List<ItemUnitResource>();

    /// <summary>
    /// NPC-for-NPC trade. When npcYou pays, currency containers for the whole amount must be found
    /// in its zones or the trade fails with CURRENCY_YOU. When the trader pays, currency is queued
    /// to spawn. Every check that can fail runs before any container is removed or spawned, so a
    /// failed trade leaves the world unchanged.
    /// </summary>
    private static TRADE_INVALID TryExecuteTradeNpcNpcTrader(AIPlayerTradeController aiTradeController, Npc npcYou, Npc npcTrader)
    {
        npcsBuy.Clear();
        npcsSell.Clear();

        itemContainerDestroyStructsCurrency.Clear();

        itemContainerSpawnStructs.Clear();
        itemUnitsToSpawn.Clear();

        if (aiTradeController.PriceExactYou < 0)
        {
            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
            {
                RemoveCount = (int)(-aiTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE),
            };

            bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY), icDestroy.RemoveCount, npcYou.NTIdentity.OwnerID);
            if (!filled) { return TRADE_INVALID.CURRENCY_YOU; }

            itemContainerDestroyStructsCurrency.Add(icDestroy);
        }
        else if (aiTradeController.PriceExactYou > 0)
        {
            decimal value = aiTradeController.PriceExactYou;
            if (value > aiTradeController.CurrencyCountTrader) { value = aiTradeController.CurrencyCountTrader; } // last check if NPC only has few currency left to deal

            // The cast truncates after scaling, so a value of 1.237 yields 123 currency units.
            ItemUnitResource itemUnit = ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY), (int)(value * MAX_DIFF_ITEMS_PER_TRADE));
            itemUnitsToSpawn.Add(itemUnit);
        }

        // Positive CountAction marks an NPC that npcYou's side hands over; negative marks one
        // taken from the trader.
        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction <= 0) { continue; }
            npcsSell.Add(tradeItem.Npc);
        }

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction >= 0) { continue; }
            npcsBuy.Add(tradeItem.Npc);
        }

        // Only NPCs taken from the trader are checked. Each must pass IsNpcBuySellValid and belong
        // to the trader's owner.
        foreach (Npc npc in npcsBuy)
        {
            if (!IsNpcBuySellValid(npc))
            {
                return TRADE_INVALID.TRADE_NPC_INVALID;
            }

            if (npc.NTIdentity.OwnerID != npcTrader.NTIdentity.OwnerID)
            {
                return TRADE_INVALID.TRADE_NPC_WRONGOWNER_TRADER;
            }
        }

        // Receives the queued currency and the trader's position with MAX_TRADINGZONE_DIST.
        // Afterwards itemContainerSpawnStructs holds what goes into containers, and whatever
        // remains in itemUnitsToSpawn is spawned on the trader's terrain block below.
        ItemCreator.TrySpawnItemContainersTradeZones(itemContainerSpawnStructs, itemUnitsToSpawn, npcTrader.transform.position, MAX_TRADINGZONE_DIST, npcYou.NTIdentity.OwnerID);

        if (itemContainerDestroyStructsCurrency.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsCurrency); }
        if (itemContainerSpawnStructs.Count != 0) { ItemCreator.TrySpawnItemUnitServerList(itemContainerSpawnStructs, npcYou.NTIdentity.OwnerID); }

        if (itemUnitsToSpawn.Count != 0) { ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, npcTrader.NpcMoveController.GetCurrentTerrainBlock(), npcYou.NTIdentity.OwnerID); }

        if (npcsSell.Count != 0) { AINpcManager.NT_AISellNpcsServer(npcYou.NTIdentity.OwnerID, npcTrader.NTIdentity.OwnerID, npcTrader.AIController, npcsSell); }
        if (npcsBuy.Count != 0) { AINpcManager.NT_AIBuyNpcsServer(npcYou, npcYou.NTIdentity.OwnerID, npcTrader.NTIdentity.OwnerID, npcTrader.AIController, npcsBuy); }

        return TRADE_INVALID.VALID;
    }


    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructs = new List<ItemContainerDestroyStruct>();

    /// <summary>
    /// Item trade with an NPC trader. Currency is handled as in the NPC variant. Each row given
    /// (positive) must be found in full in npcYou's zones or NO_ITEMS_YOU is returned. Each row
    /// taken (negative) is queued to spawn with its count made positive. All lookups finish before
    /// anything is removed, so a failure changes nothing.
    /// </summary>
    private static TRADE_INVALID TryExecuteTradeNpcTrader(AIPlayerTradeController aiTradeController, Npc npcYou, Npc npcTrader)
    {
        itemContainerDestroyStructs.Clear();
        itemContainerDestroyStructsCurrency.Clear();

        itemContainerSpawnStructs.Clear();
        itemUnitsToSpawn.Clear();

        if (aiTradeController.PriceExactYou < 0)
        {
            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
            {
                RemoveCount = (int)(-aiTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE),
            };

            bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY), icDestroy.RemoveCount, npcYou.NTIdentity.OwnerID);
            if (!filled) { return TRADE_INVALID.CURRENCY_YOU; }

            itemContainerDestroyStructsCurrency.Add(icDestroy);
        }
        else if (aiTradeController.PriceExactYou > 0)
        {
            decimal value = aiTradeController.PriceExactYou;
            if (value > aiTradeController.CurrencyCountTrader) { value = aiTradeController.CurrencyCountTrader; } // last check if NPC only has few currency left to deal

            ItemUnitResource itemUnit = ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY), (int)(value * MAX_DIFF_ITEMS_PER_TRADE));
            itemUnitsToSpawn.Add(itemUnit);
        }

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction <= 0) { continue; }

            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
            {
                RemoveCount = tradeItem.CountAction,
            };

            bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, tradeItem.Item, tradeItem.CountAction, npcYou.NTIdentity.OwnerID);
            if (!filled) { return TRADE_INVALID.NO_ITEMS_YOU; }

            itemContainerDestroyStructs.Add(icDestroy);
        }

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction >= 0) { continue; }

            ItemUnitResource itemUnit = ItemUnitResource.NewItemUnitResource(tradeItem.Item, -tradeItem.CountAction);
            itemUnitsToSpawn.Add(itemUnit);
        }

        ItemCreator.TrySpawnItemContainersTradeZones(itemContainerSpawnStructs, itemUnitsToSpawn, npcTrader.transform.position, MAX_TRADINGZONE_DIST, npcYou.NTIdentity.OwnerID);

        // Removals run before any spawn, and the currency removal comes first.
        if (itemContainerDestroyStructsCurrency.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsCurrency); }
        if (itemContainerDestroyStructs.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructs); }
        if (itemContainerSpawnStructs.Count != 0) { ItemCreator.TrySpawnItemUnitServerList(itemContainerSpawnStructs, npcYou.NTIdentity.OwnerID); }
        if (itemUnitsToSpawn.Count != 0) { ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, npcTrader.NpcMoveController.GetCurrentTerrainBlock(), npcYou.NTIdentity.OwnerID); }

        return TRADE_INVALID.VALID;
    }

    /// <summary>
    /// The result is applied locally before the broadcast, so the server's state matches what the
    /// message makes clients do.
    /// </summary>
    private static void SendAIEventTradeActionFromServerValid(NTS_AIEventTradeActionFromClient ntsClient, Npc npcYou, Npc npcTrader, int aiPlayerIDRequest, int newCurrencyCountTrader,
                                                              NTS_NpcSkillSyncInfo ntsSkillYou, NTS_NpcSkillSyncInfo ntsSkillTrader)
    {
        NTS_AIEventTradeActionFromServer nts = new NTS_AIEventTradeActionFromServer()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            IsInvalid = (byte)TRADE_INVALID.VALID,
            AIPlayerIDRequest = aiPlayerIDRequest,
            NTIdentityIDNpcYou = NTIdentityManager.GetIDOfObject(npcYou),
            NTIdentityIDNpcTrader = NTIdentityManager.GetIDOfObject(npcTrader),
            NTS_ItemCountInfos = ntsClient.NTS_ItemCountInfos,
            NewCurrencyCountTrader = newCurrencyCountTrader,
            NTS_NpcSkillSyncInfoYou = ntsSkillYou,
            NTS_NpcSkillSyncInfoTrader = ntsSkillTrader,
        };
        OnAIEventTradeActionValidAction(nts);
        NetworkAIEventManager.SendAIEventTradeActionFromServer(nts);
    }

    /// <summary>
    /// Invalid replies carry no timestamp, rows or currency; they hold only the code, the requester
    /// and the two NPC IDs.
    /// </summary>
    private static void SendAIEventTradeActionFromServerInvalid(Npc npcYou, Npc npcTrader, int aiPlayerIDRequest, TRADE_INVALID invalidID)
    {
        NTS_AIEventTradeActionFromServer nts = new NTS_AIEventTradeActionFromServer()
        {
            IsInvalid = (byte)invalidID,
            AIPlayerIDRequest = aiPlayerIDRequest,
            NTIdentityIDNpcYou = NTIdentityManager.GetIDOfObject(npcYou),
            NTIdentityIDNpcTrader = NTIdentityManager.GetIDOfObject(npcTrader),
        };
        OnAIEventTradeActionInvalidAction(nts);
        NetworkAIEventManager.SendAIEventTradeActionFromServer(nts);
    }

    /// <summary>
    /// Runs on the server and on clients for a valid result. For an item trader each matching
    /// option's Count gains the row's count, because subtracting the negation adds it: a row of 5
    /// raises the option by 5, and a row of -3 lowers it by 3. The trader's currency is set to the
    /// server's computed value rather than adjusted.
    /// </summary>
    private static void OnAIEventTradeActionValidAction(NTS_AIEventTradeActionFromServer nts)
    {
        Npc npcYou = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcYou);
        Npc npcTrader = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcTrader);

        if(!npcTrader.NpcTradeController.IsNpcTrader)
        {
            foreach (NpcTradeOption option in npcTrader.NpcTradeController.NpcTradeOptions)
            {
                for (int i = 0; i < nts.NTS_ItemCountInfos.Length; i++)
                {
                    if (option.ID != nts.NTS_ItemCountInfos[i].ItemID) { continue; }

                    option.Count -= -nts.NTS_ItemCountInfos[i].Count;
                }
            }
        }

        npcTrader.NpcTradeController.CurrencyCount = nts.NewCurrencyCountTrader;

        // Each row's count is split into its negative and positive parts: -4 passes 4 and 0, and 6
        // passes 0 and 6.
        foreach (NTS_ItemCountInfo info in nts.NTS_ItemCountInfos)
        {
            // the trader's count of the item goes up by what the colony sold
            AIStatisticsManager.AddAIPlayerStatisticTradeFromObject(npcYou, info.ItemID, Mathf.Max(0, -info.Count), Mathf.Max(0, info.Count));
        }

        // The panel is refreshed only on the peer that owns npcYou; an NPC trader's stock is
        // reloaded as well, because NPCs left or joined it.
        if (npcYou != null && npcYou.NTIdentity.IsMainOwner())
        {
            if (npcTrader.NpcTradeController.IsNpcTrader)
            {
                MainManager.UIManager.UITradeMainPanelScript.NTUpdateFromTrader();
            }

            MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeController();
        }

        // Both NPCs get the trade interaction record with the server's timestamp from the reply.
        AIRelationShipManager.NTAddSRExpireSelfBoth(npcYou, npcTrader, AIRelationShipManager.ID_INTERACTION_TRADE, nts.TimeStamp);

        Log.Writeln(Log.INFO, "Trade executed");
    }

    /// <summary>
    /// Client handler for the server's reply. Only the main owner's own request clears WFSA. The
    /// two skill sync infos are applied only for valid replies, after the trade itself.
    /// </summary>
    public static void AIEventTradeActionFromServerClient(NTS_AIEventTradeActionFromServer nts)
    {
        if(nts.AIPlayerIDRequest == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }

        if (nts.IsInvalid != (byte)TRADE_INVALID.VALID)
        {
            OnAIEventTradeActionInvalidAction(nts);
            return;
        }

        OnAIEventTradeActionValidAction(nts);
        NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfoYou);
        NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfoTrader);

    }

    /// <summary>
    /// Refreshes the panel for npcYou's owner and logs the code by name. Nothing is rolled back,
    /// because the client cleared its actions when sending.
    /// </summary>
    private static void OnAIEventTradeActionInvalidAction(NTS_AIEventTradeActionFromServer nts)
    {
        Npc npcYou = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcYou);
        Npc npcTrader = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpcTrader);

        if (npcYou != null && npcYou.NTIdentity.IsMainOwner())
        {
            MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeController();
        }

        Log.Writeln(Log.ERROR, "TradeActionInvalid: " + ((TRADE_INVALID)nts.IsInvalid).ToString());
    }
}
