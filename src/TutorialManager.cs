using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial: the sections ItemLoader reads from the tutorial file, and the player's progress
/// (sections already triggered and read, hints used, and the state of each event trigger), which
/// is kept across games in init.json (Save/Load through ItemLoader.JsonInit).
/// A section is triggered once: always at the first game (IsTriggeredAlways), when the main
/// player researches one of its science fields, or a while after a first event (first trader, first
/// colonist request, first room occupancy ...): the event starts its trigger, and
/// UpdateTutorialManager counts game time until TRIGGER_DELAY has passed.
/// A triggered section opens in the tutorial panel (UITopTutorialPanelScript), which marks a
/// section read once its last page was shown.
/// </summary>
public static class TutorialManager
{
    /// <summary>
    /// One tutorial section: its pages with the arrows shown on each, how it is triggered and when
    /// it is listed.
    /// </summary>
    public class TutorialSection
    {
        public string Key;
        public int Pages;
        public bool IsLockedByDemo;
        public bool IsTriggeredAlways;
        public bool IsAllowPrevSection;
        public bool IsAllowNextSection;

        public List<int> TriggersScienceField = new List<int>();
        public List<int> TriggersBuildComponents = new List<int>();
        public List<int> TriggersBuildComponentsBuild = new List<int>();

        public bool IsTriggeredByFirstCombat;
        public bool IsTriggeredByFirstStatus;
        public bool IsTriggeredByFirstTrader;
        public bool IsTriggeredByFirstRoomOccupancy;
        public bool IsTriggeredByFirstCommunityRoom;
        public bool IsTriggeredByFirsthospitalRoom;
        public bool IsTriggeredByFirstColonistRequest;

        public bool IsVisibleAlways;
        public List<int> IsVisibleByScienceField = new List<int>();

        public List<TutorialPageInfo> TutorialPageInfos = new List<TutorialPageInfo>();

        public class TutorialPageInfo
        {
            public int PageIndex;
            public List<TutorialSectionArrow> TutorialSectionArrows = new List<TutorialSectionArrow>();
        }

        /// <summary>
        /// An arrow on a page pointing at a part of the screen, with its text; IsMovementOn lets it
        /// bob.
        /// </summary>
        public class TutorialSectionArrow
        {
            public Vector2 Position;
            public float Rotation;
            public string Text;
            public bool IsMovementOn;
        }
    }

    /// <summary>
    /// Seconds of running game time between a first event and its sections being triggered.
    /// </summary>
    public const float TRIGGER_DELAY = 5.0f;

    private static readonly List<TutorialSection> tutorialSections = new List<TutorialSection>();

    private static readonly List<string> usedHintKeys = new List<string>();
    private static readonly List<string> alreadyTriggeredTutorialSections = new List<string>();
    private static readonly List<string> alreadyReadTutorialSections = new List<string>();

    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerColonistRequest = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerCombat = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerStatus = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerTrader = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerRoomOccupancy = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerCommunityRoom = new ItemLoader.JsonInit.JsonTutorialTrigger();
    private static ItemLoader.JsonInit.JsonTutorialTrigger tTriggerHospitalRoom = new ItemLoader.JsonInit.JsonTutorialTrigger();

    #region Load sections
    /// <summary>
    /// Registers a section read from the tutorial file; one with the same key replaces it.
    /// </summary>
    public static void LoadTutorialSection(TutorialSection tutorialSection)
    {
        if (tutorialSection == null || string.IsNullOrEmpty(tutorialSection.Key))
        {
            return;
        }
        int index = tutorialSections.FindIndex(t => t.Key == tutorialSection.Key);
        if (index >= 0)
        {
            tutorialSections[index] = tutorialSection;
        }
        else
        {
            tutorialSections.Add(tutorialSection);
        }
    }
    #endregion

    #region Save / Load (init.json)
    public static ItemLoader.JsonInit.JsonTutorial Save()
    {
        return new ItemLoader.JsonInit.JsonTutorial()
        {
            UsedHintKeys = new List<string>(usedHintKeys),
            AlreadyTriggeredTutorialSections = new List<string>(alreadyTriggeredTutorialSections),
            AlreadyReadTutorialSections = new List<string>(alreadyReadTutorialSections),
            tTriggerColonistRequest = CopyTrigger(tTriggerColonistRequest),
            tTriggerCombat = CopyTrigger(tTriggerCombat),
            tTriggerStatus = CopyTrigger(tTriggerStatus),
            tTriggerTrader = CopyTrigger(tTriggerTrader),
            tTriggerRoomOccupancy = CopyTrigger(tTriggerRoomOccupancy),
            tTriggerCommunityRoom = CopyTrigger(tTriggerCommunityRoom),
            tTriggerHospitalRoom = CopyTrigger(tTriggerHospitalRoom)
        };
    }

    /// <summary>
    /// Takes over the saved progress; a missing save (or missing parts) starts from no progress.
    /// </summary>
    public static void Load(ItemLoader.JsonInit.JsonTutorial save)
    {
        usedHintKeys.Clear();
        alreadyTriggeredTutorialSections.Clear();
        alreadyReadTutorialSections.Clear();
        if (save == null)
        {
            save = new ItemLoader.JsonInit.JsonTutorial();
        }
        if (save.UsedHintKeys != null) usedHintKeys.AddRange(save.UsedHintKeys);
        if (save.AlreadyTriggeredTutorialSections != null) alreadyTriggeredTutorialSections.AddRange(save.AlreadyTriggeredTutorialSections);
        if (save.AlreadyReadTutorialSections != null) alreadyReadTutorialSections.AddRange(save.AlreadyReadTutorialSections);

        tTriggerColonistRequest = CopyTrigger(save.tTriggerColonistRequest);
        tTriggerCombat = CopyTrigger(save.tTriggerCombat);
        tTriggerStatus = CopyTrigger(save.tTriggerStatus);
        tTriggerTrader = CopyTrigger(save.tTriggerTrader);
        tTriggerRoomOccupancy = CopyTrigger(save.tTriggerRoomOccupancy);
        tTriggerCommunityRoom = CopyTrigger(save.tTriggerCommunityRoom);
        tTriggerHospitalRoom = CopyTrigger(save.tTriggerHospitalRoom);
    }

    private static ItemLoader.JsonInit.JsonTutorialTrigger CopyTrigger(ItemLoader.JsonInit.JsonTutorialTrigger trigger)
    {
        if (trigger == null)
        {
            return new ItemLoader.JsonInit.JsonTutorialTrigger();
        }
        return new ItemLoader.JsonInit.JsonTutorialTrigger() { CurrentTime = trigger.CurrentTime, IsStart = trigger.IsStart };
    }
    #endregion

    #region Triggers
    public static void CheckTutorialSectionTriggeredByFirstTrader()
    {
        StartTrigger(tTriggerTrader);
    }

    public static void CheckTutorialSectionTriggeredByColonistRequest()
    {
        StartTrigger(tTriggerColonistRequest);
    }

    public static void CheckTutorialSectionTriggeredByFirstRoomOccupancy()
    {
        StartTrigger(tTriggerRoomOccupancy);
    }

    /// <summary>
    /// The main player researched a science field: the sections it triggers are triggered at once.
    /// </summary>
    public static void CheckTutorialSectionTriggeredByScienceField(int scienceFieldID)
    {
        foreach (TutorialSection t in tutorialSections)
        {
            if (t.TriggersScienceField.Contains(scienceFieldID))
            {
                TriggerSection(t);
            }
        }
    }

    /// <summary>
    /// The first event starts the trigger; later events of the same kind change nothing.
    /// </summary>
    private static void StartTrigger(ItemLoader.JsonInit.JsonTutorialTrigger trigger)
    {
        if (trigger.IsStart)
        {
            return;
        }
        trigger.IsStart = true;
        trigger.CurrentTime = 0.0f;
    }

    /// <summary>
    /// Per frame in game: the always-sections are triggered, and each started trigger counts running
    /// game time until TRIGGER_DELAY, then triggers its sections.
    /// </summary>
    public static void UpdateTutorialManager()
    {
        foreach (TutorialSection t in tutorialSections)
        {
            if (t.IsTriggeredAlways)
            {
                TriggerSection(t);
            }
        }

        float deltaTime = Time.deltaTime;
        UpdateTrigger(tTriggerColonistRequest, deltaTime, t => t.IsTriggeredByFirstColonistRequest);
        UpdateTrigger(tTriggerCombat, deltaTime, t => t.IsTriggeredByFirstCombat);
        UpdateTrigger(tTriggerStatus, deltaTime, t => t.IsTriggeredByFirstStatus);
        UpdateTrigger(tTriggerTrader, deltaTime, t => t.IsTriggeredByFirstTrader);
        UpdateTrigger(tTriggerRoomOccupancy, deltaTime, t => t.IsTriggeredByFirstRoomOccupancy);
        UpdateTrigger(tTriggerCommunityRoom, deltaTime, t => t.IsTriggeredByFirstCommunityRoom);
        UpdateTrigger(tTriggerHospitalRoom, deltaTime, t => t.IsTriggeredByFirsthospitalRoom);
    }

    private static void UpdateTrigger(ItemLoader.JsonInit.JsonTutorialTrigger trigger, float deltaTime, System.Predicate<TutorialSection> isTriggeredBy)
    {
        if (!trigger.IsStart || trigger.CurrentTime >= TRIGGER_DELAY)
        {
            return;
        }
        if (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.STOP)
        {
            return;
        }
        trigger.CurrentTime += deltaTime;
        if (trigger.CurrentTime < TRIGGER_DELAY)
        {
            return;
        }
        foreach (TutorialSection t in tutorialSections)
        {
            if (isTriggeredBy(t))
            {
                TriggerSection(t);
            }
        }
    }

    /// <summary>
    /// Marks a section triggered once; demo-locked sections are skipped in the demo.
    /// </summary>
    private static void TriggerSection(TutorialSection tutorialSection)
    {
        if (tutorialSection.IsLockedByDemo && Settings.IS_DEMOMODE)
        {
            return;
        }
        if (alreadyTriggeredTutorialSections.Contains(tutorialSection.Key))
        {
            return;
        }
        alreadyTriggeredTutorialSections.Add(tutorialSection.Key);
        Log.Writeln(Log.INFO, "TUTORIAL SECTION TRIGGERED: " + tutorialSection.Key);
        SaveAndLoadManager.SetSaveInitToDo();
        MainManager.UIManager.UITopMainPanelScript.UITopTutorialPanelScript.ShowSection(tutorialSection);
        AudioKeys.Play(AudioKeys.AUKEY_UIPOPUPTUTORIAL);
    }
    #endregion

    #region Pages
    /// <summary>
    /// The sections the tutorial pages through: the triggered ones and those always listed, in the
    /// order of the tutorial file.
    /// </summary>
    private static bool IsSectionVisible(TutorialSection tutorialSection)
    {
        return tutorialSection.IsVisibleAlways || alreadyTriggeredTutorialSections.Contains(tutorialSection.Key);
    }

    /// <summary>
    /// The listed section step places after (or before) the given one; with none given, the first
    /// listed section. Null when there is none.
    /// </summary>
    public static TutorialSection GetVisibleTutorialSection(TutorialSection from, int step)
    {
        List<TutorialSection> visible = tutorialSections.FindAll(IsSectionVisible);
        if (from == null)
        {
            return visible.Count > 0 ? visible[0] : null;
        }
        int index = visible.IndexOf(from) + step;
        return index >= 0 && index < visible.Count ? visible[index] : null;
    }

    public static bool IsSectionRead(TutorialSection tutorialSection)
    {
        return alreadyReadTutorialSections.Contains(tutorialSection.Key);
    }

    /// <summary>
    /// The player has seen the whole section; kept in init.json.
    /// </summary>
    public static void SetSectionRead(TutorialSection tutorialSection)
    {
        if (alreadyReadTutorialSections.Contains(tutorialSection.Key))
        {
            return;
        }
        alreadyReadTutorialSections.Add(tutorialSection.Key);
        SaveAndLoadManager.SetSaveInitToDo();
    }
    #endregion
}
