using System;
using Xunit;

// The tutorial across new games. Its progress is kept in init.json across games, so each start here
// is a child player (ChildPlayer) in a folder of its own, which
// starts with no tutorial progress.
public class TutorialTests : IDisposable
{
    readonly ChildPlayer player = new ChildPlayer();

    static readonly string[] NewGame =
    {
        "call UIMainPanelScript.ButtonActionNewGame", null,
        "call UINewGameScenarioPanelScript.SelectColonists 0",
        "call UINewGamePanelScript.ButtonActionDifficulty 2",
        "call UINewGamePanelScript.InputFieldActionColonyName \"New Hope\"",
        "call UINewGamePanelScript.ButtonActionReady",
    };

    public void Dispose() => player.Dispose();

    // The first game opens the tutorial on its first page; a science field researched (the console's
    // "science all") triggers the section that names it, and the tutorial opens on that page.
    [Fact]
    public void ResearchedFieldOpensItsTutorialPage()
    {
        string output = StartNewGame(3200, 2600, "show UITopTutorialPanelScript", "uc1234", "science all", "", "show UITopTutorialPanelScript");
        int start = output.IndexOf("UITopTutorialPanelScript.textTitle: \"Welcome\"");
        Assert.True(start >= 0, output);
        Assert.Contains("textPageNumber: \"1 / 2\"", output.Substring(start));
        int research = output.IndexOf("UITopTutorialPanelScript.textTitle: \"Research\"");
        Assert.True(research > start, output);
        Assert.Contains("textPage: \"A field was researched: new things can be built.\"", output.Substring(research));
    }

    // A section paged to its last page is read; the next start still shows it read.
    [Fact]
    public void PageMarkedReadStaysReadAtTheNextStart()
    {
        string first = StartNewGame(3900, 2600, "show UITopTutorialPanelScript", "call UITopTutorialPanelScript.ButtonActionNextPage", "show UITopTutorialPanelScript");
        Assert.Contains("textRead: \"New\"", first);
        Assert.Contains("textPageNumber: \"2 / 2\"", first);
        Assert.Contains("Settings saved", first.Substring(first.IndexOf("ButtonActionNextPage")));

        string second = StartNewGame(3100, 2600, "show UITopTutorialPanelScript");
        int shown = second.IndexOf("UITopTutorialPanelScript.textTitle: \"Welcome\"");
        Assert.True(shown >= 0, second);
        Assert.Contains("textRead: \"Read\"", second.Substring(shown));
    }

    // Runs the player for the frames: 200 frames of waiting (the start), the new-game buttons with
    // 250 frames after the first, waiting frames of the world's creation, then the lines (an empty
    // one is a frame of waiting); gives its output and its log.
    string StartNewGame(int frames, int wait, params string[] lines)
    {
        string input = new string('\n', 200);
        foreach (string line in NewGame) input += line == null ? new string('\n', 250) : line + "\n";
        return player.Run(frames, input + new string('\n', wait) + string.Join("\n", lines) + "\n");
    }
}
