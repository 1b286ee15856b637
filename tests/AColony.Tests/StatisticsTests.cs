using System.Text.RegularExpressions;
using Xunit;

// The top bar's world statistics in the started new game.
[Collection("Started game")]
public class StatisticsTests
{
    readonly StartedGame game;

    public StatisticsTests(StartedGame game) => this.game = game;

    // The statistics button opens the world statistics; while they are open they follow the game:
    // the total play time shown grows as the game runs on.
    [Fact]
    public void StatisticsButtonShowsThePlayTimeGrowing()
    {
        var lines = new string[183];
        lines[0] = "call UITopMainPanelScript.ButtonActionStatistics";
        lines[1] = "show UITopStatisticsWorldPanelScript";
        lines[182] = "show UITopStatisticsWorldPanelScript";
        string text = game.Play(200, lines);

        MatchCollection times = Regex.Matches(text, "\"Total play time\"\\s*\\n.*?\"(\\d\\d):(\\d\\d):(\\d\\d)\"");
        Assert.True(times.Count == 2, text);
        Assert.InRange(Seconds(times[1]) - Seconds(times[0]), 2, 4);
        Assert.Contains("\"Colonists:\"", text);
        game.Play(1, "call UITopMainPanelScript.ButtonActionStatistics");
    }

    static int Seconds(Match m) => int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 + int.Parse(m.Groups[3].Value);
}
