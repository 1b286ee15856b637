using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ChildPlayer;

// Quests, in worlds of their own (the player as a child process, ChildPlayer): a visitor offers a
// quest in the talk's event panel, and the taken quest ends with it.
public class QuestTests
{
    // In a new game of a fixed world, wanderers come (the console's event 32); their first one
    // offers a quest (the player says which npc and where it stands). A colonist put beside it is
    // sent to talk to it (a click on the colonist, a right click on the visitor, its talk order):
    // the talk's event panel offers the task, whose answer takes the quest, and the quest's event
    // opens. Met (10 wood on a stockpile dragged with the zone menu), the wood leaves the stockpile
    // and the reward, 50 coins, comes onto it; in a second world the quest is not met and times
    // out when its two hours are over.
    [Fact]
    public void AVisitorsQuestIsTakenAndMetForItsRewardOrTimesOut()
    {
        string met = Play(1900, "goto 101 24 96", Wait(3), "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu",
            "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems", "aim 100.5 24 96.5", "press 0", "", "aim 102.5 24 96.5", "release 0", "",
            "call UIZoneMenuItemsPanelScript.ButtonActionClose", "item 100 10 100 24 96", Wait(30),
            "call TerrainZoneItems.GetCountOfItemValuesTotal 100 0", "call TerrainZoneItems.GetCountOfItemValuesTotal 256 0");
        Assert.Contains("UIEventInfoOptionSlotPanelScript.textTitle: \"Do you have a task for us?\"", met);
        Assert.Contains("AIEvent started: Quest - Wood for the wanderers (60)", met);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"Quest - Wood for the wanderers\"", met);
        Assert.Contains("LogInfo: Quest - Wood for the wanderers: completed", met);
        Assert.Equal(new[] { "0", "50" }, Regex.Matches(met, @"GetCountOfItemValuesTotal returned (\d+)").Select(m => m.Groups[1].Value));

        string unmet = Play(9300, Wait(7400), "call AIQuestManager.GetActiveAIQuestControllers");
        Assert.Contains("AIEvent started: Quest - Wood for the wanderers (60)", unmet);
        Assert.Contains("LogInfo: Quest - Wood for the wanderers: timed out", unmet);
        Assert.DoesNotContain("Wood for the wanderers: completed", unmet);
        Assert.Contains("AIQuestManager.GetActiveAIQuestControllers returned 0", unmet);
    }

    // The start, the wanderers and the talk in which the quest is taken, then the lines after.
    static string Play(int frames, params string[] after)
    {
        string output = TalkToTheFirstWanderer(frames, new[] { Wait(5), "call NpcQuestController#3.IsHaveQuest" },
            new[] { "call UIEventInfoOptionSlotPanelScript#1.ButtonActionSelect", Wait(5), "show UIEventInfoPanelScript" }.Concat(after).ToArray());
        Assert.Matches(@"(?m)^\[player\] NpcQuestController\.IsHaveQuest returned True\r?$", output);
        return output;
    }

    // A new game of a fixed world and its wanderers (the console's event 32); after the lines
    // before, the first colonist is sent to talk to the first wanderer where it stands (Talk, its
    // talk order chosen where the order panel lists it) and the talk's event panel is shown, then
    // the lines after.
    internal static string TalkToTheFirstWanderer(int frames, string[] before, params string[] after)
    {
        string start = string.Join("\n", new[] { "call UnityEngine.Random.InitState 7", "call UIMainPanelScript.ButtonActionNewGame", Wait(250),
            "call UINewGameScenarioPanelScript.SelectColonists 0", "call UINewGamePanelScript.ButtonActionReady", Wait(600), "uc1234", "aievent 32 0" }
            .Concat(before).Append("call NpcMoveController#3.GetCurrentPosition")) + "\n";
        int job = 0;
        using (ChildPlayer player = new ChildPlayer())
        {
            string output = player.Run(frames, new string('\n', 200) + start, line =>
            {
                Match at = Regex.Match(line, @"NpcMoveController\.GetCurrentPosition returned \((.*), (.*), (.*)\)");
                if (at.Success)
                {
                    return string.Join("\n", Talk(at.Groups.Cast<Group>().Skip(1).Select(g => float.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray())) + "\n" + ChildPlayer.More;
                }
                if (!line.StartsWith("[player]   UINpcActionJobSelectPanelScript.textsJobs[]: "))
                {
                    return null;
                }
                if (!line.Contains("Talk to "))
                {
                    job++;
                    return null;
                }
                return string.Join("\n", new[] { $"call UINpcActionJobSelectPanelScript.ButtonActionJob {job}", Wait(300), "show UIEventInfoPanelScript" }.Concat(after)) + "\n";
            });
            Assert.Contains("UINpcActionJobSelectPanelScript.textsJobs[]: \"Talk to ", output);
            return output;
        }
    }

    // The first colonist put three blocks north of the visitor (on its level: the ground west of it
    // climbs), selected, its orders at the visitor listed (the talk is chosen from them, then the
    // talk's second answer, the task).
    static string[] Talk(float[] at)
    {
        int x = (int)Math.Floor(at[0]), y = (int)Math.Floor(at[1]), z = (int)Math.Floor(at[2]);
        return new[] { $"npc t 0 {x} {y} {z + 3}", $"goto {x} {y} {z}", Wait(3), Aim(x + 0.5f, y + 0.5f, z + 3 + 0.5f), "click 0", "",
            Aim(at[0], at[1] + 0.5f, at[2]), "click 1", "", "show UINpcActionJobSelectPanelScript" };
    }

    static string Aim(float x, float y, float z) => string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", x, y, z);
}
