using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Wanderers in a world of their own (the player as a child process, ChildPlayer).
public class WandererTests
{
    // In a new game of a fixed world, wanderers come (the console's event 32) and reach the
    // colony; a colonist put beside the first one is sent to talk to it (QuestTests.Talk) and the
    // talk opens in the event panel. The wanderers' time (their event's four minutes) ends during
    // the talk: the group sends the visitor away, which ends the talk, and both wanderers walk to
    // the map's edge and leave it; none is left in the world.
    [Fact]
    public void AWandererSentAwayDuringATalkLeavesTheMap()
    {
        string start = string.Join("\n", "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600),
            "uc1234", "aievent 32 0", Wait(1800), "call NpcMoveController#3.GetCurrentPosition") + "\n";
        int job = 0;
        using (ChildPlayer player = new ChildPlayer())
        {
            string output = player.Run(20000, new string('\n', 200) + start, line =>
            {
                Match at = Regex.Match(line, @"NpcMoveController\.GetCurrentPosition returned \((.*), (.*), (.*)\)");
                if (at.Success)
                {
                    return string.Join("\n", QuestTests.Talk(at.Groups.Cast<Group>().Skip(1).Select(g => float.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray())) + "\n" + More;
                }
                // (the talk's order chosen where the order panel lists it)
                if (line.StartsWith("[player]   UINpcActionJobSelectPanelScript.textsJobs[]: "))
                {
                    if (!line.Contains("Talk to "))
                    {
                        job++;
                        return null;
                    }
                    return string.Join("\n", $"call UINpcActionJobSelectPanelScript.ButtonActionJob {job}", Wait(300), "show UIEventInfoPanelScript") + "\n" + More;
                }
                return !line.StartsWith("[player]   UIEventInfoPanelScript.textTitle: \"Talk - ") ? null
                    : string.Join("\n", Wait(16000), "npc id") + "\n";
            });
            Assert.Contains("AIEvent started: Talk - ", output);
            string after = output.Substring(output.IndexOf("UIEventInfoPanelScript.textTitle: \"Talk - "));
            Assert.Equal(2, Regex.Matches(after, " leaved the world").Count);
            Assert.DoesNotContain("[oid:102]", after.Substring(after.LastIndexOf("input: npc id")));
        }
    }
}
