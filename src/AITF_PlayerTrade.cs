/*
 * Handles trade offers between two players' colonies through their market tables. A client sends
 * create, counter, accept, reject or delete. The server checks the requester against the stored
 * offer, assigns new offer IDs from AITradeManager.AITRADE_PLAYER_ID, and runs every outcome
 * through the local handler that clients run on the broadcast, so AIPlayerMPTradeInfos matches on
 * each peer. An accepted offer is re-priced and executed by moving currency and items between the
 * trade zones of the two tables. A server sweep removes offers that expire, lose a table or lack
 * stock.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public static partial class AITF
{
    /// <summary>
    /// Action carried as a byte in requests and replies. The last three values are produced only by
    /// the server sweep; together with DELETE and REJECT, all of them remove an offer.
    /// </summary>
    public enum PLAYER_TET
    {
        CREATE,
        DELETE,
        ACCEPT,
        REJECT,
        COUNTER,
        INVALID_TRADE,
        INVALID_TABLE,
        TIMEOUT
    }

    /// <summary>
    /// Failure codes sent as a byte and logged by name; VALID is the value clients compare
    /// IsInvalid against.
    /// </summary>
    public enum PLAYER_TRADE_INVALID
    {
        VALID,
        OFFER_ALREADY_EXISTS,
        OFFER_NOT_EXISTS,
        CURRENCY_OFFER,
        ITEMS_OFFER,
        CURRENCY_RECEIVE,
        ITEMS_RECEIVE,
        POSITIONS_INVALID,
        TERRAINBLOCKS_INVALID,
        UNKNOWN
    }

    /// <summary>
    /// Server sweep that checks expiry, then that both market tables exist, then that both sides
    /// still hold enough. A delete goes through the local delete handler, which removes the offer
    /// from this list, so i-- makes the loop revisit the index that the next offer shifted into.
    /// </summary>
    public static void UpdateAIPlayerMPTradeOffersServer()
    {
        for (int i = 0; i < AITradeManager.AIPlayerMPTradeInfos.Count; i++)
        {
            AIPlayerMPTradeInfo tInfo = AITradeManager.AIPlayerMPTradeInfos[i];

            if (tInfo.NTTimerExpire.IsFinished())
            {
                DeleteAIPlayerMPTradeOffersServer(tInfo, PLAYER_TET.TIMEOUT);
                i--;
                continue;
            }

            bool isMarketTableValid = IsValidMarketTableExisting(tInfo.AIPlayerOffer.OwnerID) && IsValidMarketTableExisting(tInfo.AIPlayerReceive.OwnerID);
            if (!isMarketTableValid)
            {
                DeleteAIPlayerMPTradeOffersServer(tInfo, PLAYER_TET.INVALID_TABLE);
                i--;
                continue;
            }

            if (!IsAIPlayerMPTradeInfoValid(tInfo))
            {
                DeleteAIPlayerMPTradeOffersServer(tInfo, PLAYER_TET.INVALID_TRADE);
                i--;
                continue;
            }
        }
    }

    /// <summary>
    /// Removes the offer's events and runs the delete through the same reply path as a player
    /// request, with -2 as the requester ID.
    /// </summary>
    private static void DeleteAIPlayerMPTradeOffersServer(AIPlayerMPTradeInfo aiInfo, PLAYER_TET executeType)
    {
        AIEventManager.RemoveAIEventsPlayerTrade(aiInfo.ID, AIEvent.REMOVE_REASON.ENDED_WA);
        SendAIEventPlayerTradeActionDeleteFromServerValid(aiInfo, -2, executeType);
    }

    /// <summary>
    /// Builds the delete reply from the stored offer, applies it locally, then broadcasts it.
    /// </summary>
    private static void SendAIEventPlayerTradeActionDeleteFromServerValid(AIPlayerMPTradeInfo aiInfo, int aiPlayerIDRequest, PLAYER_TET executeType)
    {
        NTS_AIEventPlayerTradeActionFromServer nts = new NTS_AIEventPlayerTradeActionFromServer()
        {
            ID = aiInfo.ID,

            TimeStamp = NTTimeManager.NTTimeGame,

            AIPlayerIDOffer = aiInfo.AIPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiInfo.AIPlayerReceive.OwnerID,
            AIPlayerIDRequest = aiPlayerIDRequest,

            ExecuteType = (byte)executeType,
        };

        OnAIEventPlayerTradeActionDeleteValidAction(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeActionFromServer(nts);
    }

    /// <summary>
    /// True when the owner has at least one MP_TRADING table.
    /// </summary>
    public static bool IsValidMarketTableExisting(int aiPlayerID)
    {
        foreach (BuildComponentInteraction bci in MainManager.BuildingManager.BuildComponentsInteraction)
        {
            if (bci.NTIdentity.OwnerID != aiPlayerID) { continue; }
            if (bci.TableType != BuildComponentInteraction.TABLE_TYPE.MP_TRADING) { continue; }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Like IsValidMarketTableExisting, but returns the IsAlliedAllowedOffers flag of the first
    /// such table found; any later table for the same owner is not consulted.
    /// </summary>
    public static bool IsValidMarketTableExistingValid(int aiPlayerID)
    {
        foreach (BuildComponentInteraction bci in MainManager.BuildingManager.BuildComponentsInteraction)
        {
            if (bci.NTIdentity.OwnerID != aiPlayerID) { continue; }
            if (bci.TableType != BuildComponentInteraction.TABLE_TYPE.MP_TRADING) { continue; }

            return bci.IsAlliedAllowedOffers;
        }

        return false;
    }

    /// <summary>
    /// Negative CurrencyCount means the offering side pays its absolute value; positive means the
    /// receiving side pays. Item rows follow the same split: positive rows come from the offerer
    /// and negative rows from the receiver. For example, CurrencyCount -300 fails if the offerer
    /// holds fewer than 300 currency in its zones. Zero amounts are skipped.
    /// </summary>
    private static bool IsAIPlayerMPTradeInfoValid(AIPlayerMPTradeInfo aiInfo)
    {
        if (aiInfo.CurrencyCount < 0)
        {
            int offerValueCurrency = TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiInfo.AIPlayerOffer.OwnerID);

            if (offerValueCurrency < -aiInfo.CurrencyCount)
            {
                return false;
            }
        }
        else if (aiInfo.CurrencyCount > 0)
        {
            int receiveValueCurrency = TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiInfo.AIPlayerReceive.OwnerID);

            if (receiveValueCurrency < aiInfo.CurrencyCount)
            {
                return false;
            }
        }

        foreach (AIPlayerMPTradeItem tradeItem in aiInfo.AIPlayerMPTradeItems)
        {
            Item item = tradeItem.Item;

            if (tradeItem.CountAction > 0)
            {
                int offerValue = TerrainZoneItems.GetCountOfItemValuesTotal(item.PSIItem.ID, aiInfo.AIPlayerOffer.OwnerID);

                if (offerValue < tradeItem.CountAction)
                {
                    return false;
                }
            }
            else if (tradeItem.CountAction < 0)
            {
                int receiveValue = TerrainZoneItems.GetCountOfItemValuesTotal(item.PSIItem.ID, aiInfo.AIPlayerReceive.OwnerID);

                if (receiveValue < -tradeItem.CountAction)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Matches the pair in either direction, so two players can have only one open offer between
    /// them, whoever made it.
    /// </summary>
    public static bool IsAIPlayerMPTradeInfoAIPlayerComboExisting(AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive)
    {
        foreach (AIPlayerMPTradeInfo tradeInfo in AITradeManager.AIPlayerMPTradeInfos)
        {
            if (tradeInfo.AIPlayerOffer.OwnerID == aiPlayerOffer.OwnerID && tradeInfo.AIPlayerReceive.OwnerID == aiPlayerReceive.OwnerID)
            {
                return true;
            }
            else if (tradeInfo.AIPlayerOffer.OwnerID == aiPlayerReceive.OwnerID && tradeInfo.AIPlayerReceive.OwnerID == aiPlayerOffer.OwnerID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The same pair check, taking owner IDs instead of players.
    /// </summary>
    public static bool IsAIPlayerMPTradeInfoAIPlayerComboExisting(int aiPlayerOffer, int aiPlayerReceive)
    {
        foreach (AIPlayerMPTradeInfo tradeInfo in AITradeManager.AIPlayerMPTradeInfos)
        {
            if (tradeInfo.AIPlayerOffer.OwnerID == aiPlayerOffer && tradeInfo.AIPlayerReceive.OwnerID == aiPlayerReceive)
            {
                return true;
            }
            else if (tradeInfo.AIPlayerOffer.OwnerID == aiPlayerReceive && tradeInfo.AIPlayerReceive.OwnerID == aiPlayerOffer)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Pair test for a single offer in either order; counter-offers use it because the two sides
    /// may have swapped.
    /// </summary>
    private static bool IsAIPlayerMPTradeInfoPair(AIPlayerMPTradeInfo aiInfo, int aiPlayerIDA, int aiPlayerIDB)
    {
        return (aiInfo.AIPlayerOffer.OwnerID == aiPlayerIDA && aiInfo.AIPlayerReceive.OwnerID == aiPlayerIDB)
            || (aiInfo.AIPlayerOffer.OwnerID == aiPlayerIDB && aiInfo.AIPlayerReceive.OwnerID == aiPlayerIDA);
    }

    /// <summary>
    /// Linear search that returns null when no offer has this ID; the handlers turn that into
    /// OFFER_NOT_EXISTS.
    /// </summary>
    public static AIPlayerMPTradeInfo GetAIPlayerMPTradeInfoByID(int id)
    {
        foreach (AIPlayerMPTradeInfo tradeInfo in AITradeManager.AIPlayerMPTradeInfos)
        {
            if (tradeInfo.ID == id)
            {
                return tradeInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the local offer from a reply, on the server and on clients. The expiry timer starts
    /// from the server's timestamp carried in the reply, and 720 times 1000 gives 720000. Item rows
    /// are looked up as resources by ID, keeping their signed counts.
    /// </summary>
    private static void CreateAIPlayerMPTradeInfo(AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, NTS_AIEventPlayerTradeActionFromServer nts)
    {
        AIPlayerMPTradeInfo aiInfo = new AIPlayerMPTradeInfo()
        {
            ID = nts.ID,
            AIPlayerOffer = aiPlayerOffer,
            AIPlayerReceive = aiPlayerReceive,
            CurrencyFactor = nts.CurrencyFactor,
            IsCounterOffer = nts.ExecuteType == (byte)PLAYER_TET.COUNTER,
            CurrencyCount = nts.CurrencyCount,
        };
        aiInfo.NTTimerExpire.ReInit(nts.TimeStamp, (long)(PLAYER_TRADE_OFFER_TIME * 1000));

        for (int i = 0; i<nts.NTS_ItemCountInfos.Length; i++)
        {
            AIPlayerMPTradeItem tradeItem = new AIPlayerMPTradeItem()
            {
                Item = ItemDataBase.GetItemByID<ItemResource>(nts.NTS_ItemCountInfos[i].ItemID),
                CountAction = nts.NTS_ItemCountInfos[i].Count,
            };
            aiInfo.AIPlayerMPTradeItems.Add(tradeItem);
        }

        AITradeManager.AIPlayerMPTradeInfos.Add(aiInfo);
    }

    /// <summary>
    /// Removes only the first offer with this ID; an unknown ID changes nothing.
    /// </summary>
    private static void DeleteAIPlayerMPTradeInfo(int id)
    {
        for (int i = 0; i < AITradeManager.AIPlayerMPTradeInfos.Count; i++)
        {
            if (AITradeManager.AIPlayerMPTradeInfos[i].ID != id) { continue; }

            AITradeManager.AIPlayerMPTradeInfos.RemoveAt(i);
            break;
        }
    }

    /// <summary>
    /// The reject, delete and accept senders differ only in ExecuteType. Each returns false while
    /// WFSA is set. Otherwise it blocks sends, restarts the cool-down, sends the offer ID and both
    /// owner IDs, and refreshes the panel; the server rechecks who may do what.
    /// </summary>
    public static bool NTSendPlayerTradeActionRejectClient(AIPlayerMPTradeInfo aiInfo)
    {
        if (IsWFSA()) { return false; }

        NTS_AIEventPlayerTradeActionFromClient nts = new NTS_AIEventPlayerTradeActionFromClient()
        {
            ID = aiInfo.ID,
            AIPlayerIDOffer = aiInfo.AIPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiInfo.AIPlayerReceive.OwnerID,
            ExecuteType = (byte)PLAYER_TET.REJECT
        };

        SetWFSA(true);
        IsWaitTrade = true;
        SyncTimerTradeWait.SetMin();

        NetworkAIEventManager.SendAIEventPlayerTradeActionFromClient(nts);
        MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeControllerAIPlayerCancelOffer();

        return true;
    }

    /// <summary>
    /// Withdraws an offer; the server accepts a delete from either the offerer or the receiver.
    /// </summary>
    public static bool NTSendPlayerTradeActionDeleteClient(AIPlayerMPTradeInfo aiInfo)
    {
        if (IsWFSA()) { return false; }

        NTS_AIEventPlayerTradeActionFromClient nts = new NTS_AIEventPlayerTradeActionFromClient()
        {
            ID = aiInfo.ID,
            AIPlayerIDOffer = aiInfo.AIPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiInfo.AIPlayerReceive.OwnerID,
            ExecuteType = (byte)PLAYER_TET.DELETE
        };

        SetWFSA(true);
        IsWaitTrade = true;
        SyncTimerTradeWait.SetMin();

        NetworkAIEventManager.SendAIEventPlayerTradeActionFromClient(nts);
        MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeControllerAIPlayerCancelOffer();

        return true;
    }

    /// <summary>
    /// The server honors accept only from the receiving side, and it re-prices and executes from
    /// its stored copy of the offer, not from anything in this request.
    /// </summary>
    public static bool NTSendPlayerTradeActionAcceptClient(AIPlayerMPTradeInfo aiInfo)
    {
        if (IsWFSA()) { return false; }

        NTS_AIEventPlayerTradeActionFromClient nts = new NTS_AIEventPlayerTradeActionFromClient()
        {
            ID = aiInfo.ID,
            AIPlayerIDOffer = aiInfo.AIPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiInfo.AIPlayerReceive.OwnerID,
            ExecuteType = (byte)PLAYER_TET.ACCEPT
        };

        SetWFSA(true);
        IsWaitTrade = true;
        SyncTimerTradeWait.SetMin();

        NetworkAIEventManager.SendAIEventPlayerTradeActionFromClient(nts);
        MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeControllerAIPlayerCancelOffer();

        return true;
    }

    /// <summary>
    /// Creates or counters an offer. For a counter, id names the offer being replaced; the server
    /// then assigns a new ID of its own. An empty row array, from no nonzero rows or more than
    /// MAX_DIFF_ITEMS_PER_TRADE rows, means nothing is sent, so an offer with currency but no item
    /// rows returns false here.
    /// </summary>
    public static bool NTSendPlayerTradeActionClient(int aiPlayerIDThis, int aiPlayerTargetID, float currencyFactor, AIPlayerTradeController aiTradeController, bool isCounterOffer, int id)
    {
        if (IsWFSA()) { return false; }

        NTS_AIEventPlayerTradeActionFromClient nts = CreateNTSPlayerTradeActionClient(aiPlayerIDThis, aiPlayerTargetID, currencyFactor, aiTradeController);
        if (nts.NTS_ItemCountInfos.Length == 0) { return false; }

        nts.ID = id;
        nts.ExecuteType = (byte)(isCounterOffer ? PLAYER_TET.COUNTER : PLAYER_TET.CREATE);

        SetWFSA(true);
        IsWaitTrade = true;
        SyncTimerTradeWait.SetMin();

        NetworkAIEventManager.SendAIEventPlayerTradeActionFromClient(nts);
        aiTradeController.ClearTradeActions();
        MainManager.UIManager.UITradeMainPanelScript.NTUpdateTradeControllerAIPlayerOffer();

        return true;
    }

    /// <summary>
    /// Rows always carry item IDs. CurrencyCount is PriceExactYou scaled by
    /// MAX_DIFF_ITEMS_PER_TRADE and truncated toward zero, so a price of -1.239 sends -123, meaning
    /// the offerer pays 123.
    /// </summary>
    private static NTS_AIEventPlayerTradeActionFromClient CreateNTSPlayerTradeActionClient(int aiPlayerIDOffer, int aiPlayerIDReceive, float currencyFactor, AIPlayerTradeController aiTradeController)
    {
        aiPlayerTradeItemsCheck.Clear();

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction == 0) { continue; }
            aiPlayerTradeItemsCheck.Add(tradeItem);
        }

        if (aiPlayerTradeItemsCheck.Count > MAX_DIFF_ITEMS_PER_TRADE) { return new NTS_AIEventPlayerTradeActionFromClient() { NTS_ItemCountInfos = new NTS_ItemCountInfo[0] }; }

        NTS_AIEventPlayerTradeActionFromClient nts = new NTS_AIEventPlayerTradeActionFromClient()
        {
            AIPlayerIDOffer = aiPlayerIDOffer,
            AIPlayerIDReceive = aiPlayerIDReceive,
            CurrencyCount = (int)(aiTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE),
            CurrencyFactor = currencyFactor,

            NTS_ItemCountInfos = new NTS_ItemCountInfo[aiPlayerTradeItemsCheck.Count]
        };

        for (int i = 0; i < aiPlayerTradeItemsCheck.Count; i++)
        {
            nts.NTS_ItemCountInfos[i] = new NTS_ItemCountInfo()
            {
                ItemID = aiPlayerTradeItemsCheck[i].Item.PSIItem.ID,
                Count = aiPlayerTradeItemsCheck[i].CountAction
            };
        }

        return nts;
    }

    /// <summary>
    /// Server handler that dispatches on ExecuteType, after clearing WFSA for the main owner's own
    /// request. Each branch ends in one valid or one invalid reply; an unknown type gets UNKNOWN.
    /// </summary>
    public static void AIEventPlayerTradeActionFromClientServer(NTS_AIEventPlayerTradeActionFromClient nts, int aiPlayerID)
    {
        if(aiPlayerID == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }

        AIPlayer aiPlayerOffer = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDOffer);
        AIPlayer aiPlayerReceive = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDReceive);
        PLAYER_TET executeType = (PLAYER_TET)nts.ExecuteType;

        if (executeType == PLAYER_TET.DELETE || executeType == PLAYER_TET.REJECT)
        {
            AIPlayerMPTradeInfo aiInfo = GetAIPlayerMPTradeInfoByID(nts.ID);
            if (aiInfo == null)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.OFFER_NOT_EXISTS);
                return;
            }

            // The stored sides must match the request in the same direction, and the requester
            // must be one of the two.
            if (aiInfo.AIPlayerOffer.OwnerID != nts.AIPlayerIDOffer || aiInfo.AIPlayerReceive.OwnerID != nts.AIPlayerIDReceive
                || (aiPlayerID != nts.AIPlayerIDOffer && aiPlayerID != nts.AIPlayerIDReceive))
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.UNKNOWN);
                return;
            }

            // Events are removed first; the reply then drops the offer on the server and on
            // clients.
            AIEventManager.RemoveAIEventsPlayerTrade(aiInfo.ID, AIEvent.REMOVE_REASON.ENDED_WA);
            SendAIEventPlayerTradeActionDeleteFromServerValid(nts, aiPlayerOffer, aiPlayerReceive, aiPlayerID, executeType);
        }
        else if (executeType == PLAYER_TET.ACCEPT)
        {
            AIPlayerMPTradeInfo aiInfo = GetAIPlayerMPTradeInfoByID(nts.ID);
            if (aiInfo == null)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.OFFER_NOT_EXISTS);
                return;
            }

            // Only the receiving player may accept, and the request's sides must match the stored
            // offer in the same direction.
            if (aiInfo.AIPlayerOffer.OwnerID != nts.AIPlayerIDOffer || aiInfo.AIPlayerReceive.OwnerID != nts.AIPlayerIDReceive
                || aiPlayerID != nts.AIPlayerIDReceive)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.UNKNOWN);
                return;
            }

            // The shared check controller is rebuilt from the stored offer and both players'
            // current stock. It is then re-priced with present currency totals and the offer's
            // CurrencyFactor, so acceptance uses today's amounts and not those at creation.
            AIPlayerTradeController newTradeController = AITradeManager.AIPlayerTradeControllerNTSCheck;
            newTradeController.ReInitFromAIPlayerCancelOffer(aiInfo, false);
            newTradeController.UpdateItemsFromAIPlayerTarget(aiPlayerReceive.OwnerID);
            newTradeController.UpdateItemsFromAIPlayerYou(aiPlayerOffer.OwnerID);
            newTradeController.RecalculateAllAITradeOffer(TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerOffer.OwnerID), TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerReceive.OwnerID), aiInfo.CurrencyFactor);

            PLAYER_TRADE_INVALID tradeInvalid = TryExecutePlayerTrade(aiInfo, newTradeController);
            if (tradeInvalid != PLAYER_TRADE_INVALID.VALID)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, tradeInvalid);
                return;
            }

            // The offer's events end with the accept reason, and the accept reply then removes the
            // offer on the server and on clients.
            AIEventManager.RemoveAIEventsPlayerTrade(aiInfo.ID, AIEvent.REMOVE_REASON.TRADE_ACCEPT_WA);
            SendAIEventPlayerTradeActionAcceptFromServerValid(nts, aiPlayerOffer, aiPlayerReceive, aiPlayerID, aiInfo.ID);
        }
        else if (executeType == PLAYER_TET.COUNTER)
        {
            AIPlayerMPTradeInfo aiInfo = GetAIPlayerMPTradeInfoByID(nts.ID);
            if (aiInfo == null)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.OFFER_NOT_EXISTS);
                return;
            }

            // The requester must be the new offerer, and the pair may be in either order, since
            // the original receiver can counter with the sides swapped.
            if (nts.AIPlayerIDOffer != aiPlayerID || !IsAIPlayerMPTradeInfoPair(aiInfo, nts.AIPlayerIDOffer, nts.AIPlayerIDReceive))
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.UNKNOWN);
                return;
            }

            AIEventManager.RemoveAIEventsPlayerTrade(aiInfo.ID, AIEvent.REMOVE_REASON.ENDED);

            // The counter gets a fresh ID, and IDDeleteCounterOffer carries the old one so the
            // valid handler deletes it before adding the new offer. Countering offer 7 while the
            // counter stands at 12 creates offer 12, removes 7, and leaves the counter at 13.
            nts.ID = AITradeManager.AITRADE_PLAYER_ID++;
            nts.IDDeleteCounterOffer = aiInfo.ID;

            AIEventManager.AddAIEventPlayerTrade(aiPlayerOffer, aiPlayerReceive, nts.ID, aiPlayerOffer.OwnerID, AIEventPlayerTrade.TYPE.OFFER);
            AIEventManager.AddAIEventPlayerTrade(aiPlayerOffer, aiPlayerReceive, nts.ID, aiPlayerReceive.OwnerID, AIEventPlayerTrade.TYPE.COUNTEROFFER);

            SendAIEventPlayerTradeActionFromServerValid(nts, aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TET.COUNTER);
        }
        else if (executeType == PLAYER_TET.CREATE)
        {
            // Only the offering side may create, and only when no offer exists for the pair in
            // either direction. Stock is not checked here; the sweep and the accept path check it.
            if (nts.AIPlayerIDOffer != aiPlayerID)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.UNKNOWN);
                return;
            }

            bool tIsExisting = IsAIPlayerMPTradeInfoAIPlayerComboExisting(aiPlayerOffer, aiPlayerReceive);
            if (tIsExisting)
            {
                SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.OFFER_ALREADY_EXISTS);

                return;
            }

            // Post-increment: the offer takes the current counter value, and the counter moves on
            // by one.
            nts.ID = AITradeManager.AITRADE_PLAYER_ID++;

            AIEventManager.AddAIEventPlayerTrade(aiPlayerOffer, aiPlayerReceive, nts.ID, aiPlayerOffer.OwnerID, AIEventPlayerTrade.TYPE.OFFER);
            AIEventManager.AddAIEventPlayerTrade(aiPlayerOffer, aiPlayerReceive, nts.ID, aiPlayerReceive.OwnerID, AIEventPlayerTrade.TYPE.RECEIVE);

            SendAIEventPlayerTradeActionFromServerValid(nts, aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TET.CREATE);
        }
        else
        {
            SendAIEventPlayerTradeActionFromServerInvalid(aiPlayerOffer, aiPlayerReceive, aiPlayerID, PLAYER_TRADE_INVALID.UNKNOWN);
        }
    }

    /// <summary>
    /// Per-side scratch lists for TryExecutePlayerTrade: currency and item removals from each side,
    /// and units queued to spawn at each side's table. All are cleared at the start of each
    /// execution.
    /// </summary>
    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsCurrencyOffer = new List<ItemContainerDestroyStruct>();
    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsOffer = new List<ItemContainerDestroyStruct>();

    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsCurrencyReceive = new List<ItemContainerDestroyStruct>();
    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsReceive = new List<ItemContainerDestroyStruct>();

    private static List<ItemContainerSpawnStruct> itemContainerSpawnStructsOffer = new List<ItemContainerSpawnStruct>();
    private static List<ItemUnitResource> itemUnitsToSpawnOffer = new List<ItemUnitResource>();

    private static List<ItemContainerSpawnStruct> itemContainerSpawnStructsReceive = new List<ItemContainerSpawnStruct>();
    private static List<ItemUnitResource> itemUnitsToSpawnReceive = new List<ItemUnitResource>();

    /// <summary>
    /// Executes an accepted offer. Both tables must yield a position and a terrain block. Each
    /// side's currency and item removals are located in full before any change, and any shortfall
    /// returns its code with nothing moved. What one side loses is queued with the same count to
    /// spawn at the other side's table.
    /// </summary>
    private static PLAYER_TRADE_INVALID TryExecutePlayerTrade(AIPlayerMPTradeInfo aiInfo, AIPlayerTradeController aiTradeController)
    {
        itemContainerDestroyStructsOffer.Clear();
        itemContainerDestroyStructsCurrencyOffer.Clear();

        itemContainerDestroyStructsReceive.Clear();
        itemContainerDestroyStructsCurrencyReceive.Clear();

        itemContainerSpawnStructsOffer.Clear();
        itemUnitsToSpawnOffer.Clear();

        itemContainerSpawnStructsReceive.Clear();
        itemUnitsToSpawnReceive.Clear();


        Vector3 positionOffer = GetMarketTablePosition(aiInfo.AIPlayerOffer.OwnerID);
        Vector3 positionReceive = GetMarketTablePosition(aiInfo.AIPlayerReceive.OwnerID);

        // Vector3.zero is what GetMarketTablePosition returns when the owner has no MP_TRADING
        // table.
        if (positionOffer == Vector3.zero || positionReceive == Vector3.zero)
        {
            return PLAYER_TRADE_INVALID.POSITIONS_INVALID;
        }

        TerrainBlock terrainBlockOffer = TF.GetTerrainBlockByGlobalPosition(positionOffer);
        TerrainBlock terrainBlockReceive = TF.GetTerrainBlockByGlobalPosition(positionReceive);

        if(terrainBlockOffer == null || terrainBlockReceive == null)
        {
            return PLAYER_TRADE_INVALID.TERRAINBLOCKS_INVALID;
        }


        // A negative price means the offerer pays: for -2.5, 250 currency is taken from the
        // offerer's zones and 250 is queued at the receiver's table. A positive price reverses the
        // direction.
        if (aiTradeController.PriceExactYou < 0)
        {
            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
            {
                RemoveCount = (int)(-aiTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE),
            };

            bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, (ItemResource)ItemDataBase.GetItemCurrency(), icDestroy.RemoveCount, aiInfo.AIPlayerOffer.OwnerID);
            if (!filled) { return PLAYER_TRADE_INVALID.CURRENCY_OFFER; }

            itemContainerDestroyStructsCurrencyOffer.Add(icDestroy);

            itemUnitsToSpawnReceive.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemCurrency(), icDestroy.RemoveCount, null, default(ItemUnitResource.StatusX)));
        }
        else if (aiTradeController.PriceExactYou > 0)
        {
            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
            {
                RemoveCount = (int)(aiTradeController.PriceExactYou * MAX_DIFF_ITEMS_PER_TRADE),
            };

            bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, (ItemResource)ItemDataBase.GetItemCurrency(), icDestroy.RemoveCount, aiInfo.AIPlayerReceive.OwnerID);
            if (!filled) { return PLAYER_TRADE_INVALID.CURRENCY_RECEIVE; }

            itemContainerDestroyStructsCurrencyReceive.Add(icDestroy);

            itemUnitsToSpawnOffer.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemCurrency(), icDestroy.RemoveCount, null, default(ItemUnitResource.StatusX)));
        }

        // Positive rows leave the offerer for the receiver. Negative rows, in the next loop, leave
        // the receiver for the offerer with their count made positive.
        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction > 0)
            {
                ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
                {
                    RemoveCount = tradeItem.CountAction,
                };

                bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, tradeItem.Item, tradeItem.CountAction, aiInfo.AIPlayerOffer.OwnerID);
                if (!filled) { return PLAYER_TRADE_INVALID.ITEMS_OFFER; }

                itemContainerDestroyStructsOffer.Add(icDestroy);

                ItemUnitResource tItemUnit = ItemUnitResource.NewItemUnitResource(tradeItem.Item, icDestroy.RemoveCount, null, default(ItemUnitResource.StatusX));
                itemUnitsToSpawnReceive.Add(tItemUnit);
            }
        }

        foreach (AIPlayerTradeItem tradeItem in aiTradeController.AIPlayerTradeItems)
        {
            if (tradeItem.CountAction < 0)
            {
                ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct()
                {
                    RemoveCount = -tradeItem.CountAction,
                };

                bool filled = ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, tradeItem.Item, -tradeItem.CountAction, aiInfo.AIPlayerReceive.OwnerID);
                if (!filled) { return PLAYER_TRADE_INVALID.ITEMS_RECEIVE; }

                itemContainerDestroyStructsReceive.Add(icDestroy);

                ItemUnitResource tItemUnit = ItemUnitResource.NewItemUnitResource(tradeItem.Item, icDestroy.RemoveCount, null, default(ItemUnitResource.StatusX));
                itemUnitsToSpawnOffer.Add(tItemUnit);
            }
        }

        // Each side's queue is planned into containers within MAX_TRADINGZONE_DIST of that side's
        // own table. Afterwards the spawn structs go into containers, and any units left in the
        // queue are spawned on that table's terrain block.
        ItemCreator.TrySpawnItemContainersTradeZones(itemContainerSpawnStructsOffer, itemUnitsToSpawnOffer, positionOffer, MAX_TRADINGZONE_DIST, aiInfo.AIPlayerOffer.OwnerID);
        ItemCreator.TrySpawnItemContainersTradeZones(itemContainerSpawnStructsReceive, itemUnitsToSpawnReceive, positionReceive, MAX_TRADINGZONE_DIST, aiInfo.AIPlayerReceive.OwnerID);


        // Every removal list runs before any spawn.
        if (itemContainerDestroyStructsCurrencyOffer.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsCurrencyOffer); }
        if (itemContainerDestroyStructsOffer.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsOffer); }
        if (itemContainerDestroyStructsCurrencyReceive.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsCurrencyReceive); }
        if (itemContainerDestroyStructsReceive.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsReceive); }

        if (itemContainerSpawnStructsOffer.Count != 0) { ItemCreator.TrySpawnItemUnitServerList(itemContainerSpawnStructsOffer, aiInfo.AIPlayerOffer.OwnerID); }
        if (itemUnitsToSpawnOffer.Count != 0) { ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawnOffer, terrainBlockOffer, aiInfo.AIPlayerOffer.OwnerID); }

        if (itemContainerSpawnStructsReceive.Count != 0) { ItemCreator.TrySpawnItemUnitServerList(itemContainerSpawnStructsReceive, aiInfo.AIPlayerReceive.OwnerID); }
        if (itemUnitsToSpawnReceive.Count != 0) { ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawnReceive, terrainBlockReceive, aiInfo.AIPlayerReceive.OwnerID); }

        return PLAYER_TRADE_INVALID.VALID;
    }

    /// <summary>
    /// Returns the first MP_TRADING table of the owner, or Vector3.zero when the owner has none.
    /// </summary>
    private static Vector3 GetMarketTablePosition(int ownerID)
    {
        foreach(BuildComponentInteraction bci in MainManager.BuildingManager.BuildComponentsInteraction)
        {
            if (bci.TableType != BuildComponentInteraction.TABLE_TYPE.MP_TRADING) { continue; }
            if (bci.NTIdentity.OwnerID != ownerID) { continue; }

            return bci.transform.position;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Builds the create or counter reply, copying rows, currency and factor from the request. It
    /// applies the reply locally, then broadcasts it.
    /// </summary>
    private static void SendAIEventPlayerTradeActionFromServerValid(NTS_AIEventPlayerTradeActionFromClient ntsClient, AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, int aiPlayerIDRequest, PLAYER_TET executeType)
    {
        NTS_AIEventPlayerTradeActionFromServer nts = new NTS_AIEventPlayerTradeActionFromServer()
        {
            ID = ntsClient.ID,
            IDDeleteCounterOffer = ntsClient.IDDeleteCounterOffer,

            TimeStamp = NTTimeManager.NTTimeGame,
            IsInvalid = (byte)PLAYER_TRADE_INVALID.VALID,

            AIPlayerIDRequest = aiPlayerIDRequest,
            AIPlayerIDOffer = aiPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiPlayerReceive.OwnerID,

            CurrencyFactor = ntsClient.CurrencyFactor,
            CurrencyCount = ntsClient.CurrencyCount,
            NTS_ItemCountInfos = ntsClient.NTS_ItemCountInfos,
            ExecuteType = (byte)executeType,
        };
        OnAIEventPlayerTradeActionValidAction(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeActionFromServer(nts);
    }

    /// <summary>
    /// Delete and reject replies carry only the ID, both sides, the requester and the action.
    /// </summary>
    private static void SendAIEventPlayerTradeActionDeleteFromServerValid(NTS_AIEventPlayerTradeActionFromClient ntsClient, AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, int aiPlayerIDRequest, PLAYER_TET executeType)
    {
        NTS_AIEventPlayerTradeActionFromServer nts = new NTS_AIEventPlayerTradeActionFromServer()
        {
            ID = ntsClient.ID,

            TimeStamp = NTTimeManager.NTTimeGame,

            AIPlayerIDRequest = aiPlayerIDRequest,
            AIPlayerIDOffer = ntsClient.AIPlayerIDOffer,
            AIPlayerIDReceive = ntsClient.AIPlayerIDReceive,

            ExecuteType = (byte)executeType,
        };
        OnAIEventPlayerTradeActionDeleteValidAction(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeActionFromServer(nts);
    }

    /// <summary>
    /// The accept reply carries no rows: items already moved on the server, so peers only drop the
    /// offer.
    /// </summary>
    private static void SendAIEventPlayerTradeActionAcceptFromServerValid(NTS_AIEventPlayerTradeActionFromClient ntsClient, AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, int aiPlayerIDRequest, int aiPlayerTradeID)
    {
        NTS_AIEventPlayerTradeActionFromServer nts = new NTS_AIEventPlayerTradeActionFromServer()
        {
            ID = ntsClient.ID,

            TimeStamp = NTTimeManager.NTTimeGame,

            AIPlayerIDRequest = aiPlayerIDRequest,
            AIPlayerIDOffer = ntsClient.AIPlayerIDOffer,
            AIPlayerIDReceive = ntsClient.AIPlayerIDReceive,

            ExecuteType = (byte)PLAYER_TET.ACCEPT,
        };
        OnAIEventPlayerTradeActionAcceptValidAction(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeActionFromServer(nts);
    }

    /// <summary>
    /// Invalid replies carry no offer ID, so peers change no offer and only log the code.
    /// </summary>
    private static void SendAIEventPlayerTradeActionFromServerInvalid(AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, int aiPlayerIDRequest, PLAYER_TRADE_INVALID invalidID)
    {
        NTS_AIEventPlayerTradeActionFromServer nts = new NTS_AIEventPlayerTradeActionFromServer()
        {
            IsInvalid = (byte)invalidID,
            AIPlayerIDRequest = aiPlayerIDRequest,
            AIPlayerIDOffer = aiPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiPlayerReceive.OwnerID
        };
        OnAIEventPlayerTradeActionInvalidAction(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeActionFromServer(nts);
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the message shows when either side is the main owner.
    /// Trade time is added only when the main owner made the offer. For a counter, the replaced
    /// offer is deleted before the new one is created from the reply.
    /// </summary>
    private static void OnAIEventPlayerTradeActionValidAction(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        AIPlayer aiPlayerOffer = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDOffer);
        AIPlayer aiPlayerReceive = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDReceive);
        PLAYER_TET executeType = (PLAYER_TET)nts.ExecuteType;

        if (aiPlayerOffer != null && aiPlayerOffer.OwnerID == NTSettings.MAIN_OWNER_ID || aiPlayerReceive != null && aiPlayerReceive.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            if (executeType == PLAYER_TET.CREATE)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_offer"), true, MainManager.Constants.COLOR_LM_GREEN));
            }
            else if (executeType == PLAYER_TET.COUNTER)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_counter"), true, MainManager.Constants.COLOR_LM_YELLOW));
            }
        }

        if (aiPlayerOffer != null && aiPlayerReceive != null)
        {
            if (aiPlayerOffer.OwnerID == NTSettings.MAIN_OWNER_ID)
            {
                AITradeManager.AddAIPlayerTradeTime(aiPlayerReceive.OwnerID);
            }
        }

        if (executeType == PLAYER_TET.COUNTER)
        {
            DeleteAIPlayerMPTradeInfo(nts.IDDeleteCounterOffer);
        }

        CreateAIPlayerMPTradeInfo(aiPlayerOffer, aiPlayerReceive, nts);

        // Every MP_TRADING table is reinitialized and its offer sign is rechecked, then the open
        // offer menu is rechecked against the updated list.
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
        RecheckTradeUI();
        Log.Writeln(Log.INFO, "PlayerTradeActionValid");
    }

    /// <summary>
    /// Shared by delete, reject and every sweep outcome; only the log message depends on the
    /// reason, and each of them removes the offer by ID.
    /// </summary>
    private static void OnAIEventPlayerTradeActionDeleteValidAction(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        AIPlayer aiPlayerOffer = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDOffer);
        AIPlayer aiPlayerReceive = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDReceive);
        PLAYER_TET executeType = (PLAYER_TET)nts.ExecuteType;

        if (aiPlayerOffer != null && aiPlayerOffer.OwnerID == NTSettings.MAIN_OWNER_ID || aiPlayerReceive != null && aiPlayerReceive.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            if (executeType == PLAYER_TET.DELETE)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_cancel"), true, MainManager.Constants.COLOR_LM_RED));
            }
            else if (executeType == PLAYER_TET.REJECT)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_reject"), true, MainManager.Constants.COLOR_LM_RED));
            }
            else if (executeType == PLAYER_TET.TIMEOUT)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_invalid_timeout"), true, MainManager.Constants.COLOR_LM_RED));
            }
            else if (executeType == PLAYER_TET.INVALID_TRADE || executeType == PLAYER_TET.INVALID_TABLE)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_invalid_general"), true, MainManager.Constants.COLOR_LM_RED));
            }
        }

        DeleteAIPlayerMPTradeInfo(nts.ID);

        UpdateBCUI();
        UpdateAllMakeRadioSigns();
        RecheckTradeUI();
    }

    /// <summary>
    /// Shows the accept message to a main-owner side and drops the offer; stock changes arrive
    /// through the item spawns and removals, not through this reply.
    /// </summary>
    private static void OnAIEventPlayerTradeActionAcceptValidAction(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        AIPlayer aiPlayerOffer = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDOffer);
        AIPlayer aiPlayerReceive = AIPlayerManager.GetAIPlayer(nts.AIPlayerIDReceive);

        if (aiPlayerOffer != null && aiPlayerOffer.OwnerID == NTSettings.MAIN_OWNER_ID || aiPlayerReceive != null && aiPlayerReceive.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_player_trade_accept"), true, MainManager.Constants.COLOR_LM_GREEN));
        }

        DeleteAIPlayerMPTradeInfo(nts.ID);

        UpdateBCUI();
        UpdateAllMakeRadioSigns();
        RecheckTradeUI();
    }

    /// <summary>
    /// Client handler. Valid replies are routed by action: the five removal actions go to the
    /// delete handler, ACCEPT to the accept handler, and CREATE and COUNTER to the handler that
    /// adds an offer. Any other type is ignored.
    /// </summary>
    public static void AIEventPlayerTradeActionFromServerClient(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        if (nts.AIPlayerIDRequest == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }

        PLAYER_TET executeType = (PLAYER_TET)nts.ExecuteType;

        if (nts.IsInvalid != (byte)PLAYER_TRADE_INVALID.VALID)
        {
            OnAIEventPlayerTradeActionInvalidAction(nts);
            return;
        }
        else if (executeType == PLAYER_TET.DELETE || executeType == PLAYER_TET.REJECT || executeType == PLAYER_TET.INVALID_TABLE || executeType == PLAYER_TET.INVALID_TRADE || executeType == PLAYER_TET.TIMEOUT)
        {
            OnAIEventPlayerTradeActionDeleteValidAction(nts);
        }
        else if (executeType == PLAYER_TET.ACCEPT)
        {
            OnAIEventPlayerTradeActionAcceptValidAction(nts);
        }
        else if (executeType == PLAYER_TET.CREATE || executeType == PLAYER_TET.COUNTER)
        {
            OnAIEventPlayerTradeActionValidAction(nts);
        }
    }

    /// <summary>
    /// Only logs the failure code by name; the offer list stays as it was.
    /// </summary>
    private static void OnAIEventPlayerTradeActionInvalidAction(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        Log.Writeln(Log.ERROR, "PlayerTradeActionInvalid: " + ((PLAYER_TRADE_INVALID)nts.IsInvalid).ToString());
    }

    /// <summary>
    /// Reinitializes each MP_TRADING table's build component, so table interfaces pick up the new
    /// offer list.
    /// </summary>
    private static void UpdateBCUI()
    {
        foreach (BuildComponentInteraction bci in MainManager.BuildingManager.BuildComponentsInteraction)
        {
            if (bci.TableType != BuildComponentInteraction.TABLE_TYPE.MP_TRADING) { continue; }

            PlayerBuildComponentController.TryReInitBuildComponent(bci);
        }
    }

    private static void UpdateAllMakeRadioSigns()
    {
        foreach (BuildComponentInteraction bci in MainManager.BuildingManager.BuildComponentsInteraction)
        {
            if (bci.TableType != BuildComponentInteraction.TABLE_TYPE.MP_TRADING) { continue; }

            bci.CheckPlayerTradeOfferSign();
        }
    }

    private static void RecheckTradeUI()
    {
        MainManager.UIManager.UITradeMainPanelScript.RecheckClosePlayerOfferMenu();
    }
}
