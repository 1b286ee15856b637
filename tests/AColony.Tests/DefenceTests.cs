using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Defence in a world of its own (raiders and packs come): the player as a child process
// (ChildPlayer).
public class DefenceTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a new game of a fixed world, an artillery gun is placed from the build menu's defence tab
    // beside the start and built by the colonists, their hours from 6 to 9 at work. Raiders come
    // (`aievent 27 0 0 103`, the fourth creature of the world); a colonist, selected, is ordered
    // to use the gun by a right click on it (the colonist that built it from its front, seen from
    // the camera, put behind it first). Manned, the gun fires its shells at the raider as it comes
    // near, and they land. (They land where the walking raider was: it was hurt by them only while
    // its walk was stuck.)
    [Fact]
    public void AMannedArtilleryGunShellsRaiders()
    {
        string output = player.Run(5000, string.Join("\n", Start().Concat(new[] {
            "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsDefense", "", "show UIBuildMenuPanelScript",
            "call UIItemSelectionSlotPanelScript#1.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose", Wait(500),
            "npc id", "call NpcMoveController#0.GetCurrentPosition", "aievent 27 0 0 103", Wait(20), "npc t 0 99 24 98", "npc t 1 100 24 98", Wait(3), "aim 99.5 24.5 98.5", "click 0", "",
            "aim 99.5 24.5 96.5", "click 1", "", "show UINpcActionJobSelectPanelScript", "call UINpcActionJobSelectPanelScript.ButtonActionJob 0", Wait(3400) })) + "\n");
        Assert.Contains("Built build_artillery at (99, 24, 96)", output);
        Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"colonist_job_artillery_use_command\"", output);
        Assert.Matches(@"Artillery build_artillery fired at .* \(Npc\) landing at", output);
    }

    // In a new game of a fixed world, a turret is placed from the build menu's defence tab beside
    // the start and built; a click on it opens its menu (the colonist that built it from its front,
    // seen from the camera, put behind it first), whose turret part turns its hostile animals off
    // (`ButtonActionTarget 3`). An attacking pack (`aievent 56 0 0`) and raiders
    // (`aievent 27 0 0 103`) come for the colonists, kept beside the turret: it fires at the raider
    // and never at the pack, and its bullets hurt the raider while it is still out of the
    // colonists' reach.
    [Fact]
    public void ATurretSetNotToShootHostileAnimalsLetsThePackPassAndFiresAtRaiders()
    {
        string output = player.Run(6000, string.Join("\n", Start().Concat(new[] {
            "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsDefense", "",
            "call UIItemSelectionSlotPanelScript#0.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose", Wait(500),
            "npc t 1 100 24 98", "", "aim 99.5 24.5 96.5", "click 0", "", "call UIBuildComponentTurretPanelScript.ButtonActionTarget 3", "", "show UIBuildComponentTurretPanelScript",
            "aievent 56 0 0", "aievent 27 0 0 103" })
            .Concat(Enumerable.Repeat(new[] { Wait(250), "npc t 0 99 24 98", "npc t 1 100 24 98", "npc t 2 98 24 98", "call NpcMoveController#3.GetCurrentPosition", "call NpcStatusController#3.GetHealthValue01" }, 16).SelectMany(l => l))) + "\n");
        Assert.Contains("Built build_turret at (99, 24, 96)", output);
        Assert.Contains("UIBuildComponentTurretPanelScript.textNpcsHostile: \"ON\"", output);
        Assert.Contains("UIBuildComponentTurretPanelScript.textAnimalsHostile: \"OFF\"", output);
        Assert.Matches(@"AIEvent started: Animal attack .*\(56\)", output);
        Assert.Matches(@"Turret build_turret fired at .* \(Npc\)", output);
        Assert.DoesNotMatch(@"Turret build_turret fired at .* \(Animal\)", output);
        // (the raider's distance from the colonists)
        Assert.True(FirstHurtAt(output, "GetCurrentPosition", 99f, 98f) > 4f);
    }

    // In a new game of a fixed world, a colonist, put by the console behind a bow it put down (seen
    // from the camera, so the click on the bow does not hit the colonist), selected by a click,
    // equips the bow (its order there) and goes on working. Put 11 blocks from a grazing herd animal,
    // its body goes with it: a click where it worked selects nobody. Set to watch and to shoot
    // animals (its panel's buttons), its arrows hurt the animal while it is still far off; once the
    // hurt animal stands beside it, the bow's close strikes hurt it again.
    [Fact]
    public void AColonistWithABowOnWatchShootsAnAnimalFromRange()
    {
        string output = player.Run(3700, string.Join("\n", Start().Concat(new[] { Wait(1200), "npc t 0 97 24 96", "item 131 1 97 24 95", Wait(5),
            "aim 97.5 24 96.5", "click 0", "", "aim 97.5 24 95.5", "click 1", "", "call UINpcActionJobSelectPanelScript.ButtonActionJob 1", Wait(300),
            "npc t 0 113 24 79", Wait(5), "aim 101.5 24 92.5", "click 0", "", "show UICreatureGEOverviewPanelScript",
            "aim 113.5 24 79.5", "click 0", "", "call UICreatureCSActionsPanelScript.ButtonActionSetWatchState null",
            "call UICreatureCSActionsPanelScript.ButtonActionShootAnimals null" })
            .Concat(Enumerable.Repeat(new[] { Wait(20), "call AnimalStatusController#0.GetAimMiddlePosition", "call AnimalStatusController#0.GetHealthValue01" }, 50).SelectMany(l => l))) + "\n");
        Assert.Contains("no UICreatureGEOverviewPanelScript #0 in the scene", output);
        // (the animal's distance from the colonist)
        Assert.True(FirstHurtAt(output, "GetAimMiddlePosition", 113.5f, 79.5f) > 4f);
        float[] beside = Samples(output, "GetAimMiddlePosition", 113.5f, 79.5f).Where(s => s.distance <= 1.5f).Select(s => s.health).ToArray();
        Assert.True(beside.Length > 0 && beside.Last() < beside.First(), string.Join(" ", beside));
    }

    // In a new game of a fixed world, a turret is placed from the build menu's defence tab beside
    // the start and built; raiders come (`aievent 27 0 0 103`, the fourth creature of the world,
    // gathering far off) and the turret, clicked (the colonist that built it from its front, seen
    // from the camera, put behind it first), is set not to shoot them (`ButtonActionTarget 1`).
    // Once the attack starts, the raider walks to the turret over the hills between (a step up that
    // its melee job's walk, remade at each attack check, never got over) and hits it: the turret's
    // health falls.
    [Fact]
    public void RaidersWalkToTheTurretAndHitIt()
    {
        string output = player.Run(5000, string.Join("\n", Start().Concat(new[] {
            "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsDefense", "",
            "call UIItemSelectionSlotPanelScript#0.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose", Wait(500),
            "aievent 27 0 0 103", "npc t 1 100 24 98", "aim 99.5 24.5 96.5", "click 0", "", "call UIBuildComponentTurretPanelScript.ButtonActionTarget 1" })
            .Concat(Enumerable.Repeat(new[] { Wait(300), "call BuildComponentStatusController#0.GetHealthValue01" }, 11).SelectMany(l => l))) + "\n");
        Assert.Contains("Built build_turret at (99, 24, 96)", output);
        Assert.Matches(@"AIEvent started: Raiders \(27\) ID 1", output);
        float[] health = Healths(output);
        Assert.Equal(1f, health[0]);
        Assert.True(health.Last() < 1f, string.Join(" ", health));
    }

    // In a new game of a fixed world, with medicine (item 120) put down beside the start, an
    // attacking pack (`aievent 56 0 0`) comes for the colonists and hurts the first (put by the
    // console a few blocks south of the start, the side the pack comes from); once the pack
    // has gone, it treats itself with the medicine: its health is whole again and the pile (a
    // click on it, its item panel) holds fewer. (Without the medicine it dies of its wounds.)
    [Fact]
    public void AColonistHurtByAPackTreatsItselfWithTheMedicineOnTheGround()
    {
        string output = player.Run(8000, string.Join("\n", Start().Concat(new[] { "item 120 20 97 24 94", "npc t 0 96 24 90", "aievent 56 0 0" })
            .Concat(Enumerable.Repeat(new[] { Wait(250), "call NpcStatusController#0.GetHealthValue01" }, 26).SelectMany(l => l))
            .Concat(new[] { "aim 97.5 24 94.5", "click 0", "", "show UIItemInfoMenuPanelScript" })) + "\n");
        float[] health = Healths(output);
        Assert.True(health.Min() < 0.5f && health.Last() == 1f, string.Join(" ", health));
        Assert.Contains("UIItemInfoMenuPanelScript.textTitle: \"item_medicine\"", output);
        Assert.True(int.Parse(Regex.Match(output, "UIItemInfoMenuPanelScript.textCountValue: \"(.*)\"").Groups[1].Value) < 20);
    }

    // In a new game of a fixed world with nothing built, raiders come (`aievent 27 0 0 103`, the
    // fourth creature of the world, gathering far off at the map's corner): with no building to
    // attack, the raider walks on the colonists once the attack starts and fights them there, until
    // it falls. Its club's blows hurt them.
    [Fact]
    public void RaidersWithNoBuildingToAttackComeForTheColonists()
    {
        string output = player.Run(6500, string.Join("\n", Start().Concat(new[] { "aievent 27 0 0 103" })
            .Concat(Enumerable.Repeat(new[] { Wait(250), "call NpcMoveController#3.GetCurrentPosition", "call NpcStatusController#0.GetHealthValue01",
                "call NpcStatusController#1.GetHealthValue01", "call NpcStatusController#2.GetHealthValue01" }, 21).SelectMany(l => l))) + "\n");
        Assert.Matches(@"AIEvent started: Raiders \(27\) ID 1", output);
        Assert.True(Healths(output).Min() < 1f, string.Join(" ", Healths(output)));
        float[] near = Regex.Matches(output, @"NpcMoveController\.GetCurrentPosition returned \((.*), (.*), (.*)\)")
            .Select(m => Math.Abs(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - 96f) + Math.Abs(float.Parse(m.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture) - 92f)).ToArray();
        Assert.True(near.First() > 100f && near.Last() < 25f, string.Join(" ", near));
        Assert.Contains("LogInfo: Raiders: completed", output);
    }

    // How far (x and z blocks) from the point a creature was, by the position call's answers each
    // followed by its health's, when its health was first seen below full; 0 when it never was.
    static float FirstHurtAt(string output, string call, float x, float z) => Samples(output, call, x, z).Where(s => s.health < 1f).Select(s => s.distance).FirstOrDefault();

    // Each place the call answered (its distance from x, z along the axes) with the health answered after it.
    static (float distance, float health)[] Samples(string output, string call, float x, float z) => Regex.Matches(output, call + @" returned \(([^,]*), [^,]*, ([^)]*)\).*?GetHealthValue01 returned (\S+)", RegexOptions.Singleline)
        .Select(m => (Math.Abs(Number(m.Groups[1].Value) - x) + Math.Abs(Number(m.Groups[2].Value) - z), Number(m.Groups[3].Value))).ToArray();

    // The health values the calls of GetHealthValue01 answered, in order.
    static float[] Healths(string output) => Regex.Matches(output, @"GetHealthValue01 returned (.*)").Select(m => Number(m.Groups[1].Value.Trim())).ToArray();

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // The README's new game in a fixed world (the random state set before it), the console open,
    // the colonists' hours from 6 to 9 at work and wood for building beside the start.
    static string[] Start() => new[] { Wait(200), "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234" }
        .Concat(Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(6, 3).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")))
        .Append("item 100 20 96 40 99").ToArray();
}
