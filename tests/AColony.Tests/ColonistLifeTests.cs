using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Colonists' lives in worlds of their own (the player as a child process, ChildPlayer): skills
// that grow by work and unlock perks, traits, expectations, relationship moods, explored items.
public class ColonistLifeTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // The colonists at work all day (the work panel's schedule).
    static readonly string WorkAllDay = string.Join("\n", Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(0, 24).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK")));

    // A new game of a fixed world, its colonists at work all day and the console open.
    static readonly string Start = new string('\n', 200) + string.Join("\n", "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234")
        + "\n" + WorkAllDay + "\n";

    // The lines fed once the colonists' ids are known: the last three objects the world's start made
    // (the next free id asked for after it).
    static Func<string, string> WithIds(Func<int[], string[]> lines) => line => !line.StartsWith("[player] NTIdentityManager.GetNTIdentityID_SERVER returned ") ? null
        : string.Join("\n", lines(Enumerable.Range(int.Parse(line.Split(' ').Last()) - 3, 3).ToArray())) + "\n";

    // The skills' values, as the console's `skill add ID SKILL 0` prints them.
    static string[] Read(int[] ids, params int[] skills) => ids.SelectMany(id => skills.Select(s => $"skill add {id} {s} 0")).Append("").ToArray();

    // The summed value of a skill over the colonists (each one's last print).
    static int Sum(string output, string skill) => Regex.Matches(output, @"Skill " + skill + @" of (\d+): (\d+) ").GroupBy(m => m.Groups[1].Value).Sum(g => int.Parse(g.Last().Groups[2].Value));

    // A wall built beside the start (its builder's construction, 90 or more before, passes level 1
    // and unlocks the construction perk of that level), trees, a rock and wild plants marked with
    // the terrain tools around it: forestry, mining, farming and construction rise by that work.
    [Fact]
    public void SkillsGrowByWorkAndAPerkUnlocksAtItsLevel()
    {
        int[] skills = { 1, 2, 3, 5 };
        string output = player.Run(8000, Start + "call NTIdentityManager.GetNTIdentityID_SERVER\n", WithIds(ids => ids.Select(id => $"skill add {id} 3 90").Concat(Read(ids, skills))
            .Concat(new[] { "item 100 20 96 40 99", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsConstruction", "",
                "call UIItemSelectionSlotPanelScript.ButtonActionItem", "aim 99.5 24 96.5", "press 0", "", "release 0", "", "call UIBuildMenuPanelScript.ButtonActionClose", "" })
            .Concat(new[] { 1, 2, 4 }.SelectMany(t => new[] { "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode " + t,
                "aim 90 24 87", "press 0", "", "aim 109 24 106", "release 0", "", "call ModeChangeManager.SetModeNull" }))
            .Append(Wait(6500)).Concat(Read(ids, skills)).ToArray()));
        string[] parts = output.Split("[player] input: item 100 20 96 40 99");
        Assert.Equal(2, parts.Length);
        Assert.Contains("Built build_wall at (99, 24, 96)", parts[1]);
        Assert.Matches(@"Skill attribute 1 of CONSTRUCTION of .*: True", parts[1]);
        foreach (string skill in new[] { "FORESTER", "MINER", "CONSTRUCTION", "FARMER" })
            Assert.True(Sum(output, skill) > Sum(parts[0], skill), skill + ": " + Sum(parts[0], skill) + " -> " + Sum(output, skill));
    }

    // The new game's colonists saved as a preset (the colonists page's pattern), and the first one's
    // traits in the file set to the pacifist's alone (a trait no new game draws), then a new game
    // with the preset loaded. Each colonist in turn put beside a sword and selected: its traits
    // show, and the pacifist's order to equip the sword is refused with its trait's name, the
    // others' not. Their hospital expectation shows unmet, and met once a bed built beside the
    // start is made a hospital bed.
    [Fact]
    public void APacifistRefusesToEquipAndAnExpectationIsMetByAHospitalBed()
    {
        string menu = new string('\n', 200) + string.Join("\n", "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "", "call UINewGameColonistsPanelScript.ButtonActionPattern {0}", "");
        player.Run(470, string.Format(menu, "false") + "\n" + string.Join("\n", "call TMP_InputField#0.set_text pacifist", "call UIMainSavePatternPanelScript.InputFieldSet",
            "call UIMainSavePatternPanelScript.ButtonActionSaveLoad", "") + "\n");
        string file = System.IO.Path.Combine(player.Folder, "run", "saves", "savepatterns", "pacifist.acpcol");
        string preset = SaveAndLoadManager.Decompress(System.IO.File.ReadAllBytes(file));
        System.IO.File.WriteAllBytes(file, SaveAndLoadManager.Compress(new Regex(@"""Traits"":\[[^\]]*\]").Replace(preset, @"""Traits"":[1,-1,-1]", 1)));

        string select = string.Join("\n", "npc t {0} 97 24 96", "", "aim 97.5 24 96.5", "click 0", "", "show UICreatureGEOverviewPanelScript",
            "uiclick UINpcExpectationValuePanelScript 0", "", "show UINpcExpectationInfoPanelScript", "aim 98.5 24 96.5", "click 1", "", "show UINpcActionJobSelectPanelScript", "key Escape", "npc t {0} 90 24 90", "");
        string output = player.Run(2400, string.Format(menu, "true") + "\n" + string.Join("\n", new[] { "call UIMainSavePatternSlotPanelScript.ButtonActionSelect",
            "call UIMainSavePatternPanelScript.ButtonActionSaveLoad", "", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234", WorkAllDay,
            "item 131 1 98 24 96", "item 100 20 96 40 99", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture", "", "call UIItemSelectionSlotPanelScript#0.ButtonActionItem", "aim 99.5 24 96.5", "click 0", "", "call UIBuildMenuPanelScript.ButtonActionClose" }
            .Concat(Enumerable.Range(0, 3).Select(i => string.Format(select, i))).Append(Wait(900)).Concat(new[] { "aim 99.5 24 96.5", "click 0", "", "call UIBuildComponentBedPanelScript.ButtonActionType 2", Wait(20),
            "key Escape", "", string.Format(select, 0) })) + "\n");
        Assert.Contains("Built build_bed at (99, 24, 96)", output);
        string[] colonists = output.Split("[player] input: npc t ").Skip(1).Where(c => !c.Substring(2).StartsWith("90")).ToArray();
        Assert.Equal(4, colonists.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i % 3 == 0, colonists[i].Contains("UINpcTraitValuePanelScript.textTitle: \"trait_pacifist\""));
            Assert.Equal(i % 3 == 0, colonists[i].Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"Equip (trait_pacifist)\""));
            Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"Equip", colonists[i]);
            Assert.Contains("UINpcExpectationInfoPanelScript.textTitle: \"expectation_hospital\"", colonists[i]);
            Assert.Contains("UINpcExpectationInfoPanelScript.textState: \"" + (i < 3 ? "-" : "+") + "\"", colonists[i]);
        }
    }

    // The first colonist selected (its panel's mood, the debug line): `sr love` makes it and the
    // second partners (their mood rises), `sr marriage` marries them (it rises again), `sr
    // breakup` ends it (it falls); partners again, the second's death lowers it by more than a
    // colonist's death alone (sm_colonist_died, -10): the partner's death.
    [Fact]
    public void RelationshipsGiveTheirMoods()
    {
        string show = "show UICreatureGEOverviewPanelScript";
        string output = player.Run(1300, Start + "call NTIdentityManager.GetNTIdentityID_SERVER\n", WithIds(ids => new[] { "npc t 0 97 24 96", "", "aim 97.5 24 96.5", "click 0", "", show,
            "sr love", "", show, "sr marriage", "", show, "sr breakup", "", show, "sr love", "", show, "kill " + ids[1], "", "", show, "" }));
        Assert.Contains("RelationShip BREAKUP", output);
        float[] moods = Regex.Matches(output, @"UICreatureGEOverviewPanelScript\.textDebug: "".*?\\nMood: (-?[\d.]+)\|").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(6, moods.Length);
        Assert.True(moods[1] > moods[0] && moods[2] > moods[1] && moods[3] < moods[2] && moods[5] < moods[4] - 10, string.Join(" ", moods));
    }

    // The fly's data locks the fly wing until explored: a stockpile made beside the start, its
    // menu's sections opened, lists the materials without it; once a pile of it lies in the world
    // (the console's item), the menu lists it.
    [Fact]
    public void AnItemAnAnimalLocksShowsInTheZoneFilterOnceExplored()
    {
        string output = player.Run(1300, Start + string.Join("\n", new[] { "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems",
            "aim 99.5 24 96.5", "press 0", "", "aim 100.5 24 97.5", "release 0", "", "call UIZoneMenuItemsPanelScript.ButtonActionClose", "", "aim 99.5 24 96.5", "click 0", "" }
            .Concat(Enumerable.Range(0, 6).Select(n => "uiclick UIZoneMenuItemDictionarySectionHead " + n))
            .Concat(new[] { "", "show UIZoneMenuItemsPanelScript", "item 190 1 96 24 96", "", "", "show UIZoneMenuItemsPanelScript", "" })) + "\n");
        string[] shown = output.Split("[player] input: show UIZoneMenuItemsPanelScript").Skip(1).ToArray();
        Assert.Equal(2, shown.Length);
        Assert.Contains("UIZoneMenuItemDictionaryEntry.textTitle: \"item_wood\"", shown[0]);
        Assert.DoesNotContain("\"item_fly_wing\"", shown[0]);
        Assert.Contains("UIZoneMenuItemDictionaryEntry.textTitle: \"item_fly_wing\"", shown[1]);
    }
}
