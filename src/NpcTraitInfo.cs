using System.Collections.Generic;

/// <summary>
/// One trait a colonist can have, as ItemLoader reads it from the trait JSON and hands it to
/// NpcTraitManager.LoadTraitInfo: its id, sort index, key and type, the translated texts with their
/// language keys, the values that weigh it on a new game, a spawn and in trade, the job sections and
/// skills it disables or boosts, the mood ids it discards, its attribute modifiers, and one sub-info
/// a topic (kill, weapon, supplies, science, status, mood, construction, farming, day and night,
/// room, trade, cannibalism, relationships). The sub-infos exist from the start, as ItemLoader fills
/// them field by field.
/// </summary>
[System.Serializable]
public class NpcTraitInfo
{
    public bool IsLockedByDemo;

    public int ID;
    public int SortIndex;
    public string Key;
    public NpcTraitManager.TRAIT_TYPE TraitType;

    public string Title;
    public string Description;
    public string EffectPoints;
    public string TitleKey;
    public string DescriptionKey;
    public string EffectPointsKey;

    public int NewGameValue = 10;
    public int SpawnValue = 10;
    public float Price;
    public bool IsValueInfluencedByAIMelee;
    public bool IsValueInfluencedByAIRange;

    public List<NpcJobManager.NPCJOB_SECTION> DisabledJobSections = new List<NpcJobManager.NPCJOB_SECTION>();
    public List<NpcAttributeManager.SKILL_TYPE> DisabledSkills = new List<NpcAttributeManager.SKILL_TYPE>();
    public List<NpcJobManager.NPCJOB_SECTION> BoostJobSections = new List<NpcJobManager.NPCJOB_SECTION>();
    public List<int> DiscardedMoodIDs = new List<int>();
    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();

    public NpcTraitKillInfoX NpcTraitInfoKill = new NpcTraitKillInfoX();
    public NpcTraitWeaponInfoX NpcTraitWeaponInfo = new NpcTraitWeaponInfoX();
    public NpcTraitSuppliesInfoX NpcTraitSuppliesInfo = new NpcTraitSuppliesInfoX();
    public NpcTraitScienceInfoX NpcTraitScienceInfo = new NpcTraitScienceInfoX();
    public NpcTraitStatusInfoX NpcTraitStatusInfo = new NpcTraitStatusInfoX();
    public NpcTraitMoodInfoX NpcTraitMoodInfo = new NpcTraitMoodInfoX();
    public NpcTraitConstructionInfoX NpcTraitConstructionInfo = new NpcTraitConstructionInfoX();
    public NpcTraitFarmerInfoX NpcTraitFarmerInfo = new NpcTraitFarmerInfoX();
    public NpcTraitDayNightInfoX NpcTraitDayNightInfo = new NpcTraitDayNightInfoX();
    public NpcTraitRoomInfoX NpcTraitRoomInfo = new NpcTraitRoomInfoX();
    public NpcTraitTradeInfoX NpcTraitTradeInfo = new NpcTraitTradeInfoX();
    public NpcTraitCannibalInfoX NpcTraitCannibalInfo = new NpcTraitCannibalInfoX();
    public NpcTraitRelationShipInfoX NpcTraitRelationShipInfo = new NpcTraitRelationShipInfoX();

    /// <summary>
    /// Mood (SM) ids given when the colonist kills an enemy colonist, an own colonist or an animal.
    /// </summary>
    [System.Serializable]
    public class NpcTraitKillInfoX
    {
        public List<int> SMIDsWhenKillEnemyColonist = new List<int>();
        public List<int> SMIDsWhenKillOwnColonist = new List<int>();
        public List<int> SMIDsWhenKillAnimal = new List<int>();
    }

    [System.Serializable]
    public class NpcTraitWeaponInfoX
    {
        public List<int> SMIDsWhenArmWeapon = new List<int>();
        public List<int> SMIDsWhenUnarmWeapon = new List<int>();
    }

    /// <summary>
    /// Wish for (medical) supplies: per colonist multiplier, the ranges that count as plenty, too
    /// little or normal, and the moods given above and below.
    /// </summary>
    [System.Serializable]
    public class NpcTraitSuppliesInfoX
    {
        public bool IsWantMedicalSupplies;
        public float ColonistMuliplier;
        public float RangeNegative;
        public float RangePositive;
        public float RangeDefault;
        public List<int> SMIDsPositive = new List<int>();
        public List<int> SMIDsNegative = new List<int>();
    }

    [System.Serializable]
    public class NpcTraitScienceInfoX
    {
        public float NotResearchedTime;
        public List<int> SMIDsWhenResearchedTechnology = new List<int>();
        public List<int> SMIDsWhenResearchedPoint = new List<int>();
        public List<int> SMIDsWhenResearchedPointFailed = new List<int>();
        public List<int> SMIDsWhenNotResearchedSince = new List<int>();
        public List<int> SMIDsWhenAllResearched = new List<int>();
    }

    [System.Serializable]
    public class NpcTraitStatusInfoX
    {
        public float HealthAdditon;
        public float ViewRangeModifierWithGlasses;
        public float ViewRangeModifierWithoutGlasses;
        public List<byte> Schedules = new List<byte>();
    }

    [System.Serializable]
    public class NpcTraitMoodInfoX
    {
        public float MoodInfluenceModifierUp;
        public float MoodInfluenceModifierDown;
    }

    [System.Serializable]
    public class NpcTraitConstructionInfoX
    {
        public int MultiFRValue;
    }

    [System.Serializable]
    public class NpcTraitFarmerInfoX
    {
        public float PlantGrowTimeMultiplier;
    }

    [System.Serializable]
    public class NpcTraitDayNightInfoX
    {
        public float DayWorkSpeedValue;
        public float NightWorkSpeedValue;
        public float RainOnWorkSpeedValue;
        public float RainOffWorkSpeedValue;
        public List<int> SMIDsWhenRainTrue = new List<int>();
    }

    [System.Serializable]
    public class NpcTraitRoomInfoX
    {
        public int WantedSize;
        public int WantedBeautyFactor;
        public int WantedWindows;
        public bool IsOnlyWood;
        public List<int> SMIDsWhenWantedWindowsFalse = new List<int>();
        public List<int> SMIDsWhenWantedWindowsTrue = new List<int>();
        public List<int> SMIDsOnlyWoodFalse = new List<int>();
        public List<int> SMIDsOnlyWoodTrue = new List<int>();
    }

    [System.Serializable]
    public class NpcTraitTradeInfoX
    {
        public float PriceInfluence;
    }

    [System.Serializable]
    public class NpcTraitCannibalInfoX
    {
        public float TimeWantsHumanMeat = 120.0f;
        public float TimeLeftTrigger = 60.0f;
    }

    /// <summary>
    /// How the trait weighs on relationships: each Is... flag turns on its influence value (-1
    /// when the data leaves it out) and its special relationship (SR) id; the SR ids the trait
    /// discards or impacts; and the chances it gives the outcomes of a conversation.
    /// </summary>
    [System.Serializable]
    public class NpcTraitRelationShipInfoX
    {
        public bool IsShareInteresstInfluence;
        public bool IsShareTraitInfluence;
        public bool IsHatedByAllInfluence;
        public bool IsHatedByAllInfluenceIncludeSameTrait;
        public bool IsLikedByAllInfluence;
        public bool IsLikedByAllInfluenceIncludeSameTrait;

        public int ShareInteresstInfluence = -1;
        public int ShareInteresstInfluenceSpecialSRID = -1;
        public int ShareTraitInfluence = -1;
        public int ShareTraitInfluenceSpecialSRID = -1;
        public int HatedByAllInfluence = -1;
        public int HatedByAllInfluenceSpecialSRID = -1;
        public int LikedByAllInfluence = -1;
        public int LikedByAllInfluenceSpecialSRID = -1;

        public List<int> DiscardedSRIDs = new List<int>();
        public List<int> ImpactedSRIDs = new List<int>();

        public float ConversationGoodProbabilityValue;
        public float ConversationComplimentProbabilityValue;
        public float ConversationInsultProbabilityValue;
        public float ConversationInsultFightProbabilityValue;
    }
}
