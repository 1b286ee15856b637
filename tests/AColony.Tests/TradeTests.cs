using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Trade in the started new game: traders come (event 44), their trader staffs the colony's market
// table, and a colonist sent to the table opens the trade panel, where the player buys for coins;
// and the diplomacy panel of the top bar.
[Collection("Last jobs")]
public class TradeTests
{
    readonly StartedGame game;

    public TradeTests(ChangedGame changed) => game = changed.Game;

    static string AimAt(TerrainBlock walkable) => Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(walkable));

    static TerrainBlock Ground(int x, int z) => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]);

    // Flat free ground, dx blocks west of the first start colonist and dz north, 3x3 around it as high.
    TerrainBlock Free(int dx, int dz)
    {
        Vector3Int near = game.StartColonistBlocks[0].TerrainBlockIndex;
        for (int x = near.x - dx; ; x--)
        {
            TerrainBlock b = Ground(x, near.z + dz);
            bool free = true;
            for (int i = 0; i < 9; i++)
            {
                TerrainBlock n = Ground(x - 1 + i % 3, near.z + dz - 1 + i / 3);
                free &= n.TerrainBlockIndex.y == b.TerrainBlockIndex.y && !MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(n)
                    && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(n) == null && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(TF.TerrainBlockBottomBlock(n)) == null;
            }
            if (free) return b;
        }
    }

    static BuildComponentInteraction table;

    // The market table placed from the build menu (furniture) and built by the colonists, once.
    BuildComponentInteraction MarketTable()
    {
        if (table != null && !table.BuildComponentStatusController.IsDestroyed) return table;
        TerrainBlock target = Free(4, 0);
        game.Play(4, "call UIEventInfoPanelScript.ButtonActionClose", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture");
        int slot = Slot(typeof(UIItemSelectionSlotPanelScript), "build_interaction_markettable");
        Assert.True(slot >= 0);
        game.Play(5, "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", AimAt(target), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose");
        BuildComponentPre pre = MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(target));
        Assert.NotNull(pre);
        Vector3Int wood = Free(4, 3).TerrainBlockIndex;
        for (int i = 0; i < 60 && table == null; i++)
        {
            game.PlayAtWork(100, "uc1234", i == 0 ? string.Format("item 100 5 {0} {1} {2}", wood.x, wood.y, wood.z) : null);
            table = MainManager.BuildingManager.BuildComponentsInteraction.LastOrDefault() as BuildComponentInteraction;
        }
        Assert.True(table != null, "items " + pre.BCIB.IsFull + ", progress " + pre.NTProgressController.IsFinished());
        return table;
    }

    // The index among the active components of the type of the one showing the text (a `call TYPE#N`).
    static int Slot(System.Type type, string text) =>
        System.Array.FindIndex(Object.FindObjectsOfType(type), s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == text));

    static int Coins() => TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, NTSettings.MAIN_OWNER_ID);

    // Coins spawned (console) on free ground near the table, and a stockpile dragged over them with
    // the zone menu.
    void CoinsOnStockpile(int count)
    {
        TerrainBlock at = Free(4, -3);
        Vector3Int i = at.TerrainBlockIndex;
        game.Play(3, "uc1234", string.Format("item {0} {1} {2} {3} {4}", Settings.ITEMID_CURRENCY, count, i.x, i.y, i.z), null);
        game.Play(9, "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems",
            AimAt(at), "press 0", null, AimAt(at), "release 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionClose");
    }

    // The traders' event brings a trader, who staffs the market table; the colonist nearest to it is
    // selected, sent to the table (right click on it, its talk order) and the trade panel opens.
    UITradeMainPanelScript TradePanel()
    {
        UITradeMainPanelScript panel = MainManager.UIManager.UITradeMainPanelScript;
        BuildComponentInteraction market = MarketTable();
        if (panel.AIEvent != null && !panel.AIEvent.IsDestroyed && market.NpcTrader == panel.AIEvent.NpcTarget) return panel;
        if (market.NpcTrader == null) game.Play(3, "uc1234", "aievent 44 " + NTSettings.MAIN_OWNER_ID);
        for (int i = 0; i < 60 && market.NpcTrader == null; i++) game.Play(100);
        Assert.NotNull(market.NpcTrader);

        Npc npc = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID).OrderBy(n => Vector3.Distance(n.transform.position, market.transform.position)).First();
        Vector3Int at = market.TerrainBlock.TerrainBlockIndex;
        Vector3Int on = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        // (the view over the colonist, then over the table, and back: other tests may have moved it)
        game.Play(6, "uc1234", "cam save", $"goto {on.x} {on.y} {on.z}", null, Aim(npc.NpcMoveController.GetCurrentPosition()), "click 0");
        string text = game.Play(7, $"goto {at.x} {at.y} {at.z}", null, AimAt(Ground(at.x, at.z)), "click 1", null, "show UINpcActionJobSelectPanelScript", "cam load");
        Assert.Contains("textsJobs[]: \"Talk to " + market.NpcTrader.CreatureControlInfo.FirstName + "\"", text);
        // (the click may hit the trader standing at the table: then his orders alone are listed)
        game.Play(2, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + CombatTests.Order(text, "Talk to " + market.NpcTrader.CreatureControlInfo.FirstName));
        // (another event the game brought may be shown until the talk's)
        for (int i = 0; i < 60 && (panel.AIEvent == null || panel.AIEvent.IsDestroyed || panel.AIEvent.NpcTarget != market.NpcTrader); i++) game.Play(50);
        Assert.True(panel.uiShiftHider.IS_ACTIVE);
        Assert.Same(npc, panel.AIEvent.NpcInteractor);
        Assert.Same(market.NpcTrader, panel.AIEvent.NpcTarget);
        return panel;
    }

    // The colony's coins and iron in its piles, and the trader's iron and money.
    static (int coins, int piles, int stock, int money) Counts(Npc trader) => (Coins(), MainManager.ItemContainerManager.itemContainers.Values
        .Where(c => c.NTIdentity.OwnerID == NTSettings.MAIN_OWNER_ID && c.ItemSlot.ItemUnit.Item?.PSIItem.ID == 102).Sum(c => c.ItemSlot.ItemUnit.Count),
        trader.NpcTradeController.NpcTradeOptions.First(o => o.ID == 102).Count, trader.NpcTradeController.CurrencyCount);

    static string Iron(string action) => "call UITradeItemSlotPanelScript#" + Slot(typeof(UITradeItemSlotPanelScript), "item_iron") + "." + action;

    // Buying an iron from the trader for coins (0.50 is 50 coins): the coins leave the stockpile,
    // the iron lies in a pile of the colony, and the trader's stock and money change. Then all the
    // trader's iron costs more coins than are left: the panel says so, and an accept sent anyway is
    // refused by the host; coins, piles and the trader's stock stay.
    [Fact]
    public void BuyingAtTheMarketTableMovesTheItemAndTheCoinsAndWhatTheColonyCantPayIsRefused()
    {
        CoinsOnStockpile(100);
        Npc trader = TradePanel().AIEvent.NpcTarget;
        var before = Counts(trader);
        string text = game.Play(3, Iron("ButtonActionDown"), "call UITradeMainPanelScript.ButtonActionAccept", null);

        Assert.Contains("Trade executed", text);
        Assert.Equal((before.coins - 50, before.piles + 1, before.stock - 1, before.money + 50), Counts(trader));
        Assert.Equal(1, AIStatisticsManager.GetAIPlayerStatistic(NTSettings.MAIN_OWNER_ID).ItemTradeStatistics[102].BarterGot);

        before = Counts(trader);
        Assert.True(before.coins < before.stock * 50, before.ToString());
        text = game.Play(2, Iron("ButtonActionMoreDown"), "show UITradeMainPanelScript");
        Assert.Contains("textButtonAcceptTradeInfo: \"ui_ingame_tradingmenu_msg_info_trade_invalid_currency\"", text);
        text = game.Play(3, "call UITradeMainPanelScript.ButtonActionAccept", null);
        Assert.Contains("TradeActionInvalid: CURRENCY_YOU", text);
        Assert.DoesNotContain("Trade executed", text);
        Assert.Equal(before, Counts(trader));
        game.Play(2, Iron("ButtonActionMoreUp"));

        // Closing the panel ends the talk: the colonist is free, the trader waits for the next.
        Npc npc = TradePanel().AIEvent.NpcInteractor;
        game.Play(3, "call UITradeMainPanelScript.ButtonActionClose", null, null);
        Assert.False(npc.NpcJobController.CurrentJob is CreatureJobInteract);
        Assert.Null(((CreatureJobInteract)trader.NpcJobController.CurrentJob).NpcInteract);
        Assert.False(table.TProgressLockInteractionYou.IsLocked());
    }

    // The top bar's diplomacy button lists every player with the colony's relation to him; pressed
    // again it closes.
    [Fact]
    public void DiplomacyButtonListsThePlayersWithTheirRelations()
    {
        string text = game.Play(3, "call UITopDiplomacyPanelScript.ButtonActionClose", "call UITopMainPanelScript.ButtonActionDiplomacy", "show UITopDiplomacyPanelScript");
        Assert.True(MainManager.UIManager.UITopMainPanelScript.UITopDiplomacyPanelScript.uiShiftHider.IS_ACTIVE);
        Assert.Contains("textName: \"Wanderers\"\n[player]   UITopDiplomacyPlayerSlotPanelScript.textDiplomacyStatus: \"Neutral\"", text);
        Assert.Contains("textName: \"Raiders\"\n[player]   UITopDiplomacyPlayerSlotPanelScript.textDiplomacyStatus: \"Hostile\"", text);

        game.Play(1, "call UITopMainPanelScript.ButtonActionDiplomacy");
        Assert.False(MainManager.UIManager.UITopMainPanelScript.UITopDiplomacyPanelScript.uiShiftHider.IS_ACTIVE);
    }
}
