using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Colonists' work in the started new game: the work panel's job buttons and the schedule panel's
// hours, as the player presses them (UITopWorkPanelScript, a colonist by its row), and the console.
[Collection("Started game")]
public class WorkTests
{
    readonly StartedGame game;

    public WorkTests(StartedGame game) => this.game = game;

    // Raising the cook section of the first colonist: the panel shows the new priority, the
    // console's "npc jobsections" lists cook first, and that colonist's next job search (its job
    // broken off by a console move onto its own block) looks for cooking first, while the second
    // colonist keeps its order.
    [Fact]
    public void RaisedPriorityLeadsTheColonistsNextJobSearch()
    {
        Npc first = NpcManager.NpcsMainPlayer[0], second = NpcManager.NpcsMainPlayer[1];
        int cook = (int)NpcJobManager.NPCJOB_SECTION.COOK;
        byte before = first.NpcJobController.NpcJobSections[cook].Priority;
        string text = game.Play(20, Unlock(), "call UITopWorkPanelScript.ButtonActionJobSectionPriority 0 " + cook + " true", null,
            "npc jobsections " + first.NTIdentity.ID, "npc jobsections " + second.NTIdentity.ID);
        Assert.Equal(before + 1, first.NpcJobController.NpcJobSections[cook].Priority);
        Assert.Contains("\"" + (before + 1) + "\"", Texts(first));
        string[] lists = text.Split("JOBSECTIONS ----------");
        Assert.Equal(3, lists.Length);
        Assert.Equal("COOK", FirstSection(lists[1], " - "));
        Assert.NotEqual("COOK", FirstSection(lists[2], " - "));

        Assert.Equal("COOK", FirstSearched(0, first));
        Assert.NotEqual("COOK", FirstSearched(1, second));
        game.Play(5, "call UITopWorkPanelScript.ButtonActionJobSectionPriority 0 " + cook + " false");
    }

    // A priority steps within 0..6: past 6 it stays, down to 0 the section is off (no text in the
    // panel, gone from the job search), and switching it on again gives priority 1.
    [Fact]
    public void PriorityStaysWithinItsRangeAndZeroSwitchesTheSectionOff()
    {
        Npc npc = NpcManager.NpcsMainPlayer[2];
        int hunter = (int)NpcJobManager.NPCJOB_SECTION.HUNTER;
        NpcJobManager.NpcJobSection section = npc.NpcJobController.NpcJobSections[hunter];
        byte before = section.Priority;
        var up = new List<string>();
        for (int i = 0; i < 8; i++) up.Add("call UITopWorkPanelScript.ButtonActionJobSectionPriority 2 " + hunter + " true");
        game.Play(10, up.ToArray());
        Assert.Equal(NpcJobManager.MAX_PRIORITIES, section.Priority);

        var down = new List<string>();
        for (int i = 0; i < 8; i++) down.Add("call UITopWorkPanelScript.ButtonActionJobSectionPriority 2 " + hunter + " false");
        down.Add("npc jobsections " + npc.NTIdentity.ID);
        string text = game.Play(12, Prepend(Unlock(), down));
        Assert.Equal(0, section.Priority);
        Assert.False(section.IsOn);
        Assert.DoesNotContain(" - HUNTER", text.Substring(text.LastIndexOf("JOBSECTIONS")));
        Assert.Equal("\"\"", Texts(npc).Split(' ')[hunter]);

        game.Play(5, "call UITopWorkPanelScript.ButtonActionJobSectionIsOn 2 " + hunter);
        Assert.True(section.IsOn);
        Assert.Equal(1, section.Priority);
        var back = new List<string>();
        for (int i = 1; i < before; i++) back.Add("call UITopWorkPanelScript.ButtonActionJobSectionPriority 2 " + hunter + " true");
        game.Play(5 + back.Count, back.ToArray());
    }

    // The schedule panel sets the hours now and next to sleep for the third colonist: its day plan
    // has them, so it wants to sleep now while the first colonist's plan is unchanged, and the plan
    // goes to the server and back to the machines as a state update (the game's message log on);
    // with the hours set back it no longer wants to for its plan.
    [Fact]
    public void SleepHoursInTheScheduleMakeTheColonistWantToSleep()
    {
        Npc npc = NpcManager.NpcsMainPlayer[2], other = NpcManager.NpcsMainPlayer[0];
        StatusScheduleController schedule = npc.NpcStatusController.StatusScheduleController;
        int hour = NTTimeManager.GetHourAtTimeStamp(NTTimeManager.NTTimeGame), next = (hour + 1) % 24;
        byte[] before = schedule.GetHourTypes(), otherBefore = other.NpcStatusController.StatusScheduleController.GetHourTypes();
        NetworkMsgManager.IS_PRINT_MSG_LOG = true;
        string text;
        try
        {
            text = game.Play(120, "call UITopWorkPanelScript.ButtonActionScheduleHour 2 " + hour + " SLEEP",
                "call UITopWorkPanelScript.ButtonActionScheduleHour 2 " + next + " SLEEP");
        }
        finally
        {
            NetworkMsgManager.IS_PRINT_MSG_LOG = false;
        }
        Assert.Contains("[server] NTMC_StateUpdateNpcSchedule", text);
        Assert.Contains("[client] NTMS_StateUpdateNpcSchedule", text);
        Assert.DoesNotContain("StateUpdateTerrainZoneItemsAllowed", text);
        Assert.Equal(StatusScheduleController.HOUR_TYPE.SLEEP, schedule.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame));
        Assert.True(npc.NpcStatusController.StatusWantController.IsWantSleep());
        Assert.Equal(otherBefore, other.NpcStatusController.StatusScheduleController.GetHourTypes());

        game.Play(10, "call UITopWorkPanelScript.ButtonActionScheduleHour 2 " + hour + " " + (StatusScheduleController.HOUR_TYPE)before[hour],
            "call UITopWorkPanelScript.ButtonActionScheduleHour 2 " + next + " " + (StatusScheduleController.HOUR_TYPE)before[next]);
        Assert.Equal(before, schedule.GetHourTypes());
    }

    // The first section the colonist's next job search looks at: its job is broken off (the
    // console moves it onto the start position, where the colony stays) with the search's trace on.
    string FirstSearched(int index, Npc npc)
    {
        Vector2Int start = game.StartPosition;
        Vector3Int block = Vector3Int.zero;
        for (int y = MainManager.TerrainManager.TerrainBlocks.GetLength(1) - 1; y >= 0; y--)
        {
            block = new Vector3Int(start.x, y, start.y);
            if (TF.GetTerrainBlockAtIndex(block).IsWalkable) break;
        }
        var lines = new List<string> { Unlock(), "npc jobschedule " + npc.NTIdentity.ID + " true",
            "npc t " + index + " " + block.x + " " + block.y + " " + block.z };
        lines.AddRange(new string[200]);
        lines.Add("npc jobschedule " + npc.NTIdentity.ID + " false");
        string text = game.Play(lines.Count + 1, lines.ToArray());
        return FirstSection(text, "----- Jobsection: ");
    }

    static string FirstSection(string text, string mark)
    {
        int at = text.IndexOf(mark);
        Assert.True(at >= 0, text);
        at += mark.Length;
        return text.Substring(at, text.IndexOfAny(new[] { ' ', '\n', '\r' }, at) - at);
    }

    // The priority texts of the colonist's row in the work panel.
    static string Texts(Npc npc)
    {
        var texts = new List<string>();
        foreach (TMPro.TMP_Text t in npc.UITopNpcSectionMainPanelScript.UITopNpcSectionJobsPanelScript.GetComponentsInChildren<TMPro.TMP_Text>())
            texts.Add("\"" + t.text + "\"");
        return string.Join(" ", texts);
    }

    static string Unlock() => MainCommandManager.IS_CONSOLE_LOCKED ? "uc1234" : null;

    static string[] Prepend(string line, List<string> lines)
    {
        lines.Insert(0, line);
        return lines.ToArray();
    }
}
