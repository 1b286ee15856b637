using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ChildPlayer;

// Reactor parts and radiation in the shared new game.
[Collection("Changed game")]
public class ReactorTests
{
    readonly StartedGame game;

    public ReactorTests(ChangedGame changed) => game = changed.Game;

    // From the build menu's power tab a cooling unit and a console are placed and built, then a
    // reactor between them: once built, it asks to be linked with the parts beside it and the
    // three know each other.
    [Fact]
    public void CoolingAndConsoleBuiltBesideAReactorAreLinkedToIt()
    {
        TerrainBlock first = BuildTests.FreeGround(5, 3);
        Vector3Int at = first.TerrainBlockIndex;
        TerrainBlock console = first, reactorAt = BuildTests.Ground(at.x + 1, at.z), cooling = BuildTests.Ground(at.x + 2, at.z);
        Place(("build_reactor_cooling", cooling), ("build_reactor_console", console));
        BuildTests.PlayWorkHours(game, 3, BuildTests.FreeGround(8), () => At(cooling) != null && At(console) != null);
        Place(("build_reactor", reactorAt));
        BuildTests.PlayWorkHours(game, 3, BuildTests.FreeGround(8), () => At(reactorAt) != null);
        BuildComponentReactorComponent reactor = At(reactorAt);
        Assert.NotNull(reactor);
        game.Play(3);
        Assert.Same(reactor, At(cooling).GetReactor());
        Assert.Same(reactor, At(console).GetReactor());
        Assert.Same(At(cooling), reactor.GetCooling());
        Assert.Same(At(console), reactor.GetConsole());
    }

    static BuildComponentReactorComponent At(TerrainBlock ground) => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentReactorComponent>(TF.TerrainBlockTopBlock(ground));

    // The power tab's item of that title placed on each block.
    void Place(params (string title, TerrainBlock at)[] parts)
    {
        Vector3Int at = parts[0].at.TerrainBlockIndex;
        game.Play(6, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsPower");
        foreach (var (title, block) in parts)
        {
            int slot = System.Array.FindIndex(Object.FindObjectsOfType(typeof(UIItemSelectionSlotPanelScript)),
                s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == title));
            string placed = game.Play(6, "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", BuildTests.AimAt(block), "click 0", null, null);
            Assert.True(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(block)) != null, placed);
        }
        game.Play(3, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
    }

}

// A reactor's links in a saved game, and radiation, each in a world of its own (the player as a
// child process: the game is saved, left and loaded).
public class ReactorSaveTests : System.IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, a reactor, its cooling east of it and its console west are
    // placed from the power tab and built (hours 6-12 at work, wood by the console), and three blocks
    // south another reactor and its console; each knows the others of its set. The game is saved
    // from the settings page, left for the main menu and loaded from it: the parts come back and
    // still know their own set only (the second has no cooling).
    [Fact]
    public void AReactorsPartsStayLinkedAfterASaveAndALoad()
    {
        string[] links = Enumerable.Range(0, 5).SelectMany(i => new[] { "get_name", "GetReactor", "GetCooling", "GetConsole" }.Select(m => $"call BuildComponentReactorComponent#{i}.{m}")).ToArray();
        string input = string.Join("\n", Start
            .Concat(new[] { "item 100 20 96 40 99", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsPower", "" })
            .Concat(new[] { (9, 99, 93), (10, 100, 93), (11, 98, 93), (9, 99, 90), (11, 98, 90) }.SelectMany(p => new[] { $"call UIItemSelectionSlotPanelScript#{p.Item1}.ButtonActionItem", $"aim {p.Item2}.5 24 {p.Item3}.5", "click 0", "", "" }))
            .Concat(new[] { "call UIBuildMenuPanelScript.ButtonActionClose", Wait(2500) }).Concat(links)
            .Concat(new[] { "key Escape", "call UITopSettingsPanelScript.ButtonActionSaveGame", "call SaveAndLoadManager.TryCreateSaveName \"Reactor Day\"", "call UISaveLoadPanelScript.ButtonActionInputFieldSaveName",
                "call UISaveLoadPanelScript.ButtonActionSave", "", "key Escape", "", "call UITopSettingsPanelScript.ButtonActionExitToMainMenu", Wait(100),
                "call UIMainPanelScript.ButtonActionLoadGame", "", "call UISaveLoadSlotPanelScript#1.ButtonActionSelect", "", "", "call UINetworkReadyPanelScript#2.ButtonActionReady", Wait(400) })
            .Concat(links)) + "\n";
        string output = player.Run(4400, input);
        Assert.Contains("Load build components: 5, blueprints 0, reactor components 5", output);
        // (the player's lines before the load and after it; the game's log follows them)
        string[] parts = output.Split("[player] frame count reached")[0].Split("input: call UIMainPanelScript.ButtonActionLoadGame");
        Assert.Equal(2, parts.Length);
        foreach (string part in parts)
        {
            Assert.Equal(5, part.Split("GetReactor returned build_reactor(Clone)").Length - 1);
            Assert.Equal(3, part.Split("GetCooling returned build_reactor_cooling(Clone)").Length - 1);
            Assert.Equal(5, part.Split("GetConsole returned build_reactor_console(Clone)").Length - 1);
        }
    }

    // Radiation, in a world of its own (the colonists of the shared game carry the fights and
    // hours of the tests before): in a new game of a fixed world, a colonist put on a radioactive
    // pile (item 103) is poisoned by it (status effect 204) and its health falls; with medicine
    // (item 120) beside it and the hours at work, it treats its radiation (the NpcJobMedicate of
    // the radiation kind, which its selected panel shows).
    [Fact]
    public void AColonistByARadioactivePileIsPoisonedAndTreated()
    {
        string input = string.Join("\n", Start
            .Concat(new[] { "npc t 0 99 24 96", "", "", "item 103 20 99 24 96", "item 120 20 97 24 96", "aim 99.5 24 96.5", "click 0", "" })
            .Concat(Enumerable.Repeat(Wait(100) + "\nshow UICreatureGEOverviewPanelScript", 12))) + "\n";
        string output = player.Run(2500, input);
        Assert.Contains("textJobDiscription: \"colonist_doing_medicate_poisoning_self", output);
    }

    // The README's new game in a fixed world (the random state set before it), the console open,
    // the colonists' hours from 6 to 12 at work.
    static IEnumerable<string> Start => new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
        .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 7).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")));
}
