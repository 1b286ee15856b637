using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// The radio in the started new game: built from the build menu, its menu sends a request for
// traders, a colonist at work makes the call, the colony pays, and the traders come (event 44).
[Collection("Last jobs")]
public class RadioTests
{
    readonly StartedGame game;

    public RadioTests(ChangedGame changed) => game = changed.Game;

    static int Coins() => TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, NTSettings.MAIN_OWNER_ID);

    static string GoTo(TerrainBlock b) => $"goto {b.TerrainBlockIndex.x} {b.TerrainBlockIndex.y} {b.TerrainBlockIndex.z}";

    // The view over the radio, a click on it (its menu opens; again if it met a creature walking by),
    // the lines and what the menu shows; the menu closed and the view back.
    string Menu(TerrainBlock at, params string[] lines)
    {
        game.Play(3, "cam save", GoTo(at), null);
        for (int i = 0; i < 3 && !(MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent is BuildComponentRadioComponent); i++)
        {
            game.Play(3, BuildTests.AimAt(at), "click 0", null);
        }
        return game.Play(lines.Length + 5, lines.Select(l => "call UIBuildComponentRadioPanelScript." + l).Concat(new[] { null, null, "show UIBuildComponentRadioPanelScript", "call UIBuildMenuPanelScript.ButtonActionClose", "cam load" }).ToArray());
    }

    // 300 coins on a stockpile (the zone menu's drag, the console's item), the radio placed from the
    // build menu's furniture tab and built by colonists; a click on it opens its menu, where the
    // food and medicine traders are chosen with both time steps (1 + 0.5 + 0.5 + 2 x 0.5 = 3.0, 300
    // coins; 120 - 2 x 30 = 60 s, "1h") and the request is sent: it is listed as callable. A colonist
    // at work makes the call at the radio: the price leaves the stockpile, and the traders come
    // carrying the chosen options and no other; the menu lists no request, and shows the message's
    // cooldown.
    [Fact]
    public void ARequestSentOverTheRadioIsCalledByAColonistAndBringsTheChosenTraders()
    {
        // (the stockpile first, over three free blocks in a row, then 100 coins on each; the drag
        // again if its press met a creature walking by)
        TerrainBlock at = BuildTests.FreeGround(10), coins = BuildTests.FreeGround(12, 3);
        Vector3Int c = coins.TerrainBlockIndex;
        for (int i = 0; i < 3 && MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(coins) == null; i++)
        {
            game.Play(15, "call UIEventInfoPanelScript.ButtonActionClose", "uc1234", "cam save", GoTo(coins), null,
                "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems",
                BuildTests.AimAt(coins), "press 0", null, BuildTests.AimAt(BuildTests.Ground(c.x + 2, c.z)), "release 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionClose", "cam load");
        }
        game.Play(4, Enumerable.Range(0, 3).Select(i => $"item {Settings.ITEMID_CURRENCY} 100 {c.x + i} {c.y} {c.z}").Append(null).ToArray());
        game.Play(4, GoTo(at), null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture");
        int slot = System.Array.FindIndex(Object.FindObjectsOfType(typeof(UIItemSelectionSlotPanelScript)), s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "build_radio"));
        game.Play(6, "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", BuildTests.AimAt(at), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
        BuildComponentRadioComponent radio = null;
        BuildTests.PlayWorkHours(game, 5, BuildTests.FreeGround(14), () => (radio = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentRadioComponent>(TF.TerrainBlockTopBlock(at))) != null);
        Assert.NotNull(radio);

        // (the traders of another test leave the message in its cooldown)
        AIRadioMessageManager.AIPlayerRadioMessageControllers[NTSettings.MAIN_OWNER_ID].AIPlayerRadioMessageCoolDowns.Clear();
        int before = Coins();
        Assert.True(before >= 300, before.ToString());
        string text = Menu(at, "ButtonActionOption 1", "ButtonActionOption 2", "ButtonActionTimeStep 1", "ButtonActionTimeStep 1", "ButtonActionSend");
        Assert.Contains("textRequests: \"airadiomessage_traders_title 3.0 VALID\"", text);
        AIRadioMessageManager.AIPlayerRadioMessageInfo request = AIRadioMessageManager.AIPlayerRadioMessageControllers[NTSettings.MAIN_OWNER_ID].AIPlayerRadioMessageInfos.Single();

        BuildTests.PlayWorkHours(game, 0, at, () => request.IsCallDone);
        Assert.True(request.IsCallDone);
        Assert.Equal(before - 300, Coins());

        var groups = AINpcManager.aiControllersGroup.ToList();
        AIControllerNpcGroup traders = null;
        for (int i = 0; i < 60 && traders == null; i++)
        {
            game.Play(100);
            traders = AINpcManager.aiControllersGroup.Except(groups).FirstOrDefault(g => g.AINpcGroupCreateInfoContainer.KeyThis == "traders");
        }
        Assert.NotNull(traders);
        Assert.Equal(new[] { "food", "medicine" }, traders.Npcs.Select(n => n.NpcTradeController.TradeKey).Where(k => k != string.Empty).OrderBy(k => k));
        // The request is gone from the menu, and the message waits for its cooldown.
        text = Menu(at);
        Assert.Contains("textRequests: \"\"", text);
        Assert.Matches("textCoolDown: \"(\\d+d )?\\d+h \\d+m\"", text);
    }
}
