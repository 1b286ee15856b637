using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An AI event kind (attack, trade visit, lightning strike...) as read from the event file and
/// handed to AIEventManager: its texts, icon, colour and shortest time, its answer buttons, and the
/// blocks of settings that decide when it triggers and what it does. The small blocks are filled
/// field by field by the loader, so each starts as an empty object.
/// </summary>
[System.Serializable]
public class ItemAIEvent
{
    public int ID;
    public string Title;
    public string Description;
    public string Description2;
    /// <summary>
    /// Null when the event has no hint.
    /// </summary>
    public string Hint;
    public Sprite Sprite;
    public float MinTime;
    public AIEventManager.COLORTYPE ColorType;
    public bool IsStopTimeOnStartSP;
    public bool IsNotOpeningOnClick;
    public ItemAIEventAnswerOptionSection ItemAIEventAnswerOptionSection = new ItemAIEventAnswerOptionSection();

    public AIEventSpawnRequirementInfoX AIEventSpawnRequirementInfo = new AIEventSpawnRequirementInfoX();
    public AIEventTriggerInfoX AIEventTriggerInfo = new AIEventTriggerInfoX();
    public AIEventColonistInfoX AIEventColonistInfo = new AIEventColonistInfoX();
    public AIEventLightningStrikeInfoX AIEventLightningStrikeInfo = new AIEventLightningStrikeInfoX();
    public AIEventCreateGroupInfoX AIEventCreateGroupInfo = new AIEventCreateGroupInfoX();
    public AIEventConsumeInfoX AIEventConsumeInfo = new AIEventConsumeInfoX();
    public AIEventMoodInfoX AIEventMoodInfo = new AIEventMoodInfoX();
    public AIEventDifficultyInfoX AIEventDifficultyInfo = new AIEventDifficultyInfoX();
    public AIEventEndEventInfoX AIEventEndEventInfo = new AIEventEndEventInfoX();

    /// <summary>
    /// How many colonists a player needs before the event may spawn.
    /// </summary>
    [System.Serializable]
    public class AIEventSpawnRequirementInfoX
    {
        public int MinNpcCount;
    }

    /// <summary>
    /// What kind of AI player event it is, how likely it triggers (and how that grows), for which
    /// AI tech, and whether it attacks at once, leaves the schedule alone or is locked in the demo.
    /// </summary>
    [System.Serializable]
    public class AIEventTriggerInfoX
    {
        public AIETAIPlayerController.EVENT_TYPE EventType;
        public float Probability;
        public float ProbabilityMultiplier;
        public string AITechKey = "all";
        public bool IsTriggerDirectAttack;
        public bool IsNotUpdatingSchedule;
        public bool IsLockedByDemo;
    }

    [System.Serializable]
    public class AIEventColonistInfoX
    {
        public bool IsSetColonistsWeaponsArmed;
    }

    /// <summary>
    /// A lightning strike: damage, load and overpower ranges dealt to build components, how many
    /// it hits, the chance that fuel explodes, and the strike and burning damage to creatures.
    /// </summary>
    [System.Serializable]
    public class AIEventLightningStrikeInfoX
    {
        public Vector2 BuildComponentDamageValue = new Vector2(80f, 80f);
        public Vector2 BuildComponentLoadValue = new Vector2(350f, 350f);
        public Vector2 BuildComponentOverPoweredValue = new Vector2(6f, 10f);
        public int MaxBuildComponnts = 12;
        public float FuelExplodeProbability = 1f;
        public float CreatureLightingStrikeDamage = 100f;
        public float CreatureLightingBurningDamage = 135f;
    }

    /// <summary>
    /// The AI group the event creates.
    /// </summary>
    [System.Serializable]
    public class AIEventCreateGroupInfoX
    {
        public string GroupKey;
    }

    /// <summary>
    /// For consume events: the status effect watched (-1 none) and the threshold that triggers it.
    /// </summary>
    [System.Serializable]
    public class AIEventConsumeInfoX
    {
        public float TreshHold;
        public int RelatedSE = -1;
    }

    /// <summary>
    /// Moods given to the player's colonists when the event ends well.
    /// </summary>
    [System.Serializable]
    public class AIEventMoodInfoX
    {
        public List<int> MoodIDsSuccessPlayer = new List<int>();
    }

    [System.Serializable]
    public class AIEventDifficultyInfoX
    {
        public bool IsBlockedByPeaceTime;
    }

    /// <summary>
    /// The end screens of the event, one entry per end state (sprite, title, description, hint and
    /// list text at the same index), the defend keys, how long the end phase lasts and the event
    /// that follows a failure.
    /// </summary>
    [System.Serializable]
    public class AIEventEndEventInfoX
    {
        public List<Sprite> Sprites = new List<Sprite>();
        public List<string> Titles = new List<string>();
        public List<string> Descriptions = new List<string>();
        public List<string> Hints = new List<string>();
        public List<string> Lists = new List<string>();
        public List<string> AIDefendKeys = new List<string>();
        public float EndEventTime = 7200f;
        public int EventItemIDFailed;
    }
}
