using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// Events: the colony's timeline that world creation made, the event panel, and game over.
[Collection("Started game")]
public class EventTests
{
    readonly StartedGame game;

    public EventTests(StartedGame game) => this.game = game;

    // The console prints the colony's timeline (after the console is unlocked): each event kind the
    // schedule names with its time left, the earliest first; the enemy attack is planned by the
    // difficulty chosen on the new-game page (hard: sooner than normal).
    [Fact]
    public void TimelinePrintsTheScheduledEventsByTheDifficulty()
    {
        string text = game.Play(3, "uc1234", "info upcomingevents 0", "info upcomingevents global");

        Assert.Contains("Upcoming Events [Player 1]:", text);
        Assert.Contains("Upcoming Events [Global]:", text);
        var kinds = Regex.Matches(text, @"\] (NEW_COLONIST|COLONIST_REQUEST|ENEMY_ATTACK|WANDERER|TRADER):").Select(m => m.Groups[1].Value).ToList();
        Assert.Contains("ENEMY_ATTACK", kinds);
        Assert.Contains("WANDERER", kinds);
        Assert.Contains("TRADER", kinds);
        string colony = text.Substring(0, text.IndexOf("Upcoming Events [Global]:"));
        var starts = Regex.Matches(colony, @"\] - (\d{5,})\r?\n").Select(m => long.Parse(m.Groups[1].Value)).ToList();
        Assert.Equal(starts.OrderBy(s => s), starts);
        Assert.Matches(@"\] - (\d+d )?\d+h \d+m", text);

        AIETUpcomingEventInfo attack = AIEventTriggerManager.AIETAIPlayerControllers[NTSettings.MAIN_OWNER_ID].AIETUpcomingEventInfos.First(a => a.EventType == AIETAIPlayerController.EVENT_TYPE.ENEMY_ATTACK);
        float seconds = (attack.TimeStampStart - attack.TimeStampAdded) / 1000f;
        float hard = AIDifficultyManager.DR_ET_ENEMY_SPAWNRATE[(int)AIDifficultyManager.DIFFICULTY.HARD];
        Assert.InRange(seconds, AIDifficultyManager.SPAWNRATE_ENEMYEVENT.x * hard - 1, AIDifficultyManager.SPAWNRATE_ENEMYEVENT.y * hard + 1);
        Assert.True(AIDifficultyManager.SPAWNRATE_ENEMYEVENT.y * hard < AIDifficultyManager.SPAWNRATE_ENEMYEVENT.y * AIDifficultyManager.DR_ET_ENEMY_SPAWNRATE[(int)AIDifficultyManager.DIFFICULTY.NORMAL]);
    }

    // The colony's first upcoming event starts when its time has come: its time is brought to now
    // the way a radio call's answer brings an event forward (days of game time are too long to
    // play), and the timeline starts it: it opens in the event panel with its title and its
    // option, the timeline plans the next event of its kind, and the option (OK) closes the panel.
    [Fact]
    public void TheTimelinesFirstEventStartsInThePanelAndItsOptionClosesIt()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        AIETAIPlayerController timeline = AIEventTriggerManager.AIETAIPlayerControllers[owner];
        AIETUpcomingEventInfo first = timeline.AIETUpcomingEventInfos[0];
        ItemAIEvent item = AIEventManager.GetItemAIEventByID(first.ItemAIEventID);
        Assert.True(AIEventTriggerManager.TryUpdateByRadioMessageServer(first.ItemAIEventID, owner, 1f, NTTimeManager.NTTimeGame));

        string text = game.Play(150);
        text += game.Play(2, "show UIEventInfoPanelScript");

        string title = LanguageManager.GetEntry(item.Title);
        Assert.Contains("AIEvent started: " + title + " (" + item.ID + ")", text);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"" + title + "\"", text);
        Assert.Contains("UIEventInfoOptionSlotPanelScript.textTitle: \"OK\"", text);
        Assert.DoesNotContain(first, timeline.AIETUpcomingEventInfos);
        Assert.Contains(timeline.AIETUpcomingEventInfos, a => a.EventType == first.EventType);
        UIEventInfoPanelScript panel = MainManager.UIManager.UIEventInfoPanelScript;
        Assert.True(panel.uiShiftHider.IS_ACTIVE);

        game.Play(2, "call UIEventInfoOptionSlotPanelScript#0.ButtonActionSelect");
        Assert.False(panel.uiShiftHider.IS_ACTIVE);
    }
}

[Collection("Game over")]
public class GameOverTests
{
    readonly StartedGame game;

    public GameOverTests(ChangedGame changed) => game = changed.Game;

    // The console kills every colonist of the colony: the game over event starts and opens in the
    // event panel with its title and its option; OK closes the panel. The timeline now holds the
    // new colonist first, and when its time has come a new colonist joins the colony.
    [Fact]
    public void KillingEveryColonistBringsGameOverAndThenANewColonist()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        var lines = new List<string> { "uc1234" };
        Npc[] killed = NpcManager.GetAllAliveNpcsOfOwner(owner).ToArray();
        foreach (Npc npc in killed)
        {
            lines.Add("kill " + npc.NTIdentity.ID);
        }
        lines.AddRange(new string[] { null, null, "show UIEventInfoPanelScript", "info upcomingevents 0" });
        string text = game.Play(10, lines.ToArray());

        Assert.Empty(NpcManager.GetAllAliveNpcsOfOwner(owner));
        Assert.Contains("AIEvent started: Game over", text);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"Game over\"", text);
        Assert.Contains("UIEventInfoOptionSlotPanelScript.textTitle: \"OK\"", text);
        Assert.Matches(@"Upcoming Events \[Player 1\]:\r?\n\S+ \S+ NEW_COLONIST:", text);
        UIEventInfoPanelScript panel = MainManager.UIManager.UIEventInfoPanelScript;
        Assert.True(panel.uiShiftHider.IS_ACTIVE);

        game.Play(2, "call UIEventInfoOptionSlotPanelScript#0.ButtonActionSelect");
        Assert.False(panel.uiShiftHider.IS_ACTIVE);

        float wait = AIEventManager.GetItemAIEventByEventType(AIETAIPlayerController.EVENT_TYPE.NEW_COLONIST).MinTime;
        text = game.Play((int)(wait * 60) + 120);
        Assert.Contains("[INIT] Npc:", text);
        Assert.Single(NpcManager.GetAllAliveNpcsOfOwner(owner));
        Assert.Empty(AIEventManager.GetAIEventsOfOwner<AIEventGameOver>(owner));

        // The console brings the killed colonists back out of their corpses, for the tests that play on.
        var alive = new List<string>();
        foreach (Npc npc in killed)
        {
            alive.Add("alive " + npc.NTIdentity.ID);
        }
        game.Play(alive.Count + 60, alive.ToArray());
        Assert.Equal(killed.Length + 1, NpcManager.GetAllAliveNpcsOfOwner(owner).Count);
        Assert.DoesNotContain(killed, npc => npc.NpcMoveController.MoveControllerAsItemInfo.IsAsItem);
    }
}
