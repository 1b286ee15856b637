using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static ChildPlayer;

// Two players on this machine: the player (stubs/Player) as a child process with --players 2, each game
// in a load context of its own and signed in to the Steam stand-in as its own user, in a folder of its
// own (ChildPlayer).
public class MultiplayerTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    public void Dispose() => player.Dispose();

    // In a fixed world, the host opens a new game's network panel and creates a lobby; alone there it waits (it does not
    // ready itself and leave the panel); it invites the second user from the panel's friends, who
    // accepts in the Steam overlay, joins as the host's client and sees the panel; both ready, the
    // host readies the new game and both create the world, the same on both; the client clicks its own
    // colonists where they stand and orders them by a right click to the ground beside, where they go on
    // both; an item spawn on the host and one ordered from the client's console are seen on both; the
    // control panel lists both players on both, and a ping of either is shown to both; the weather set
    // (at once or in front of the plan), blueprints placed and torn down and a wall built on the host
    // are the client's too; trees marked to be cut on the host and by the client's order are marked on
    // both, as two colonists made partners on the host (the console's sr love); the client leaves to
    // the main menu and the host is told.
    [Fact]
    public void SecondPlayerJoinsTheHostsLobbyAndBothCreateTheWorld()
    {
        string output = Start(8100,
            "call Random.InitState 424242",
            string.Join("\n", NewWorld),
            // the client's colonists stand by its start, at the left of the middle of its view, until they wander off
            string.Join("\n", new[] { 0, 30, 60, -30 }.SelectMany(y => new[] { -40, -80, -120 }.Select(x =>
                $"@2 mouse {960 + x} {540 + y}\n@2 click 0\n@2 mouse 1300 540\n@2 click 1\n@2 call UINpcActionJobSelectPanelScript.ButtonActionJob 0"))),
            Wait(500),
            "@2 mouse 1300 540",
            "@2 click 0",
            "",
            "@2 show UICreatureGEOverviewPanelScript",
            string.Join("\n", Enumerable.Range(3, 3).Select(i => $"call NpcMoveController#{i}.GetCurrentPosition\n@2 call NpcMoveController#{i}.GetCurrentPosition")),
            Wait(340),
            "call NTIdentityManager.GetNTIdentityID_SERVER",
            "@2 call NTIdentityManager.GetNTIdentityID_SERVER",
            "call NTTimeManager.get_TimeAndDateString",
            "@2 call NTTimeManager.get_TimeAndDateString",
            "uc1234",
            "item 100 120 96 40 96",
            Wait(20),
            "call NTIdentityManager.GetNTIdentityID_SERVER",
            "@2 call NTIdentityManager.GetNTIdentityID_SERVER",
            "@2 uc1234",
            "@2 item 100 70 96 40 96",
            Wait(20),
            "call NTIdentityManager.GetNTIdentityID_SERVER",
            "@2 call NTIdentityManager.GetNTIdentityID_SERVER",
            "call UIMPControlPanelScript.ReInit",
            "show UIMPControlPanelScript",
            "@2 call UIMPControlPanelScript.ReInit",
            "@2 show UIMPControlPanelScript",
            "call UIMPControlPanelScript.ButtonActionPing 1",
            "mouse 960 400",
            "click 0",
            "@2 call UIMPControlPanelScript.ButtonActionPing 2",
            "@2 mouse 960 400",
            "@2 click 0",
            Wait(5),
            "weather direct 1",
            Wait(5),
            "@2 call Weather.get_name",
            "weather direct 0",
            Wait(5),
            "@2 call Weather.get_name",
            "weather 1",
            Wait(5),
            "@2 call Weather.get_name",
            "weather 0",
            Wait(5),
            "@2 call Weather.get_name",
            string.Join("\n", Enumerable.Range(0, 12).Select(i => $"call UITopWorkPanelScript.ButtonActionScheduleHour {i / 4} {6 + i % 4} WORK")),
            "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsConstruction",
            "call UIItemSelectionSlotPanelScript.ButtonActionItem",
            // (a row of the random world may be refused: two more rows below and above)
            string.Join("\n", new[] { 400, 460, 340 }.Select(y => $"mouse 560 {y}\npress 0\nmouse 1360 {y}\nrelease 0\n")),
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsPower",
            "call UIItemSelectionSlotPanelScript#3.ButtonActionItem",
            "mouse 960 300",
            "click 0",
            "",
            "call UIBuildMenuPanelScript.ButtonActionDestroyBuildComponent",
            "call UIBuildMenuPanelScript.ButtonActionDestroyModeBlocks",
            "mouse 540 400",
            "press 0",
            "mouse 700 400",
            "release 0",
            "",
            "call UIBuildMenuPanelScript.ButtonActionClose",
            Wait(5),
            string.Join("\n", Enumerable.Range(0, 60).Select(i => (i < 30 ? "" : "@2 ") + $"call BuildComponentPreWall#{i % 30}.get_name")),
            "item 100 40 96 40 96",
            Wait(4500),
            MarkTrees("", false),
            MarkTrees("", true),
            MarkTrees("@2 ", false),
            MarkTrees("@2 ", true),
            MarkTrees("@2 ", false),
            "sr love",
            Wait(5),
            "@2 sr breakup",
            "sr breakup",
            Wait(5),
            "@2 call UITopSettingsPanelScript.ButtonActionExitToMainMenu",
            Wait(100),
            "show UINetworkConnectInfoPanelScript");
        Assert.Contains("Connected as HOST_STEAM with owner id 0", output);
        Assert.Contains("[player] UINetworkPanelScript #0 (GameObject UINetworkPanelScript) shows", output);
        Assert.Contains("You invited Player 2 to the lobby", output);
        Assert.Contains("P2P connection accepted [client]", output);
        Assert.Contains("Connected as CLIENT_STEAM with owner id 1", output);
        Assert.Contains("[player 2] UINetworkPanelScript #0 (GameObject UINetworkPanelScript) shows", output);
        Assert.DoesNotContain("no handler for message", output);
        Assert.Equal(2, Regex.Matches(output, "Players in the world: 2").Count);
        Assert.Equal(2, Regex.Matches(output, "CreateWorld: WaitingForStart").Count);
        // the client holds the host's world: the same objects under the same ids, the same clock;
        // wood spawned on the host (three piles) and ordered from the client (two) lies on both
        var ids = Said(output, "player", "NTIdentityManager.GetNTIdentityID_SERVER returned");
        Assert.Equal(ids, Said(output, "player 2", "NTIdentityManager.GetNTIdentityID_SERVER returned"));
        Assert.Equal(new[] { 3, 2 }, new[] { int.Parse(ids[1]) - int.Parse(ids[0]), int.Parse(ids[2]) - int.Parse(ids[1]) });
        Assert.Equal(Said(output, "player", "NTTimeManager.get_TimeAndDateString returned"), Said(output, "player 2", "NTTimeManager.get_TimeAndDateString returned"));
        Assert.Contains("0 script exceptions", Said(output, "player 2", "ran")[0]);
        // the client's own colonists, clicked where they stand, are sent by its right click to the ground
        // beside: one stands there on the client, and the host has them where the client has them
        Assert.Contains("[player 2] UICreatureGEOverviewPanelScript #0 (GameObject UICreatureGEOverviewPanelScript) shows", output);
        // (within half a block: one may still step about when they are asked)
        var stands = Said(output, "player 2", "NpcMoveController.GetCurrentPosition returned").Select(Position).ToArray();
        var hostStands = Said(output, "player", "NpcMoveController.GetCurrentPosition returned").Select(Position).ToArray();
        Assert.Equal(3, stands.Length);
        Assert.All(stands.Zip(hostStands), s => Assert.True(Vector3.Distance(s.First, s.Second) < 0.5f, s.ToString()));
        Assert.Equal(new[] { "\"Player 1\"", "\"Player 2\"", "\"-\"", "\"-\"" }, Said(output, "player", "  UIMPPlayerSlot.TextPlayerName:"));
        Assert.Equal(Said(output, "player", "  UIMPPlayerSlot.TextPlayerName:"), Said(output, "player 2", "  UIMPPlayerSlot.TextPlayerName:"));
        // an attack ping of the host and a defend ping of the client are shown to both
        Assert.Equal(2, Regex.Matches(output, @"Ping ATTACK of Player 1 at \(").Count);
        Assert.Equal(2, Regex.Matches(output, @"Ping DEFEND of Player 2 at \(").Count);
        // the weather set on the host (rain, then sun), at once and then put in front of the plan, is
        // the client's; the wall's blueprints placed and a power cable's on the host lie on the client
        // too, those torn down there go on both, and a wall the host's colonists built stands on both
        Assert.Equal(new[] { "weather_rain(Clone)", "weather_sunny(Clone)", "weather_rain(Clone)", "weather_sunny(Clone)" }, Said(output, "player 2", "Weather.get_name returned"));
        // (the unlocked console carries out each weather line once: rain at once, then in front of the plan)
        Assert.Equal(2, Regex.Matches(output, @"Weather settet to: ID: 1 \|").Count);
        var placed = Regex.Matches(output, @"Blueprint (build_wall|build_power_cable) placed at .*").GroupBy(m => m.Value);
        Assert.Equal(new[] { "build_power_cable", "build_wall" }, placed.Select(p => p.First().Groups[1].Value).Distinct().OrderBy(k => k));
        Assert.All(placed, p => Assert.Equal(2, p.Count()));
        // the wall's blueprints dragged over in the tear-down mode are gone on both
        Assert.Equal(Said(output, "player", "BuildComponentPreWall.get_name returned"), Said(output, "player 2", "BuildComponentPreWall.get_name returned"));
        // (in some random worlds the host's colonists build none in the time)
        var built = Regex.Matches(output, @"Built build_wall at (.*)").GroupBy(m => m.Groups[1].Value).ToList();
        Assert.True(built.Count == 0 || built.Any(b => b.Count() == 2), string.Join(", ", built.Select(b => b.Key + " x" + b.Count())));
        // the trees marked with the cut-tree tool on the host, and by the client's order to the host,
        // are marked on both under the same job; the client's marks taken back (X) go on both, so
        // its next drag marks its trees again with new jobs
        var marks = Regex.Matches(output, @"TerrainJobCutTree (\d+) of owner (\d) marks (\d+)").GroupBy(m => m.Value).ToList();
        Assert.All(marks, m => Assert.Equal(2, m.Count()));
        Assert.Contains(marks, m => m.First().Groups[2].Value == "0");
        Assert.All(marks.Where(m => m.First().Groups[2].Value == "1").GroupBy(m => m.First().Groups[3].Value), t => Assert.Equal(2, t.Count()));
        // the host's first two colonists made partners there are partners on the client: the
        // client's own console breaks them up (logged, as the host's break-up after it)
        Assert.Single(Regex.Matches(output, @"RelationShip PARTNER: "));
        Assert.Equal(2, Regex.Matches(output, @"RelationShip BREAKUP: ").Count);
        Assert.Contains("[player]   UINetworkConnectInfoPanelScript.textMsg: \"ui_network_connectinfo_msg_disconnect_ingame\"", output);
    }

    // The client chooses the workbench in its build menu and clicks the ground: its order goes to the
    // host, which places the blueprint under the client's owner id and sends it to both games; a second
    // click on the block it holds is refused on the host, as the host's own would be.
    [Fact]
    public void ClientsBlueprintIsPlacedOnBothGames()
    {
        string output = Start(1300,
            "call Random.InitState 424242",
            string.Join("\n", NewWorld),
            "@2 call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "@2 call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "@2 call UIItemSelectionSlotPanelScript.ButtonActionItem",
            "@2 aim 86.5 25 93.5",
            "@2 click 0",
            Wait(5),
            "@2 click 0",
            Wait(5));
        Assert.Equal(2, Regex.Matches(output, @"Blueprint build_craft_workbench placed at \(86, 25, 93\) of owner 1").Count);
        Assert.Single(Regex.Matches(output, @"Build refused: build_craft_workbench at \(86, 25, 93\) is blocked"));
    }

    // The host creates a lobby, invites the second user, who accepts; both ready and create the world.
    internal static readonly string[] NewWorld =
    {
        "call UIMainPanelScript.ButtonActionNewGame",
        "call UINetworkSteamPanelScript.ButtonActionCreateLobby",
        Wait(300),
        "show UINetworkPanelScript",
        "uiclick UIButton 3",
        Wait(20),
        "@2 steam accept 0",
        Wait(100),
        "@2 show UINetworkPanelScript",
        "call UINetworkReadyPanelScript.ButtonActionReady",
        "@2 call UINetworkReadyPanelScript.ButtonActionReady",
        Wait(300),
        "call UINewGameScenarioPanelScript.SelectColonists 0",
        "call UINewGamePanelScript.ButtonActionReady",
        "@2 call UINewGamePanelScript.ButtonActionReady",
        Wait(300)
    };

    // A mood the host's console adds (sm add) to every colonist, the world's last six objects at its
    // start, is theirs on the client too: the mood in a colonist's panel on the client rises by it.
    [Fact]
    public void MoodAddedOnTheHostIsTheClientsToo()
    {
        string panels = string.Join("\n", Enumerable.Range(0, 5).Select(i => $"@2 mouse {880 + 40 * i} 540\n@2 click 0\n\n@2 show UICreatureGEOverviewPanelScript")) + "\n";
        string output = player.Run(1500, new string('\n', 200) + string.Join("\n", NewWorld) + "\nuc1234\ncall NTIdentityManager.GetNTIdentityID_SERVER\n" + panels,
            line => !line.StartsWith("[player] NTIdentityManager.GetNTIdentityID_SERVER returned ") ? null
                : string.Join("\n", Enumerable.Range(1, 6).Select(k => $"sm add {int.Parse(line.Split(' ').Last()) - k} 300")) + Wait(10) + "\n" + panels,
            "--players", "2");
        int at = output.IndexOf("[player] input: sm add");
        Assert.True(at > 0, "no sm add");
        Assert.Equal(6, Regex.Matches(output, "Playercommand executed").Count);
        var before = Moods(output.Substring(0, at));
        Assert.Contains(Moods(output.Substring(at)), m => before.Any(b => b.Age == m.Age && m.Mood > b.Mood));
    }

    // The client's colonist panels: the age and mood of each shown.
    static (string Age, int Mood)[] Moods(string output) =>
        Regex.Matches(output, @"^\[player 2\]   UICreatureGEOverviewPanelScript\.textDebug: "".*?Mood: (-?\d+)\|(?:.*\n)*?\[player 2\]   UICreatureGEOverviewPanelScript\.textAge: ""(.*?)""", RegexOptions.Multiline)
            .Select(m => (m.Groups[2].Value, int.Parse(m.Groups[1].Value))).ToArray();

    // A drag of the cut-tree tool over the view of the player (who: "" the host, "@2 " the client), X held at its end with unmark.
    static string MarkTrees(string who, bool unmark) => string.Join("\n", new[] { "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu",
        "call UITerrainJobMenuPanelScript.ButtonActionMode 1", "mouse 100 100", "press 0", "mouse 1800 1000", unmark ? "press X" : null, "release 0", "",
        unmark ? "release X" : null, "call ModeChangeManager.SetModeNull" }.Where(l => l != null).Select(l => l == "" ? l : who + l)) + Wait(20);

    // A third user invited to the host's lobby of two finds it full; answering the invite again
    // tries to enter it again.
    [Fact]
    public void AThirdPlayerFindsTheLobbyFullAndMayAnswerAgain()
    {
        string output = player.Run(600, new string('\n', 200) + string.Join("\n", "call UIMainPanelScript.ButtonActionNewGame", "call UINetworkSteamPanelScript.ButtonActionCreateLobby",
            Wait(30), "uiclick UIButton 3", "uiclick UIButton 4", "@2 steam accept 0", Wait(60), "@3 steam accept 0", Wait(60), "@3 steam accept 0", Wait(60)) + "\n", "--players", "3");
        Assert.Equal(2, Regex.Matches(output, "Failed to enter lobby: k_EChatRoomEnterResponseFull").Count);
        Assert.DoesNotContain("You are already in the lobby", output);
    }

    static Vector3 Position(string said)
    {
        float[] p = said.Trim('(', ')').Split(", ").Select(f => float.Parse(f, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(p[0], p[1], p[2]);
    }

    // What the player said after each "[PLAYER] WHAT ", the rest of its line.
    static string[] Said(string output, string player, string what) =>
        Regex.Matches(output, @"^\[" + player + @"\] " + Regex.Escape(what) + " (.*?)\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    // Runs the two players for the frames, fed 200 frames of waiting (the start) and then the lines
    // ("@2 LINE" for the second player); gives their output and log.
    string Start(int frames, params string[] lines) =>
        player.Run(frames, new string('\n', 200) + string.Join("\n", lines) + "\n", "--players", "2");
}
