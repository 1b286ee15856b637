using System.Linq;
using Xunit;
using static ChildPlayer;

// The space program in a world of its own (the player as a child process, ChildPlayer): built from
// the build menu, its modules' field researched, its end event's stages in the event panel, the
// tests run and a crew chosen there, and the launch that ends the end event.
public class SpaceProgramTests : System.IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, the colonists' hours from 6 to 17 at work: the craft tab's
    // space program (found by its title) is placed beside the start and built from wood given by
    // the console, its end event opens; its modules' field is chosen in the research panel and
    // finished by the console (`science this`); the colonists build the three modules and carry
    // the fuel and the supply given by the console in. The event panel's test option runs the
    // three tests, its crew option opens the pick-a-colonist pop-up, whose first colonist takes the
    // seat, and the launch option ends the end event.
    [Fact]
    public void TheSpaceProgramBuiltResearchedTestedAndCrewedLaunchesAndEndsTheEndEvent()
    {
        const string show = "show UIEventInfoPanelScript", option = "call UIEventInfoOptionSlotPanelScript#";
        string input = string.Join("\n", new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
            .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 12).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")))
            .Concat(new[] { "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables", "", "show UIBuildMenuTabGeneralPanelScript" })) + "\n";
        int slot = 0;
        string Answer(string line)
        {
            if (!line.Contains("UIItemSelectionSlotPanelScript.textTitle")) return null;
            if (!line.Contains("\"build_spaceprogram\"")) { slot++; return null; }
            return string.Join("\n", new[] { "item 100 20 96 40 99", "item 112 1 96 40 99", $"call UIItemSelectionSlotPanelScript#{slot}.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "",
                "call UIBuildMenuPanelScript.ButtonActionClose", "call UITopMainPanelScript.ButtonActionScience", "call UITopScienceFieldSlotPanelScript#2.ButtonActionChoose", "", "science this", Wait(6000),
                show, option + "0.ButtonActionSelect", Wait(5), option + "0.ButtonActionSelect", Wait(5), option + "0.ButtonActionSelect", Wait(5),
                show, option + "1.ButtonActionSelect", "", "uiclick UINpcSelectionSlotPanelScript 0", Wait(30), option + "0.ButtonActionSelect", Wait(60) }) + "\n";
        }
        string output = player.Run(7700, input, Answer);

        Assert.Contains("Built build_spaceprogram at (99, 24, 96)", output);
        Assert.Contains("AIEvent started: aievent_endevent_title (70)", output);
        Assert.Contains("SCIENCE RESEARCHED: sf_spaceprogram", output);
        // The steps in their order, the panel showing the first test and then the crew's options.
        string[] steps = { "BUILD_THRUSTERS", "BUILD_SUPPLYMODULE", "BUILD_COCKPIT", "START_TEST_0", "START_TEST_1", "START_TEST_2", "CHOOSE_CREW", "LAUNCH_SPACESHIP" };
        int[] at = steps.Select(s => output.IndexOf("Space program: " + s + "\n")).ToArray();
        Assert.True(at.All(i => i >= 0) && at.Zip(at.Skip(1), (a, b) => a < b).All(x => x), output);
        string[] shown = output.Split("input: " + show);
        Assert.Contains("textTitle: \"sp_stage_test_0\"", shown[1]);
        Assert.Contains("textTitle: \"sp_option_test\"", shown[1]);
        Assert.Contains("textTitle: \"sp_stage_choose_crew\"", shown[2]);
        Assert.Contains("textTitle: \"sp_option_crew\"", shown[2]);
        int seat = output.IndexOf(" sits in seat 0 of build_spaceprogram");
        Assert.True(seat > at[6] && at[7] > seat, output);
        Assert.Contains("aievent_endevent_title: ui_ingame_logmsg_aievent_ended_wa", output.Substring(at[7]));
    }
}
