/*
 * Declares the JSON-shaped data classes nested in ItemLoader that describe AI animal attack,
 * defend, quest and nest setups and NPC groups. NPC group settings cover spawn, behavior, status,
 * interaction, equipment, SE chance, schedule and clothes. Animal and NPC group setups sit three
 * levels deep: a main container holds containers tagged by KeyThis, and each of those holds a list
 * of create infos. A group create info holds spawn, behavior, interaction, equip and clothes
 * settings as small KS objects carrying only a KeyInfo string, while
 * JsonAINpcGroupLoadInfoContainer holds the full settings lists whose entries carry KeyThis.
 * Defaults come from field initializers and constructors, and the static Convert methods copy
 * loaded trader, status trigger and SE chance entries into the runtime AINpc classes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader
{
    [Serializable]
    public partial class JsonAIAnimalAttackCreateInfo
    {
        /// <summary>
        /// Defaults to "start" in the constructor below, as does the AITechKey of every other
        /// create info in this file.
        /// </summary>
        public string AITechKey;
        /// <summary>
        /// Defaults to 70; the quest create info has EquipmentPoints in its place and sets no
        /// default for it.
        /// </summary>
        public int MinEquipmentPointsRequired;
        public int ItemCreatureID;
        public int Level;
        /// <summary>
        /// Each JobDistance field is a whole number set next to a JobWaitTime Vector2 of the same
        /// job in the constructor.
        /// </summary>
        public int JobDistanceStart;
        public int JobDistanceAttack;
        public int JobDistanceDefend;
        public int JobDistanceLeaveMap;
        public int JobDistanceJumpDefend;
        public int JobDistanceJumpAttack;
        /// <summary>
        /// Spawn slots for this attack; the constructor starts it as an empty list, so Add on a
        /// newly built object never meets null.
        /// </summary>
        public List<JsonAIAnimalAttackSpawnSlot> AIAnimalAttackSpawnSlots;

        /// <summary>
        /// Sets the defaults of a new instance, including StartSpawnFactor and the JobWaitTime
        /// Vector2 pairs alongside the declared fields.
        /// </summary>
        public JsonAIAnimalAttackCreateInfo()
        {
            this.AITechKey = "start";
            this.MinEquipmentPointsRequired = 70;
            this.StartSpawnFactor = new UnityEngine.Vector2(0.7f, 0.9f);
            this.JobWaitTimeStart = new UnityEngine.Vector2(1f, 2f);
            this.JobDistanceStart = 4;
            // Pairs with equal components, such as (5,5) and (12,12), have no spread between their
            // two values; others such as (20,40) differ.
            this.JobWaitTimeAttack = new UnityEngine.Vector2(5f, 5f);
            this.JobDistanceAttack = 4;
            this.JobWaitTimeDefend = new UnityEngine.Vector2(12f, 12f);
            this.JobDistanceDefend = 12;
            this.JobWaitTimeLeaveMap = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceLeaveMap = 12;
            // The jump-defend pair (120,240) is the largest wait-time default in this constructor.
            this.JobWaitTimeJobJumpDefend = new UnityEngine.Vector2(120f, 240f);
            this.JobDistanceJumpDefend = 5;
            this.JobWaitTimeJobJumpAttack = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceJumpAttack = 5;
            this.AIAnimalAttackSpawnSlots = new List<JsonAIAnimalAttackSpawnSlot>();
        }
    }

    [Serializable]
    public class JsonAIAnimalAttackSpawnSlot
    {
        public int ItemCreatureID;
        /// <summary>
        /// Probability defaults to 1.0, StayTimeAfterSpawn to 3.0 and MaxUnits to 1000; the quest
        /// spawn slot further down has neither MaxUnits nor a kill item list.
        /// </summary>
        public float Probability = 1.0f;
        public float StayTimeAfterSpawn = 3.0f;
        public int MaxUnits = 1000;
        /// <summary>
        /// Kill item entries for this slot; empty by default.
        /// </summary>
        public List<JsonAIAnimalKillItemInfo> AIAnimalKillItemInfos = new List<JsonAIAnimalKillItemInfo>();
    }

    [Serializable]
    public class JsonAIDefendCreateInfoMainContainer
    {
        /// <summary>
        /// Top level of the defend settings: a list of containers, each tagged by its KeyThis.
        /// </summary>
        public List<JsonAIAnimalDefendCreateInfoContainer> AIAnimalDefendCreateInfoContainers = new List<JsonAIAnimalDefendCreateInfoContainer>();
    }

    [Serializable]
    public class JsonAIAnimalDefendCreateInfoContainer
    {
        /// <summary>
        /// Has no default, so a newly built container has a null KeyThis until one is set.
        /// </summary>
        public string KeyThis;
        public List<JsonAIAnimalDefendCreateInfo> AIAnimalAnimalDefendCreateInfos = new List<JsonAIAnimalDefendCreateInfo>();
    }

    [Serializable]
    public partial class JsonAIAnimalDefendCreateInfo
    {
        public string AITechKey;
        public int MinEquipmentPointsRequired;
        public int ItemCreatureID;
        public int Level;
        public int JobDistanceStart;
        public int JobDistanceAttack;
        public int JobDistanceDefend;
        public int JobDistanceLeaveMap;
        public int JobDistanceJumpDefend;
        public int JobDistanceJumpAttack;
        /// <summary>
        /// The one field this class adds over the attack create info; the constructor sets it to
        /// 10.
        /// </summary>
        public float TriggerRangeCutTree;
        public List<JsonAIAnimalDefenSpawnSlot> AIAnimalDefenSpawnSlots;

        /// <summary>
        /// Uses the same values as the attack create info for every job wait time and distance,
        /// plus TriggerRangeCutTree.
        /// </summary>
        public JsonAIAnimalDefendCreateInfo()
        {
            this.AITechKey = "start";
            this.MinEquipmentPointsRequired = 70;
            this.StartSpawnFactor = new UnityEngine.Vector2(0.7f, 0.9f);
            this.JobWaitTimeStart = new UnityEngine.Vector2(1f, 2f);
            this.JobDistanceStart = 4;
            this.JobWaitTimeAttack = new UnityEngine.Vector2(5f, 5f);
            this.JobDistanceAttack = 4;
            this.JobWaitTimeDefend = new UnityEngine.Vector2(12f, 12f);
            this.JobDistanceDefend = 12;
            this.JobWaitTimeLeaveMap = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceLeaveMap = 12;
            this.JobWaitTimeJobJumpDefend = new UnityEngine.Vector2(120f, 240f);
            this.JobDistanceJumpDefend = 5;
            this.JobWaitTimeJobJumpAttack = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceJumpAttack = 5;
            this.TriggerRangeCutTree = 10f;
            this.AIAnimalDefenSpawnSlots = new List<JsonAIAnimalDefenSpawnSlot>();
        }
    }

    [Serializable]
    public class JsonAIAnimalDefenSpawnSlot
    {
        /// <summary>
        /// Same five fields and the same defaults as JsonAIAnimalAttackSpawnSlot.
        /// </summary>
        public int ItemCreatureID;
        public float Probability = 1.0f;
        public float StayTimeAfterSpawn = 3.0f;
        public int MaxUnits = 1000;
        public List<JsonAIAnimalKillItemInfo> AIAnimalKillItemInfos = new List<JsonAIAnimalKillItemInfo>();
    }

    [Serializable]
    public class JsonAIAnimalKillItemInfo
    {
        /// <summary>
        /// Probability defaults to 1.0 and ItemID to -1 rather than 0; ItemCount starts as an empty
        /// list of ints.
        /// </summary>
        public float Probability = 1.0f;
        public int ItemID = -1;
        public List<int> ItemCount = new List<int>();
    }

    [Serializable]
    public class JsonAIQuestCreateInfoMainContainer
    {
        /// <summary>
        /// Top level of the quest settings, built the same way as the defend main container.
        /// </summary>
        public List<JsonAIAnimalQuestCreateInfoContainer> AIAnimalQuestCreateInfoContainers = new List<JsonAIAnimalQuestCreateInfoContainer>();
    }

    [Serializable]
    public class JsonAIAnimalQuestCreateInfoContainer
    {
        /// <summary>
        /// No default, so null on a new container.
        /// </summary>
        public string KeyThis;
        public List<JsonAIAnimalQuestCreateInfo> AIAnimalQuestCreateInfos = new List<JsonAIAnimalQuestCreateInfo>();
    }

    [Serializable]
    public partial class JsonAIAnimalQuestCreateInfo
    {
        public string AITechKey;
        /// <summary>
        /// Holds EquipmentPoints rather than a MinEquipmentPointsRequired, and the constructor sets
        /// no StartSpawnFactor.
        /// </summary>
        public int EquipmentPoints;
        public int ItemCreatureID;
        /// <summary>
        /// ItemNestID has no default and starts at 0.
        /// </summary>
        public int ItemNestID;
        public int Level;
        public int JobDistanceStart;
        public int JobDistanceAttack;
        public int JobDistanceDefend;
        public int JobDistanceLeaveMap;
        public int JobDistanceJumpDefend;
        public int JobDistanceJumpAttack;
        /// <summary>
        /// Built in the constructor, so a new quest info starts with a defense event info carrying
        /// its own field defaults.
        /// </summary>
        public JsonAIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo;
        public List<JsonAIAnimalQuestSpawnSlot> AIAnimalQuestSpawnSlots;

        /// <summary>
        /// Same wait-time pairs as the attack and defend infos, but JobDistanceJumpDefend and
        /// JobDistanceJumpAttack are 8 instead of 5.
        /// </summary>
        public JsonAIAnimalQuestCreateInfo()
        {
            this.AITechKey = "start";
            this.JobWaitTimeStart = new UnityEngine.Vector2(1f, 2f);
            this.JobDistanceStart = 4;
            this.JobWaitTimeAttack = new UnityEngine.Vector2(5f, 5f);
            this.JobDistanceAttack = 4;
            this.JobWaitTimeDefend = new UnityEngine.Vector2(12f, 12f);
            this.JobDistanceDefend = 12;
            this.JobWaitTimeLeaveMap = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceLeaveMap = 12;
            this.JobWaitTimeJobJumpDefend = new UnityEngine.Vector2(120f, 240f);
            this.JobDistanceJumpDefend = 8;
            this.JobWaitTimeJobJumpAttack = new UnityEngine.Vector2(20f, 40f);
            this.JobDistanceJumpAttack = 8;
            this.AIAnimalNestDefenseEventInfo = new JsonAIAnimalNestDefenseEventInfo();
            this.AIAnimalQuestSpawnSlots = new List<JsonAIAnimalQuestSpawnSlot>();
        }
    }

    [Serializable]
    public class JsonAIAnimalQuestSpawnSlot
    {
        /// <summary>
        /// Only three fields: no MaxUnits and no kill item list, unlike the attack and defend
        /// slots.
        /// </summary>
        public int ItemCreatureID;
        public float Probability = 1.0f;
        public float StayTimeAfterSpawn = 3.0f;
    }

    [Serializable]
    public class JsonAINestCreateInfoMainContainer
    {
        /// <summary>
        /// Top level of the nest settings, a list of KeyThis-tagged containers.
        /// </summary>
        public List<JsonAIAnimalNestCreateInfoContainer> AIAnimalNestCreateInfoContainers = new List<JsonAIAnimalNestCreateInfoContainer>();
    }

    [Serializable]
    public class JsonAIAnimalNestCreateInfoContainer
    {
        /// <summary>
        /// No default, so null on a new container.
        /// </summary>
        public string KeyThis;
        public List<JsonAIAnimalNestCreateInfo> AIAnimalAnimalNestCreateInfos = new List<JsonAIAnimalNestCreateInfo>();
    }

    [Serializable]
    public partial class JsonAIAnimalNestCreateInfo
    {
        public string AITechKey;
        public int MinEquipmentPointsRequired;
        public int ItemCreatureID;
        public int ItemNestID;
        /// <summary>
        /// No default, so 0 unless set.
        /// </summary>
        public float NextMaxHealth;
        public int Level;
        public int JobDistanceStart;
        /// <summary>
        /// The nest job takes the place of the leave-map and jump jobs found in the other create
        /// infos.
        /// </summary>
        public int JobDistanceNest;
        public int JobDistanceAttack;
        public int JobDistanceDefend;
        /// <summary>
        /// The constructor creates this list and all three event and reward objects, so none of
        /// them is null on a new nest info.
        /// </summary>
        public List<JsonAIAnimalNestUnitSlot> AIAnimalNestUnitSlots;
        public JsonAIAnimalNestAttackEventInfo AIAnimalNestAttackEventInfo;
        public JsonAIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo;
        public JsonAIAnimalNestRewardInfo AIAnimalNestRewardInfo;

        /// <summary>
        /// Nest job defaults are a (10,10) wait and a distance of 4; the remaining jobs match the
        /// attack create info.
        /// </summary>
        public JsonAIAnimalNestCreateInfo()
        {
            AITechKey = "start";
            MinEquipmentPointsRequired = 70;
            this.StartSpawnFactor = new UnityEngine.Vector2(0.7f, 0.9f);
            JobWaitTimeStart = new UnityEngine.Vector2(1f, 2f);
            JobDistanceStart = 4;
            JobWaitTimeNest = new UnityEngine.Vector2(10f, 10f);
            JobDistanceNest = 4;
            JobWaitTimeAttack = new UnityEngine.Vector2(5f, 5f);
            JobDistanceAttack = 4;
            JobWaitTimeDefend = new UnityEngine.Vector2(12f, 12f);
            JobDistanceDefend = 12;
            AIAnimalNestUnitSlots = new List<JsonAIAnimalNestUnitSlot>();
            AIAnimalNestAttackEventInfo = new JsonAIAnimalNestAttackEventInfo();
            AIAnimalNestDefenseEventInfo = new JsonAIAnimalNestDefenseEventInfo();
            AIAnimalNestRewardInfo = new JsonAIAnimalNestRewardInfo();
        }
    }

    [Serializable]
    public class JsonAIAnimalNestStartCreatureInfo
    {
        public int ItemCreatureID;
        /// <summary>
        /// No initializer, so MaxUnitsAllowed starts at 0 here, whereas the nest unit slot below
        /// defaults it to 4.
        /// </summary>
        public int MaxUnitsAllowed;
        public float Probability = 1f;
        /// <summary>
        /// ProbabilityDMU and ProbabilityDMD default to 1 like Probability.
        /// </summary>
        public float ProbabilityDMU = 1f;
        public float ProbabilityDMD = 1f;
    }

    [Serializable]
    public class JsonAIAnimalNestUnitSlot
    {
        public int ItemCreatureID;
        /// <summary>
        /// MinUnits and EvolveLevel have no defaults and start at 0; TimeSpawn defaults to 60.
        /// </summary>
        public int MinUnits;
        public int EvolveLevel;
        public float TimeSpawn = 60f;
        public int MaxUnitsAllowed = 4;
        public float Probability = 1.0f;
        public float ProbabilityDMU = 1.0f;
        public float ProbabilityDMD = 1.0f;
        public float StayTimeAfterSpawn = 3.0f;
    }

    [Serializable]
    public partial class JsonAIAnimalNestAttackEventInfo
    {
        /// <summary>
        /// Factors default to 1.0, 0.7 and 0.5, and MinUnits to 2.
        /// </summary>
        public float FirstRespawnFactor = 1.0f;
        public float RequiredUnitsFactor = 0.7f;
        public float AttackUnitsFactor = 0.5f;
        public int MinUnits = 2;

        /// <summary>
        /// The integer arguments 2520 and 3240 convert implicitly to floats in TimeRespawn;
        /// ProbabilityAttackDefaultTarget gets (0.75, 0.85).
        /// </summary>
        public JsonAIAnimalNestAttackEventInfo()
        {
            TimeRespawn = new UnityEngine.Vector2(2520, 3240);
            ProbabilityAttackDefaultTarget = new UnityEngine.Vector2(0.75f, 0.85f);
        }
    }

    [Serializable]
    public class JsonAIAnimalNestDefenseEventInfo
    {
        public float TimeDefendCheck = 5f;
        /// <summary>
        /// The only field in this class without an initializer, so it starts at 0f; StayUnitsFactor
        /// is set to 0f explicitly.
        /// </summary>
        public float DamageTriggerThresHoldHealth;
        public float TimeWaitAfterEvent = 30f;
        public float TimeQuitEvent = 60f;
        public float StayUnitsFactor = 0f;
        public float TimeDamageDealerSave = 60f;
        public float DamageTriggerDownSpeed = 1.0f;
        /// <summary>
        /// InfluenceRange defaults to 18 and MinUnits to 2.
        /// </summary>
        public float InfluenceRange = 18f;
        public int MinUnits = 2;
    }

    [Serializable]
    public class JsonAIAnimalNestRewardInfo
    {
        /// <summary>
        /// Eight separate lists, all empty by default; nothing in this class keeps their lengths
        /// equal.
        /// </summary>
        public List<int> CurrencyCount = new List<int>();
        public List<int> Counts = new List<int>();
        public List<float> CountProbabilites = new List<float>();
        public List<float> CountMultipliers = new List<float>();
        public List<int> ItemIDs = new List<int>();
        public List<int> ItemCounts = new List<int>();
        public List<float> ItemProbabilites = new List<float>();
        public List<float> FluctuationValues = new List<float>();
    }

    /// <summary>
    /// Holds each kind of group setting as a list; the spawn, behavior, interaction, equip and
    /// clothes entries shown here each declare a KeyThis string.
    /// </summary>
    public class JsonAINpcGroupLoadInfoContainer
    {
        public List<JsonAINpcCreateEquipInfo> AINpcCreateEquipInfos = new List<JsonAINpcCreateEquipInfo>();
        public List<JsonAINpcGroupAttackInfo> AINpcCreateAttackInfos = new List<JsonAINpcGroupAttackInfo>();
        public List<JsonAINpcCreateSupplyBagInfo> AINpcCreateSupplyBagInfos = new List<JsonAINpcCreateSupplyBagInfo>();
        public List<JsonAINpcCreateClothesInfo> AINpcCreateClothesInfos = new List<JsonAINpcCreateClothesInfo>();
        public List<JsonAINpcGroupSpawnInfo> AINpcGroupSpawnInfos = new List<JsonAINpcGroupSpawnInfo>();
        public List<JsonAINpcGroupBehaviorInfo> AINpcGroupBehaviorInfos = new List<JsonAINpcGroupBehaviorInfo>();
        public List<JsonAINpcGroupInteractionInfo> AINpcGroupInteractionInfos = new List<JsonAINpcGroupInteractionInfo>();
    }

    [Serializable]
    public class JsonAINpcGroupCreateInfoMainContainer
    {
        /// <summary>
        /// Top level of the NPC group settings: containers tagged by KeyThis.
        /// </summary>
        public List<JsonAINpcGroupCreateInfoContainer> AINpcGroupCreateInfoContainers = new List<JsonAINpcGroupCreateInfoContainer>();
    }

    [Serializable]
    public class JsonAINpcGroupCreateInfoContainer
    {
        /// <summary>
        /// No default, so null on a new container.
        /// </summary>
        public string KeyThis;
        public List<JsonAINpcGroupCreateInfo> AINpcGroupCreateInfos = new List<JsonAINpcGroupCreateInfo>();
    }

    [Serializable]
    public partial class JsonAINpcGroupCreateInfo
    {
        public string AITechKey;
        /// <summary>
        /// Spawn, behavior, interaction, equip and clothes are held as KS objects carrying only a
        /// KeyInfo string; status, SE chance and schedule are embedded whole.
        /// </summary>
        public JsonAINpcGroupSpawnInfoKS AINpcGroupSpawnInfoKS;
        public JsonAINpcGroupBehaviorInfoKS AINpcGroupBehaviorInfoKS;
        public JsonAINpcGroupStatusInfo AINpcGroupStatusInfo;
        public JsonAINpcGroupInteractionInfoKS AINpcGroupInteractionInfoKS;
        public JsonAINpcCreateEquipInfoKS AINpcCreateEquipInfoKS;
        public JsonAINpcCreateSEChanceInfo AINpcCreateSEChanceInfo;
        public JsonAINpcCreateScheduleInfo AINpcCreateScheduleInfo;
        public JsonAINpcCreateSupplyBagInfoKS AINpcCreateSupplyBagInfoKS;
        public JsonAINpcGroupAttackInfoKS AINpcCreateAttackInfoKS;
        public JsonAINpcCreateClothesInfoKS AINpcCreateClothesInfoKS;

        /// <summary>
        /// Builds all ten sub-objects so none is null on a new group, and sets WaitTimes to (30,60)
        /// and WaitTimesCaptive to (20,35).
        /// </summary>
        public JsonAINpcGroupCreateInfo()
        {
            this.AITechKey = "start";
            this.WaitTimes = new UnityEngine.Vector2(30f, 60f);
            this.WaitTimesCaptive = new UnityEngine.Vector2(20f, 35f);
            this.AINpcGroupSpawnInfoKS = new JsonAINpcGroupSpawnInfoKS();
            this.AINpcGroupBehaviorInfoKS = new JsonAINpcGroupBehaviorInfoKS();
            this.AINpcGroupStatusInfo = new JsonAINpcGroupStatusInfo();
            this.AINpcGroupInteractionInfoKS = new JsonAINpcGroupInteractionInfoKS();
            this.AINpcCreateEquipInfoKS = new JsonAINpcCreateEquipInfoKS();
            this.AINpcCreateSEChanceInfo = new JsonAINpcCreateSEChanceInfo();
            this.AINpcCreateScheduleInfo = new JsonAINpcCreateScheduleInfo();
            this.AINpcCreateSupplyBagInfoKS = new JsonAINpcCreateSupplyBagInfoKS();
            this.AINpcCreateAttackInfoKS = new JsonAINpcGroupAttackInfoKS();
            this.AINpcCreateClothesInfoKS = new JsonAINpcCreateClothesInfoKS();
        }
    }

    // spawn info
    [Serializable]
    public class JsonAINpcGroupSpawnInfoKS
    {
        /// <summary>
        /// Default "default" equals the default KeyThis of JsonAINpcGroupSpawnInfo.
        /// </summary>
        public string KeyInfo = "default";
    }

    [Serializable]
    public class JsonAINpcGroupSpawnInfo
    {
        public string KeyThis;
        /// <summary>
        /// Defaults to the Vector2Int (1,4).
        /// </summary>
        public UnityEngine.Vector2Int MembersRangeDefault;
        public int TradersRangeDefault;
        /// <summary>
        /// No default, so false unless set.
        /// </summary>
        public bool IsUseTVForCount;
        /// <summary>
        /// Each TV_ list starts with one element: 0 for TV_AIPlayerNpcCount and 1 for
        /// TV_MembersCount and TV_TradersCount.
        /// </summary>
        public List<int> TV_AIPlayerNpcCount;
        public List<int> TV_MembersCount;
        public List<int> TV_TradersCount;
        /// <summary>
        /// The constructor builds both single create infos with identical defaults.
        /// </summary>
        public JsonAINpcSingleCreateInfo AINpcSingleCreateInfoDefault;
        public JsonAINpcSingleCreateInfo AINpcSingleCreateInfoCaptive;

        public JsonAINpcGroupSpawnInfo()
        {
            this.KeyThis = "default";
            this.MembersRangeDefault = new UnityEngine.Vector2Int(1, 4);
            this.TradersRangeDefault = 1;
            this.TV_AIPlayerNpcCount = new List<int> { 0 };
            this.TV_MembersCount = new List<int> { 1 };
            this.TV_TradersCount = new List<int> { 1 };
            this.AINpcSingleCreateInfoDefault = new JsonAINpcSingleCreateInfo();
            this.AINpcSingleCreateInfoCaptive = new JsonAINpcSingleCreateInfo();
        }
    }

    [Serializable]
    public class JsonAINpcSingleCreateInfo
    {
        /// <summary>
        /// Starts empty; every other list in this class starts with two equal entries, for example
        /// MaxSkillPoints {40, 40}, so index 0 and index 1 both hold a value on a new instance.
        /// </summary>
        public List<string> TraitsExcluded;
        public List<int> MaxSkillPoints;
        public List<int> MaxPerSkill;
        public List<int> MaxTalent;
        public List<int> PeferCount;

        public JsonAINpcSingleCreateInfo()
        {
            this.TraitsExcluded = new List<string>();
            this.MaxSkillPoints = new List<int> { 40, 40 };
            this.MaxPerSkill = new List<int> { 12, 12 };
            this.MaxTalent = new List<int> { 4, 4 };
            this.PeferCount= new List<int> { 2, 2 };
        }
    }

    // interaction
    [Serializable]
    public class JsonAINpcGroupInteractionInfoKS
    {
        /// <summary>
        /// Default is the text "null", not a null reference, and it differs from the "default"
        /// KeyThis of JsonAINpcGroupInteractionInfo.
        /// </summary>
        public string KeyInfo = "null";
    }

    [Serializable]
    public class JsonAINpcGroupInteractionInfo
    {
        /// <summary>
        /// No defaults, so both dialog key strings start as null.
        /// </summary>
        public string AIDialogKeysMainPlayer;
        public string AIDialogKeysOtherPlayer;
        public List<JsonAINpcGroupTraderInfo> AINpcGroupTraderInfos = new List<JsonAINpcGroupTraderInfo>();
        public JsonAINpcGroupQuestCreateInfoKS AINpcGroupQuestCreateInfoKS = new JsonAINpcGroupQuestCreateInfoKS();
        public string KeyThis = "default";
        public string AIDialogKeyDefault;
        /// <summary>
        /// AIDialogKeyCaptive has a default key, while AIDialogKeyDefault has none and starts null.
        /// </summary>
        public string AIDialogKeyCaptive = "aidialog_default_silent";
        public string TradeIconCaptive = "default";
        public string InteractIconCaptive = "default";

        [Serializable]
        public class JsonAINpcGroupTraderInfo
        {
            public float SpawnProbability = 1.0f;
            /// <summary>
            /// Default is the text "null"; TradeIcon, InteractIcon and both dialog keys start as
            /// null references.
            /// </summary>
            public string TradeKey = "null";
            public string TradeIcon;
            public string InteractIcon;
            public bool IsKeepIconAfterEvent;
            public bool IsSearchMarketTable;
            public bool IsLockedByDemo;
            public string AIDialogKeysMainPlayer;
            public string AIDialogKeysOtherPlayer;
            /// <summary>
            /// FixedBarterOptions starts empty, and BarterOptionsCount has no default, so it starts
            /// at 0.
            /// </summary>
            public List<int> FixedBarterOptions = new List<int>();
            public int BarterOptionsCount;
        }

        /// <summary>
        /// Builds a new runtime trader info by assigning all eleven fields of the JSON entry one to
        /// one; a null argument throws NullReferenceException on the first field read.
        /// </summary>
        public static AINpcGroupInteractionInfo.AINpcGroupTraderInfo Convert(JsonAINpcGroupInteractionInfo.JsonAINpcGroupTraderInfo j)
        {
            AINpcGroupInteractionInfo.AINpcGroupTraderInfo result = new AINpcGroupInteractionInfo.AINpcGroupTraderInfo
            {
                SpawnProbability = j.SpawnProbability,
                TradeKey = j.TradeKey,
                TradeIcon = j.TradeIcon,
                InteractIcon = j.InteractIcon,
                IsKeepIconAfterEvent = j.IsKeepIconAfterEvent,
                IsSearchMarketTable = j.IsSearchMarketTable,
                IsLockedByDemo = j.IsLockedByDemo,
                AIDialogKeysMainPlayer = j.AIDialogKeysMainPlayer,
                AIDialogKeysOtherPlayer = j.AIDialogKeysOtherPlayer,
                FixedBarterOptions = j.FixedBarterOptions,
                BarterOptionsCount = j.BarterOptionsCount
            };
            // Returns a new object on every call; nothing is cached.
            return result;
        }
    }

    // behavior
    [Serializable]
    public class JsonAINpcGroupBehaviorInfoKS
    {
        /// <summary>
        /// Default "default" equals the default KeyThis of JsonAINpcGroupBehaviorInfo.
        /// </summary>
        public string KeyInfo = "default";
    }

    [Serializable]
    public class JsonAINpcGroupBehaviorInfo
    {
        /// <summary>
        /// Both flags default to false; both search radii default to 50.
        /// </summary>
        public bool IsSleepingInField;
        public bool IsSearchGuestBed;
        public string KeyThis = "default";
        public float SearchRadiusInField = 50f;
        public float SearchRadiusGuestBed = 50;
        /// <summary>
        /// Four SMID lists and the excluded mood trait list, all empty by default.
        /// </summary>
        public List<int> SMIDsSleptOnGround = new List<int>();
        public List<int> SMIDsSleptInCheapBed = new List<int>();
        public List<int> SMIDsSleptInNormalBed = new List<int>();
        public List<int> SMIDsCaptiveTemporary = new List<int>();
        public List<string> TraitTypesMoodExcluded = new List<string>();
    }

    // status
    [Serializable]
    public class JsonAINpcGroupStatusInfo
    {
        /// <summary>
        /// Flags default to false and TurnToTime to 0; TurnToAction defaults to the text "null" and
        /// TurnToAIEventItemID to -1.
        /// </summary>
        public bool IsTurnToEventActive;
        public bool IsTurnToActivatedOnTradeAccept;
        public float TurnToTime;
        public List<JsonAINpcGroupStatusTriggerOption> AINpcGroupStatusTriggerOptions = new List<JsonAINpcGroupStatusTriggerOption>();
        public string TurnToAction = "null";
        public int TurnToAIEventItemID = -1;

        [Serializable]
        public class JsonAINpcGroupStatusTriggerOption
        {
            public string TriggerType;
            public bool IsTriggerOnAIPlayerKill;
            /// <summary>
            /// TriggerWhenUnder defaults to -1, ProbabilityTrigger to 1 and TimeTrigger to 10;
            /// TriggerType has no default and starts null.
            /// </summary>
            public float TriggerWhenUnder = -1f;
            public float ProbabilityTrigger = 1f;
            public float TimeTrigger = 10f;
            public List<JsonAINpcGroupStatusTriggerInfo> AINpcGroupStatusTriggerInfos = new List<JsonAINpcGroupStatusTriggerInfo>();
        }

        [Serializable]
        public class JsonAINpcGroupStatusTriggerInfo
        {
            /// <summary>
            /// No initializers here: the numbers start at 0 and Action at null, unlike the 1.0
            /// probabilities in most other classes.
            /// </summary>
            public float Probability;
            public string Action;
            public float TimeAction;
            public float ValueAction;
            public int IDAction;
        }

        /// <summary>
        /// Copies the five scalar fields, then converts each nested trigger info in list order, and
        /// returns the new runtime option.
        /// </summary>
        public static AINpcGroupStatusInfo.AINpcGroupStatusTriggerOption Convert(ItemLoader.JsonAINpcGroupStatusInfo.JsonAINpcGroupStatusTriggerOption j)
        {
            AINpcGroupStatusInfo.AINpcGroupStatusTriggerOption result = new AINpcGroupStatusInfo.AINpcGroupStatusTriggerOption
            {
                TriggerType = j.TriggerType,
                TriggerWhenUnder = j.TriggerWhenUnder,
                ProbabilityTrigger = j.ProbabilityTrigger,
                IsTriggerOnAIPlayerKill = j.IsTriggerOnAIPlayerKill,
                TimeTrigger = j.TimeTrigger,
            };
            // A foreach over a null list throws NullReferenceException; the field initializer
            // gives an empty list, which adds nothing.
            foreach (ItemLoader.JsonAINpcGroupStatusInfo.JsonAINpcGroupStatusTriggerInfo i in j.AINpcGroupStatusTriggerInfos)
            {
                // Overload resolution picks the JsonAINpcGroupStatusTriggerInfo version of
                // Convert; Add runs on the list held by the new runtime option, which the object
                // initializer above does not assign.
                result.AINpcGroupStatusTriggerInfos.Add(Convert(i));
            }
            return result;
        }

        /// <summary>
        /// Copies the five trigger values field for field into a new runtime trigger info.
        /// </summary>
        public static AINpcGroupStatusInfo.AINpcGroupStatusTriggerInfo Convert(JsonAINpcGroupStatusInfo.JsonAINpcGroupStatusTriggerInfo j)
        {
            return new AINpcGroupStatusInfo.AINpcGroupStatusTriggerInfo
            {
                Probability = j.Probability,
                Action = j.Action,
                TimeAction = j.TimeAction,
                ValueAction = j.ValueAction,
                IDAction = j.IDAction,
            };
        }
    }

    // equipment
    [Serializable]
    public class JsonAINpcCreateEquipInfoKS
    {
        /// <summary>
        /// Default "default" equals the default KeyThis set in the JsonAINpcCreateEquipInfo
        /// constructor.
        /// </summary>
        public string KeyInfo = "default";
    }

    [Serializable]
    public partial class JsonAINpcCreateEquipInfo
    {
        public string KeyThis;
        public List<JsonAINpcCreateEquipChance> AIEquipChances;

        /// <summary>
        /// Both probability pairs default to (0,1), and the equip chance list starts empty.
        /// </summary>
        public JsonAINpcCreateEquipInfo()
        {
            this.KeyThis = "default";
            this.MeleeToRangeProbability = new Vector2(0f, 1f);
            this.MeleeHasShieldProbability = new Vector2(0f, 1f);
            this.AIEquipChances = new List<JsonAINpcCreateEquipChance>();
        }
    }

    [Serializable]
    public class JsonAINpcCreateEquipChance
    {
        public string AIEquipmentType;
        public int AIEquipmentValue;
        /// <summary>
        /// MaxUnits defaults to -1 here, unlike the 1000 of the animal spawn slots; AIEquipmentType
        /// starts null and AIEquipmentValue at 0.
        /// </summary>
        public int MaxUnits = -1;
    }

    [Serializable]
    public class JsonAINpcCreateSEChanceInfo
    {
        /// <summary>
        /// Empty by default.
        /// </summary>
        public List<JsonAINpcCreateSEChance> AINpcCreateSEChances = new List<JsonAINpcCreateSEChance>();

        [Serializable]
        public class JsonAINpcCreateSEChance
        {
            public float Value;
            public float Probability = 1.0f;
            /// <summary>
            /// SEID defaults to -1, Probability to 1.0 and Value to 0.
            /// </summary>
            public int SEID = -1;
        }

        /// <summary>
        /// Copies all three fields of the JSON entry into a new runtime SE chance.
        /// </summary>
        public static AINpcCreateSEChanceInfo.AINpcCreateSEChance Convert(ItemLoader.JsonAINpcCreateSEChanceInfo.JsonAINpcCreateSEChance j)
        {
            return new AINpcCreateSEChanceInfo.AINpcCreateSEChance
            {
                Probability = j.Probability,
                SEID = j.SEID,
                Value = j.Value
            };
        }
    }

    // schedule
    [Serializable]
    public class JsonAINpcCreateScheduleInfo
    {
        /// <summary>
        /// Each entry is a byte, so values run from 0 to 255; the list is empty by default.
        /// </summary>
        public List<byte> Schedules = new List<byte>();
    }

    // clothes
    [Serializable]
    public class JsonAINpcCreateClothesInfoKS
    {
        /// <summary>
        /// Default "default" equals the default KeyThis of JsonAINpcCreateClothesInfo.
        /// </summary>
        public string KeyInfo = "default";
    }

    [Serializable]
    public class JsonAINpcCreateClothesInfo
    {
        public string KeyThis = "default";
        /// <summary>
        /// Clothes slots, empty by default.
        /// </summary>
        public List<JsonAINpcCreateClothesInfoSlot> AINpcCreateClothesInfoSlots = new List<JsonAINpcCreateClothesInfoSlot>();
    }
}
