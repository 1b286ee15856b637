using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Pieces that stand in or on the lines of walls and fences, in a world of its own: the player as a
// child process (ChildPlayer).
public class WallFenceTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, a wall is drawn from the build menu's construction tab and
    // built by the colonists; a picture chosen from the furniture tab (found by its title) is
    // placed by a click on the wall: its blueprint goes into the wall's block, and it is built
    // there (its init sets the picture).
    [Fact]
    public void APictureHangsInAWall()
    {
        string output = Run(2800, Start(Tab("Construction", 0, "101.5 24 93.5", "103.5 24 93.5"), Wait(800)), "build_picture",
            slot => Tab("Furniture", slot, "102.5 24 93.5", "102.5 24 93.5") + "\n" + Wait(900));
        Assert.Contains("Built build_wall at (102, 24, 93)", output);
        Assert.Contains("Blueprint build_picture placed at (102, 24, 93) of owner 0", output);
        Assert.Contains("Built build_picture at (102, 24, 93)", output);
    }

    // A fence line is drawn from the build menu's doors tab (the fence, found by its title: the
    // item the loader makes from the fence template and the fence material) and a fence door
    // placed by a click between its ends; the colonists build the fences and the door (their inits
    // join them to their neighbours). A colonist in front of a fence piece, selected by a click, is
    // ordered to the block behind it: it walks around the line, never through a piece (its place
    // read every other frame); put in front of the door and ordered behind it, it passes the door.
    [Fact]
    public void AFenceLineWithADoorIsBuiltAndTheDoorPassesAColonist()
    {
        string output = Run(3200, Start(), "build_fence", slot => Tab("Doors", slot, "101.5 24 91.5", "102.5 24 91.5") + "\n" + Tab("Doors", slot + 1, "103.5 24 91.5", "103.5 24 91.5") + "\n" + Wait(1400)
            + string.Join("\n", "call BuildComponentFenceDoor.RecalculateMesh", "npc t 0 101 24 89", Wait(5), "aim 101.5 24 89.5", "click 0", "", "aim 101.5 24 93.5", "click 1", "", "call UINpcActionJobSelectPanelScript.ButtonActionJob 0",
                string.Concat(Enumerable.Repeat("call NpcMoveController#0.GetCurrentPosition\n\n", 100)) + "npc t 0 103 24 89", Wait(5), "aim 103.5 24 93.5", "click 1", "", "call UINpcActionJobSelectPanelScript.ButtonActionJob 0", Wait(200),
                "call NpcMoveController#0.GetCurrentPosition") + "\n", "Doors");
        Assert.Contains("Blueprint build_fence placed at (102, 24, 91) of owner 0", output);
        Assert.Contains("Built build_fence at (101, 24, 91)", output);
        Assert.Contains("Built build_fence at (102, 24, 91)", output);
        Assert.Contains("Built build_fence_door at (103, 24, 91)", output);
        Assert.Contains("calling BuildComponentFenceDoor.RecalculateMesh", output);
        Assert.Contains("NpcMoveController.GetCurrentPosition returned (101.50, 24.00, 93.50)", output);
        Assert.DoesNotContain(output.Split('\n'), line => Regex.IsMatch(line, @"GetCurrentPosition returned \(10[12]\.\d+, 24\.00, 91\.\d+\)"));
        Assert.Contains("NpcMoveController.GetCurrentPosition returned (103.50, 24.00, 93.50)", output);
    }

    // Runs the player on the lines; the build menu tab's titles shown (the furniture tab's unless
    // another is named), the slot titled title is given to then for the lines that follow.
    string Run(int frames, string lines, string title, Func<int, string> then, string tab = "Furniture")
    {
        int count = 0;
        return player.Run(frames, lines + "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu\ncall UIBuildMenuPanelScript.ButtonActionBuildComponents" + tab + "\n\nshow UIBuildMenuTabGeneralPanelScript\ncall UIBuildMenuPanelScript.ButtonActionClose\n",
            line =>
            {
                if (!line.Contains("UIItemSelectionSlotPanelScript.textTitle:")) return null;
                if (line.Contains("\"" + title + "\"")) return then(count);
                count++;
                return null;
            });
    }

    // The README's start of a fixed world, the colonists' hours from 6 to 9 at work, then the lines.
    static string Start(params string[] lines) => string.Join("\n", new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
        .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 3).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")))
        .Concat(new[] { "item 100 20 96 40 99" }).Concat(lines)) + "\n";

    // The build menu tab's Nth item dragged from one point to another (a click where they are
    // the same) and the menu closed.
    static string Tab(string tab, int slot, string from, string to) => string.Join("\n", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponents" + tab, "",
        "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", "aim " + from, "press 0", "", "aim " + to, "", "release 0", "", "call UIBuildMenuPanelScript.ButtonActionClose");
}
