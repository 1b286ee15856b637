using System.Linq;
using Xunit;
using static ChildPlayer;

// Research in a world of its own (the player as a child process, ChildPlayer): the top bar's
// research panel chooses a field, a colonist set to research works at a science table built from
// the build menu, the field is researched and the build item the next field locked appears in the
// build menu, where it is built.
public class ScienceTests : System.IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, the first colonist's science section raised to the top and
    // the colonists' hours from 6 to 17 at work: the craft tab's science table (its fourth item) is
    // placed beside the start and built from wood given by the console. The research panel refuses
    // the field that needs the basics, chooses the basics; the colonist researches them, then the
    // next field, which unlocks the advanced table in the craft tab: it is placed and built (the panel, closed by the
    // research's tutorial, opened again shows both researched).
    [Fact]
    public void AChosenFieldResearchedAtATableUnlocksItsBuildItem()
    {
        string[] craftTab = { "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables", "", "show UIBuildMenuTabGeneralPanelScript" };
        string[] panel = { "call UITopMainPanelScript.ButtonActionCloseAll", "call UITopMainPanelScript.ButtonActionScience", "", "show UITopSciencePanelScript" };
        string input = string.Join("\n", new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
            .Concat(Enumerable.Repeat("call UITopWorkPanelScript.ButtonActionJobSectionPriority 0 " + (int)NpcJobManager.NPCJOB_SECTION.SCIENCE + " true", NpcJobManager.MAX_PRIORITIES))
            .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 12).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")))
            .Concat(craftTab).Concat(new[] { "item 100 20 96 40 99", "call UIItemSelectionSlotPanelScript#3.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose",
                "call UITopMainPanelScript.ButtonActionScience", "call UITopScienceFieldSlotPanelScript#1.ButtonActionChoose", "", "call UITopScienceFieldSlotPanelScript#0.ButtonActionChoose", "", Wait(1500) })
            .Concat(panel).Concat(new[] { "call UITopScienceFieldSlotPanelScript#1.ButtonActionChoose", Wait(2000) }).Concat(panel).Concat(craftTab)
            .Concat(new[] { "call UIItemSelectionSlotPanelScript#4.ButtonActionItem", "aim 101.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose", "item 100 20 96 40 99", Wait(1500) })) + "\n";
        string output = player.Run(6500, input);
        string[] parts = output.Split("[player] frame count reached");
        string play = parts[0], log = parts[1];

        Assert.Contains("Built build_science_table at (99, 24, 96)", log);
        int invalid = log.IndexOf("SCIENCE ACTION INVALID"), chosen = log.IndexOf("SCIENCE CHOSEN: sf_basics");
        int basics = log.IndexOf("SCIENCE RESEARCHED: sf_basics"), research = log.IndexOf("SCIENCE RESEARCHED: sf_research");
        Assert.True(invalid >= 0 && chosen > invalid && basics > chosen && research > basics, log);
        // The craft tab before the research and after it; the panel opened again at the end.
        string[] tabs = play.Split("show UIBuildMenuTabGeneralPanelScript");
        Assert.DoesNotContain("build_science_table_advanced", tabs[1]);
        Assert.Contains("textTitle: \"build_science_table_advanced\"", tabs[2]);
        Assert.Contains("Built build_science_table_advanced at (101, 24, 96)", log);
        Assert.Equal(2, tabs[1].Split("show UITopSciencePanelScript")[2].Split("textState: \"researched\"").Length - 1);
    }
}
