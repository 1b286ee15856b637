using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Wanderers in a world of their own (the player as a child process, ChildPlayer).
public class WandererTests
{
    // In a new game of a fixed world, wanderers come (the console's event 32) and reach the
    // colony; a colonist put beside the first one is sent to talk to it (QuestTests.TalkToTheFirstWanderer) and the
    // talk opens in the event panel. The wanderers' time (their event's four minutes) ends during
    // the talk: the group sends the visitor away, which ends the talk, and both wanderers walk to
    // the map's edge and leave it; none is left in the world.
    [Fact]
    public void AWandererSentAwayDuringATalkLeavesTheMap()
    {
        string output = QuestTests.TalkToTheFirstWanderer(20000, new[] { Wait(1800) }, Wait(16000), "npc id");
        Assert.Contains("AIEvent started: Talk - ", output);
        string after = output.Substring(output.IndexOf("UIEventInfoPanelScript.textTitle: \"Talk - "));
        Assert.Equal(2, Regex.Matches(after, " leaved the world").Count);
        Assert.DoesNotContain("[oid:102]", after.Substring(after.LastIndexOf("input: npc id")));
    }
}
