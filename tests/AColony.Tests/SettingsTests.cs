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

    // From the main menu's settings: the language (DE in the drop-down), the UI layout (Normal), the
    // music volume and the autosave interval (off). Each applies at once and is written to
    // init.json; the next start comes up with them.
    [Fact]
    public void SettingsChangedOnThePagesAreKeptForTheNextStart()
    {
        string first = Start(420,
            "call UIMainPanelScript.ButtonActionSettings",
            "call UIDropDownPanelScript.ButtonActionSelect 1",
            "call LanguageManager.GetEntry ui_time_title_day",
            "call UIMainSettingsPanelScript.ButtonActionUILayout 0",
            "call UITopSettingsGeneralPanelScript.SliderActionVolumeMusic 0.25",
            "call AudioManager.GetMusicVolume",
            "call UITopSettingsGeneralPanelScript.ButtonActionAutoSave 3");
        Assert.Contains("LanguageManager.GetEntry returned Tag", first);
        Assert.Contains("AudioManager.GetMusicVolume returned 0.25", first);
        Assert.Contains("Settings saved", first);

        string second = Start(220,
            "call LanguageManager.GetEntry ui_time_title_day",
            "call AudioManager.GetMusicVolume");
        Assert.Contains("MainManager.IS_MAIN_LOADED = True", second);
        Assert.Contains("LanguageManager.GetEntry returned Tag", second);
        Assert.Contains("AudioManager.GetMusicVolume returned 0.25", second);
        Assert.Contains("UILayout settet to: Normal", second);
        // The start writes init.json again from what it loaded.
        ItemLoader.JsonInit j = ItemLoader.LoadInit<ItemLoader.JsonInit>(init);
        Assert.Equal("de", j.Language);
        Assert.Equal(0, j.SaveSettings.UILayout);
        Assert.Equal(0.25f, j.SaveSettings.AUDIO_MUSIC);
        Assert.Equal(Settings.AUTOSAVEMODE.OFF, j.SaveSettings.AutoSaveMode);
    }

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
