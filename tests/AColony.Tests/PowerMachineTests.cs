using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// The power tab's generators of their own kind and the machines, each in a world of its own (the
// player as a child process, ChildPlayer): a fixed world (the random state set before the new game),
// its three colonists at work from 6 to 12 with wood beside the start; the build menu's power tab
// lists its items, whose slots are found by their titles.
public class PowerMachineTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    static readonly string[] NewGame = { "call UIMainPanelScript.ButtonActionNewGame", Wait(250), "call UINewGameScenarioPanelScript.SelectColonists 0",
        "call UINewGamePanelScript.ButtonActionReady", Wait(600) };

    // The start (the new game's lines, for each player: "" the host, "@2 " the client), the build
    // menu's tab (the power tab unless told) opened and its titles shown; then the lines, given the slot of a title.
    string Play(int frames, Func<Func<string, int>, IEnumerable<string>> lines, string[] newGame = null, string tab = "Power", params string[] players)
    {
        players = players.Length == 0 ? new[] { "" } : players;
        string start = string.Join("\n", new[] { "call UnityEngine.Random.InitState 7" }.Concat(newGame ?? NewGame).Concat(players.SelectMany(who => new[] { "uc1234",
            string.Join("\n", Enumerable.Range(0, 21).Select(i => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i / 7} {6 + i % 7} WORK")),
            "item 100 20 93 40 99", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponents" + tab }
            .Select(l => string.Join("\n", l.Split('\n').Select(p => who + p))))).Concat(new[] { "", "show UIBuildMenuTabGeneralPanelScript", "call NTTimeManager.get_TimeAndDateString" })) + "\n";
        var titles = new List<string>();
        return player.Run(frames, new string('\n', 200) + start, line =>
        {
            if (line.StartsWith("[player]   UIItemSelectionSlotPanelScript.textTitle: ")) titles.Add(line.Split('"')[1]);
            return line.Contains("get_TimeAndDateString returned") ? string.Join("\n", lines(t => titles.IndexOf(t))) + "\n" : null;
        }, players.Length > 1 ? new[] { "--players", "2" } : new string[0]);
    }

    static IEnumerable<string> Place(int slot, int x, string who = "") => new[] { $"call UIItemSelectionSlotPanelScript#{slot}.ButtonActionItem", $"aim {x}.5 24 96.5", "click 0", "" }
        .Select(l => l == "" ? l : who + l);

    // A cable from (97, 24, 96) to (101, 24, 96), the generator on its first block and a lamp on its
    // last, placed from the power tab.
    static IEnumerable<string> Line(Func<string, int> slot, string generator) => Enumerable.Range(97, 5).SelectMany(x => Place(slot("build_power_cable"), x))
        .Concat(Place(slot(generator), 97)).Concat(Place(slot("build_power_lamp"), 101)).Append("call UIBuildMenuPanelScript.ButtonActionClose");

    // The console's `power` every 400 frames while the colonists build the line and after.
    static IEnumerable<string> Watch(int times) => Enumerable.Repeat(Wait(400) + "\npower", times);

    // What it said of the line's system once the generator and the lamp stood on it.
    static float[] Producing(string output) => Regex.Matches(output, @"PowerSystem \d+ on: \w+ cables: 5 components: 2 producing: ([-\d.E]+) required: 4")
        .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();

    // Built in the morning (from 6:10), the solar generator gives its 10 units by the sun's height:
    // a part of them, more as the sun rises.
    [Fact]
    public void ASolarGeneratorProducesByTheTimeOfDay()
    {
        string output = Play(5400, slot => Line(slot, "build_power_solar_generator").Concat(Watch(10)));
        Assert.Contains("Built build_power_solar_generator at (97, 24, 96)", output);
        Assert.Contains("Built build_power_lamp at (101, 24, 96)", output);
        float[] producing = Producing(output);
        Assert.True(producing.Length >= 2 && 0 < producing[0] && producing[0] < producing[^1] && producing[^1] < 10, output);
    }

    // The wind turbine on the line gives its 10 units.
    [Fact]
    public void AWindTurbinePowersALamp()
    {
        string output = Play(5400, slot => Line(slot, "build_power_wind_turbine").Concat(Watch(10)));
        Assert.Contains("Built build_power_wind_turbine at (97, 24, 96)", output);
        Assert.Contains("Built build_power_lamp at (101, 24, 96)", output);
        Assert.NotEmpty(Producing(output));
        Assert.All(Producing(output), p => Assert.Equal(10f, p));
    }

    // In the two-player run the host lays a cable on (97, 24, 96) and (98, 24, 96) with a connector
    // on the second, the client one on (99, 24, 96): cables of two owners form one system only
    // through a connector, and once all are built the three are one system on both games.
    [Fact]
    public void AConnectorJoinsTheTwoPlayersSystems()
    {
        string output = Play(4200, slot => Place(slot("build_power_cable"), 97).Concat(Place(slot("build_power_mpconnector"), 98)).Concat(Place(slot("build_power_cable"), 98))
            .Concat(Place(slot("build_power_cable"), 99, "@2 ")).Append("call UIBuildMenuPanelScript.ButtonActionClose").Append("@2 call UIBuildMenuPanelScript.ButtonActionClose")
            .Concat(Watch(6)).Concat(Enumerable.Repeat("@2 power", 1)), MultiplayerTests.NewWorld, "Power", "", "@2 ");
        Assert.Equal(2, Regex.Matches(output, @"Built build_power_mpconnector at \(98, 24, 96\)").Count);
        Assert.Equal(2, Regex.Matches(output, @"Built build_power_cable at \(99, 24, 96\)").Count);
        string[] systems = Regex.Matches(output, @"PowerSystem \d+ on: \w+ cables: (\d+)").Select(m => m.Groups[1].Value).ToArray();
        Assert.Contains("3", systems);
        Assert.Equal("3", systems.Last());
    }

    // The craft tab's burner (stone burnt into iron, wood its fuel) built, the player's burn job of
    // three pieces given to it (it has no panel of its own): a colonist fills it with wood, carries
    // the stone in and works it, and it makes the three, which finishes the job.
    [Fact]
    public void ABurnerFilledWithFuelProducesItsBurnJob()
    {
        string output = Play(6000, slot => Place(slot("build_machine_burner"), 99).Concat(new[] { "call UIBuildMenuPanelScript.ButtonActionClose", Wait(1500),
            "call BuildComponentResourceBurner.SendAddRBJob 101 102 3" }), tab: "CraftTables");
        Assert.Contains("Built build_machine_burner at (99, 24, 96)", output);
        Assert.Contains("Burner build_machine_burner produced item 102: 3 of 10", output);
        Assert.Contains("Burn job 0 of build_machine_burner finished", output);
    }
}
