using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// Two players on this machine: the player (stubs/Player) as a child process with --players 2, each game
// in a load context of its own and signed in to the Steam stand-in as its own user, in a folder of its
// own (see SettingsTests).
public class MultiplayerTests : IDisposable
{
    static readonly string Data = Path.Combine(FindRepo(), "data");
    readonly string folder = Path.Combine(Path.GetTempPath(), "acolony-multiplayer-" + Guid.NewGuid().ToString("N"));

    public MultiplayerTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "src"));
        File.WriteAllText(Path.Combine(folder, "src", "AColony.csproj"), string.Empty);
    }

    public void Dispose() => Directory.Delete(folder, true);

    // The host opens a new game's network panel and creates a lobby; alone there it waits (it does not
    // ready itself and leave the panel); it invites the second user from the panel's friends, who
    // accepts in the Steam overlay, joins as the host's client and sees the panel; both ready, the
    // host readies the new game and both create the world.
    [Fact]
    public void SecondPlayerJoinsTheHostsLobbyAndBothCreateTheWorld()
    {
        string output = Start(3000,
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
            "@2 call UINewGamePanelScript.ButtonActionReady");
        Assert.Contains("Connected as HOST_STEAM with owner id 0", output);
        Assert.Contains("[player] UINetworkPanelScript #0 (GameObject UINetworkPanelScript) shows", output);
        Assert.Contains("You invited Player 2 to the lobby", output);
        Assert.Contains("P2P connection accepted [client]", output);
        Assert.Contains("Connected as CLIENT_STEAM with owner id 1", output);
        Assert.Contains("[player 2] UINetworkPanelScript #0 (GameObject UINetworkPanelScript) shows", output);
        Assert.DoesNotContain("no handler for message", output);
        Assert.Equal(2, Regex.Matches(output, "Players in the world: 2").Count);
        Assert.Equal(2, Regex.Matches(output, "CreateWorld: WaitingForStart").Count);
    }

    static string Wait(int frames) => new string('\n', frames - 1);

    // Runs the two players for the frames, fed 200 frames of waiting (the start) and then the lines
    // ("@2 LINE" for the second player); gives their output and log.
    string Start(int frames, params string[] lines)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", Data, "--frames", frames.ToString(), "--players", "2" })
            info.ArgumentList.Add(a);
        using (Process p = Process.Start(info))
        {
            Task<string> output = p.StandardOutput.ReadToEndAsync(), log = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(new string('\n', 200) + string.Join("\n", lines) + "\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(300000)) p.Kill(true);
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output.Result + log.Result;
        }
    }

    static string FindRepo()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (File.Exists(Path.Combine(d.FullName, "src", "AColony.csproj"))) return d.FullName;
        }
        throw new DirectoryNotFoundException("no repository above " + AppContext.BaseDirectory);
    }
}
