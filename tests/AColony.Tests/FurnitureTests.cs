using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Furniture that colonists use (a dining table, a bed, ...), in a world of its own: the player as
// a child process (ChildPlayer).
public class FurnitureTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, a dining table is placed from the build menu's furniture
    // beside the start and built by the colonists, their hours from 6 to 9 at work. A colonist,
    // selected by a click, is ordered to eat the berries the console put down: it carries them to
    // the table's seat (the block in front of it) and eats there.
    [Fact]
    public void AColonistEatsAtTheDiningTablesSeat()
    {
        string output = player.Run(2200, Start(Furniture(1, "99.5 24 96.5"), Wait(500), "item 110 20 97 24 96", "npc t 0 98 24 98", Wait(5),
            "aim 98.5 24 98.5", "click 0", "", "aim 97.5 24 96.5", "click 1", "", "show UINpcActionJobSelectPanelScript",
            "call UINpcActionJobSelectPanelScript.ButtonActionJob 2", Wait(200)));
        Assert.Contains("Built build_table_dining at (99, 24, 96)", output);
        Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"Eat\"", output);
        Assert.Contains(" eats at build_table_dining at (99, 24, 96)", output);
    }

    // A colony stone and a card table (an entertainment piece) are placed from the build menu's
    // furniture and built (the stone's init runs: it stands). A colonist, selected by a click, is
    // ordered to the card table from its orders there: it walks to the block in front of it and
    // spends its time there.
    [Fact]
    public void TheColonyStoneStandsAndAColonistIsEntertainedAtTheCardTable()
    {
        string output = player.Run(2900, Start(Furniture(4, "103.5 24 96.5"), Furniture(7, "102.5 24 96.5"), Wait(1200), "npc t 0 97 24 94", Wait(5),
            "aim 97.5 24 94.5", "click 0", "", "aim 102.5 24.5 96.5", "click 1", "", "show UINpcActionJobSelectPanelScript",
            "call UINpcActionJobSelectPanelScript.ButtonActionJob 0", Wait(400), "call NpcMoveController#0.GetCurrentPosition"));
        Assert.Contains("Built build_colonystone at (103, 24, 96)", output);
        Assert.Contains("Built build_entertainment_cardtable at (102, 24, 96)", output);
        Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"colonist_job_bcaction_entertainment_command\"", output);
        Assert.Contains("NpcMoveController.GetCurrentPosition returned (102.50, 24.00, 95.50)", output);
    }

    // A medical notice board placed from the build menu's furniture and built is the colony's
    // medical board, around which a doctor looks for patients (AIMedicalManager.GetMedicalBoard,
    // which NpcJobMedicate's search of others asks).
    [Fact]
    public void TheMedicalNoticeBoardIsTheDoctorsBoard()
    {
        string output = player.Run(2300, Start(Furniture(6, "99.5 24 93.5"), Wait(1000), "call AIMedicalManager.GetMedicalBoard 0"));
        Assert.Contains("Built build_noticeboard_medical at (99, 24, 93)", output);
        Assert.Contains("AIMedicalManager.GetMedicalBoard returned build_noticeboard_medical(Clone) (BuildComponentNoticeBoard)", output);
    }

    // Wanderers come (`aievent 32 0`; the colony has no gathering point yet) and wait at the colony;
    // a gathering point is placed from the build menu's furniture and built: the waiting group is
    // sent beside it. The next wanderers are placed for the gathering point from the start.
    [Fact]
    public void WanderersWaitAtTheGatheringPoint()
    {
        string output = player.Run(2800, Start("aievent 32 0", Furniture(10, "99.5 24 93.5"), Wait(1500), "aievent 32 0", Wait(20)));
        int built = output.IndexOf("Built build_gatheringpoint at (99, 24, 93)");
        Assert.True(built > 0);
        Assert.Contains("AIControllerNpcGroup: New Location point set!(99, 23, 93)", output);
        Assert.Contains("AIEvent started: Wanderers (32) ID 1", output);
        Assert.DoesNotContain("AIMF GP = null", output.Substring(built));
    }

    // A test target is placed from the build menu's furniture and built; a colonist, selected by a
    // click, equips a bow the console put down (its order there), is put in combat (its panel's
    // watch button) and is ordered to shoot the target from its orders there (its own colony's
    // target, which its shots do not damage).
    [Fact]
    public void AColonistWithABowTrainsAtTheTestTarget()
    {
        string output = player.Run(3000, Start(Furniture(3, "103.5 24 96.5"), Wait(1200), "npc t 0 97 24 96", "item 131 1 97 24 95", Wait(5),
            "aim 97.5 24 96.5", "click 0", "", "aim 97.5 24 95.5", "click 1", "", "call UINpcActionJobSelectPanelScript.ButtonActionJob 1", Wait(300),
            "npc t 0 98 24 93", Wait(5), "aim 98.5 24 93.5", "click 0", "", "call UICreatureCSActionsPanelScript.ButtonActionSetWatchState null", Wait(5),
            "aim 103.5 24.5 96.5", "click 1", "", "show UINpcActionJobSelectPanelScript", "call UINpcActionJobSelectPanelScript.ButtonActionJob 0", Wait(600)));
        Assert.Contains("Built build_testtarget at (103, 24, 96)", output);
        Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"colonist_job_combatrange_shoot_command\"", output);
    }

    // A bed is placed from the build menu's furniture and built; a click on it opens its menu, where
    // its type is changed (guest) and back, and it is given to the third colonist (the slot's
    // button opens the pick-a-colonist pop-up, a click on the colonist's row links it: the menu
    // names it). With the hours now and next set to sleep, that colonist walks to the bed and
    // sleeps in it, and no other colonist does (unlinked, the first colonist takes it).
    [Fact]
    public void ABedGivenToAColonistInItsMenuIsSleptInByItAlone()
    {
        string output = player.Run(4800, Start(Furniture(0, "101.5 24 96.5"), Wait(1200), "aim 101.5 24.5 96.5", "click 0", "",
            "call UIBuildComponentBedPanelScript.ButtonActionType 1", "", "show UIBuildComponentBedPanelScript", "call UIBuildComponentBedPanelScript.ButtonActionType 0",
            "call UIBuildComponentBedPanelScript.ButtonActionSlot 0", "", "show UINpcSelectionSlotPanelScript 2", "uiclick UINpcSelectionSlotPanelScript 2", "", "show UIBuildComponentBedPanelScript",
            string.Join("\n", Enumerable.Range(0, 3).SelectMany(i => new[] { 6, 7 }.Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} SLEEP"))),
            string.Join("\n", Enumerable.Repeat(Wait(200) + "\n" + string.Join("\n", Enumerable.Range(0, 3).Select(n => $"call NpcMoveController#{n}.GetCurrentPosition")), 12)),
            "aim 101.5 24.5 96.5", "click 0", "", "show UICreatureGEOverviewPanelScript"));
        Assert.Contains("Built build_bed at (101, 24, 96)", output);
        Assert.Contains("UIBuildComponentBedPanelScript.textType: \"GUEST\"", output);
        string name = Regex.Match(output, "textNpcName: \"(.*)\"").Groups[1].Value;
        Assert.Contains("UIBuildComponentBedPanelScript.textSlots: \"" + name, output);
        string[] at = Regex.Matches(output, @"GetCurrentPosition returned (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
        Assert.Equal("(101.50, 24.00, 96.50)", at.Last());
        Assert.DoesNotContain(at.Where((p, i) => i % 3 != 2), p => p == "(101.50, 24.00, 96.50)");
        Assert.Contains("UICreatureGEOverviewPanelScript.textJobDiscription: \"colonist_doing_bed_sleep\"", output);
    }

    // A disposal is placed from the build menu's furniture and built; the console kills the first
    // and the third colonist (the last objects made before the start's wood pile), their bodies
    // side by side. The second, selected by a click, lists its orders with a right click over the
    // first one's body: its disposal order has it carry the body into the disposal, which destroys
    // it. The other body, left lying, decomposes (two minutes after death, its data's first decay
    // stage) and the colonist at work carries it to the disposal on its own.
    [Fact]
    public void BodiesAreCarriedIntoTheDisposalWhichDestroysThem()
    {
        int last = -1;
        string output = player.Run(2700, Start("call NTIdentityManager.GetNTIdentityID_SERVER"), line => !line.StartsWith("[player] NTIdentityManager.GetNTIdentityID_SERVER returned ") ? null
            : string.Join("\n", Furniture(5, "101.5 24 92.5"), Wait(900), "npc t 2 97 24 95", "npc t 0 99 24 95", "", "kill " + (last = int.Parse(line.Split(' ').Last()) - 2),
                "kill " + (last - 2), "npc id", Wait(30), "npc t 1 97 24 94", Wait(5), "aim 97.5 24 94.5", "click 0", "", "aim 99.5 24 95.5", "click 1", "",
                "show UINpcActionJobSelectPanelScript", "call UINpcActionJobSelectPanelScript.ButtonActionJob 1", Wait(600)) + "\n");
        Assert.Contains("Built build_disposal at (101, 24, 92)", output);
        Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"colonist_job_transport_tobc_command\"", output);
        string[] names = new[] { last - 2, last }.Select(id => Regex.Match(output, @"\[INFO\] (.*) \[id: " + id + @"\]").Groups[1].Value).ToArray();
        int ordered = output.IndexOf("Disposed " + names[0] + " in build_disposal at (101, 24, 92)");
        Assert.True(ordered > 0);
        Assert.True(output.IndexOf("Disposed " + names[1] + " in build_disposal at (101, 24, 92)") > ordered);
        Assert.All(names, name => Assert.Contains("Npc destroyed " + name, output));
    }

    // The README's start of a fixed world, the colonists' hours from 6 to 9 at work, then the lines.
    static string Start(params string[] lines) => string.Join("\n", new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
        .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 3).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")))
        .Concat(new[] { "item 100 20 96 40 99" }).Concat(lines)) + "\n";

    // The build menu's furniture tab's Nth item placed on the block and the menu closed.
    static string Furniture(int slot, string at) => string.Join("\n", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture", "",
        "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", "aim " + at, "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose");
}
