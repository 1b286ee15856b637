using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// The dead and their graves, in a world of its own (a colonist is killed): the player as a child
// process (ChildPlayer).
public class GraveTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world (the random state set before it), a grave and a disposal are
    // placed from the build menu's furniture beside the start and built by the colonists, their hours
    // from 6 to 9 at work; then those hours are free time and the console kills the last colonist made
    // (the world's last object at its start). The grave's menu opens the pick-a-colonist pop-up, which
    // lists the dead one; a click on its row keeps the grave for it (the menu names it). Once the body
    // decomposes the hours are work again: a colonist carries the body to its grave, not to the
    // disposal, and buries it: the body, the third colonist's, lies in the grave (the living two are
    // put beside it by the console before the kill and after the free time: that ends their walks
    // about, an idle walk lasts till seven, and takes the grave's builder, left in front of it, from
    // under the click on the grave).
    [Fact]
    public void AKilledColonistIsCarriedToItsGraveAndBuried()
    {
        string start = string.Join("\n", "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600),
            "uc1234", "call NTIdentityManager.GetNTIdentityID_SERVER") + "\n";
        int killed = -1;
        string output = player.Run(3300, new string('\n', 200) + start, line => !line.StartsWith("[player] NTIdentityManager.GetNTIdentityID_SERVER returned ") ? null
            : string.Join("\n", Bury(killed = int.Parse(line.Split(' ').Last()) - 1)) + "\n");
        Assert.Contains("Blueprint build_grave placed at (99, 24, 96)", output);
        Assert.Contains("Built build_grave at (99, 24, 96)", output);
        Assert.Contains("Built build_disposal at (101, 24, 92)", output);
        string name = Regex.Match(output, @"\[INFO\] (.*) \[id: " + killed + @"\]").Groups[1].Value;
        Assert.NotEqual("", name);
        string first = name.Split(' ')[0];
        Assert.Contains("UINpcSelectionSlotPanelScript.textNpcName: \"" + first + "\"", output);
        Assert.Contains("UIBuildComponentGravePanelScript.textNpc: \"" + first + "\"", output);
        Assert.Contains("NpcStatusController.IsDecomposing returned True", output);
        Assert.Contains("Buried " + name + " at (99, 24, 96)", output);
        // its body lay where it fell, and lies in the grave now
        string[] body = Regex.Matches(output, @"NpcMoveController\.GetCurrentPosition returned (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
        Assert.Equal(2, body.Length);
        Assert.NotEqual("(99.00, 24.00, 96.00)", body[0]);
        Assert.Equal("(99.00, 24.00, 96.00)", body[1]);
    }

    static string[] Bury(int killed) => Hours("WORK")
        .Concat(new[] { "item 100 20 96 40 99", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture", "",
            "call UIItemSelectionSlotPanelScript#2.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIItemSelectionSlotPanelScript#5.ButtonActionItem", "aim 101.5 24 92.5", "click 0", "",
            "call UIBuildMenuPanelScript.ButtonActionClose", Wait(900) }).Concat(Hours("FREETIME")).Concat(new[] {
            "npc t 0 97 24 96", "npc t 1 97 24 96", "kill " + killed, "npc id", Wait(20), "aim 99.5 24 96.5", "click 0", "", "call UIBuildComponentGravePanelScript.ButtonActionLink", "",
            "show UINpcSelectionPanelScript", "uiclick UINpcSelectionSlotPanelScript 0", "", "show UIBuildComponentGravePanelScript", "call NpcMoveController#2.GetCurrentPosition",
            Wait(200), "call NpcStatusController#2.IsDecomposing" }).Concat(Hours("WORK")).Concat(new[] { "npc t 0 97 24 96", "npc t 1 97 24 96", Wait(800), "call NpcMoveController#2.GetCurrentPosition" }).ToArray();

    // The schedule panel's lines that make the colonists' hours 6 to 8 of that type.
    static string[] Hours(string type) => Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 3).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} {type}")).ToArray();
}
