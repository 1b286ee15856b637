using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// The settings pages and init.json across starts. The game's state is static and StartTests already
// starts it in this process, so each start here is the player (stubs/Player) as a child process. It
// runs in a folder of its own, which it takes for the repository (it holds src/AColony.csproj), so
// what it writes (run/init.json) stays there, apart from the repository's run/, and goes with it.
public class SettingsTests : IDisposable
{
    static readonly string Data = Path.Combine(FindRepo(), "data");
    readonly string folder = Path.Combine(Path.GetTempPath(), "acolony-settings-" + Guid.NewGuid().ToString("N"));
    readonly string init;

    public SettingsTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "src"));
        File.WriteAllText(Path.Combine(folder, "src", "AColony.csproj"), string.Empty);
        init = Path.Combine(folder, "run", "init.json");
    }

    public void Dispose() => Directory.Delete(folder, true);

    // A broken init.json is replaced by the defaults and the start still ends in the main menu.
    [Fact]
    public void CorruptInitIsReplacedByTheDefaults()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(init));
        File.WriteAllText(init, "{\"Language\": \"de\", \"SaveSettings\": {");

        string output = Start(200);
        Assert.Contains("MainManager.IS_MAIN_LOADED = True", output);
        Assert.Contains("init.json was corrupt", output);
        Assert.Equal("en", ItemLoader.LoadInit<ItemLoader.JsonInit>(init).Language);
    }

    // Runs the player for the frames, fed 200 frames of waiting (the start) and then the lines; gives
    // its output and its log.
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
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", Data, "--frames", frames.ToString() })
            info.ArgumentList.Add(a);
        using (Process p = Process.Start(info))
        {
            Task<string> output = p.StandardOutput.ReadToEndAsync(), log = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(new string('\n', 200) + string.Join("\n", lines) + "\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(120000)) p.Kill(true);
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
