using System;
using System.IO;
using Xunit;

// The settings pages and init.json across starts: each start is a child player of its own, whose
// run/init.json stays in its folder.
public class SettingsTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();
    readonly string init;

    public SettingsTests()
    {
        init = Path.Combine(player.Folder, "run", "init.json");
    }

    public void Dispose() => player.Dispose();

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

        string output = Start(300);
        Assert.Contains("MainManager.IS_MAIN_LOADED = True", output);
        Assert.Contains("init.json was corrupt", output);
        Assert.Equal("en", ItemLoader.LoadInit<ItemLoader.JsonInit>(init).Language);
    }

    // Runs the player for the frames, fed 200 frames of waiting (the start) and then the lines; gives
    // its output and its log.
    string Start(int frames, params string[] lines) => player.Run(frames, new string('\n', 200) + string.Join("\n", lines) + "\n");
}
