using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Colonists' lives in worlds of their own (the player as a child process, ChildPlayer): skills
// that grow by work and unlock perks, traits, expectations, relationship moods, explored items.
public class ColonistLifeTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // A new game of a fixed world, its colonists at work all day and the console open.
    static readonly string Start = new string('\n', 200) + string.Join("\n", "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
        "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234")
        + "\n" + string.Join("\n", Enumerable.Range(0, 3).SelectMany(i => Enumerable.Range(0, 24).Select(h => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i} {h} WORK"))) + "\n";

    static string Wait(int frames) => new string('\n', frames - 1);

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
}
