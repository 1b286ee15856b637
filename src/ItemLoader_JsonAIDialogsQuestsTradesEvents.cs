/*
 * Defines serializable data-holder classes, nested in the static ItemLoader, whose public fields
 * mirror configuration for NPC clothing and supply bags, group attacks, dialogs, quests, trades,
 * end-event defenses and AI events. A few static Convert methods turn some of them into runtime
 * objects. Many fields carry initializers, so an instance built with the default constructor
 * starts with those values, and a deserializer that fills an already constructed instance leaves
 * them in place for keys the input omits. Containers nest downward: a top-level container holds
 * lists of keyed entries, which in turn hold lists of smaller records. The Convert methods copy
 * members one to one, passing text keys through LanguageManager or AIDialogManager and sprites
 * through LoadSprites, and none of them check for a null argument.
 */
using UnityEngine;
using System.Collections.Generic;

public static partial class ItemLoader {

    [System.Serializable]
    public class JsonAINpcCreateClothesInfoSlot {
        public float P = 1f;
        public JsonAINpcCreateClothesSlot CSH = new JsonAINpcCreateClothesSlot();
        public JsonAINpcCreateClothesSlot CSS = new JsonAINpcCreateClothesSlot();
        public JsonAINpcCreateClothesSlot CS0 = new JsonAINpcCreateClothesSlot();
        public JsonAINpcCreateClothesSlot CS1 = new JsonAINpcCreateClothesSlot();
        /// <summary>
        /// Defaults to 1, the same starting value as P; Convert below reads neither float.
        /// </summary>
        public float BeltOn = 1f;
        public JsonAINpcCreateClothesSlot CSSTraitShortSighted = new JsonAINpcCreateClothesSlot();

        /// <summary>
        /// Maps one JSON slot into the runtime AINpcCreateClothesInfoSlot.AINpcCreateClothesSlot by
        /// assigning each of the eight lists to the member of the same name. The outer class's
        /// floats play no part, and a null argument throws NullReferenceException on the first
        /// member read. Because the method is static, a caller can pass any of the five slot
        /// fields.
        /// </summary>
        public static AINpcCreateClothesInfoSlot.AINpcCreateClothesSlot Convert(JsonAINpcCreateClothesInfoSlot.JsonAINpcCreateClothesSlot j)
        {
            var aINpcCreateClothesSlot = new AINpcCreateClothesInfoSlot.AINpcCreateClothesSlot()
            {
                IDs = j.IDs,
                C0 = j.C0,
                C1 = j.C1,
                C2 = j.C2,
                IDsP = j.IDsP,
                C0P = j.C0P,
                C1P = j.C1P,
                C2P = j.C2P
            };
            return aINpcCreateClothesSlot;
        }

        [System.Serializable]
        public class JsonAINpcCreateClothesSlot {
            public List<int> IDs = new List<int>();
            public List<string> C0 = new List<string>();
            public List<string> C1 = new List<string>();
            public List<string> C2 = new List<string>();
            public List<float> IDsP = new List<float>();
            public List<float> C0P = new List<float>();
            public List<float> C1P = new List<float>();
            public List<float> C2P = new List<float>();
        }
    }

    [System.Serializable]
    public class JsonAINpcCreateSupplyBagInfoKS {
        public string KeyInfo = "default";
    }


    [System.Serializable]
    public class JsonAINpcCreateSupplyBagInfo {
        public string KeyThis = "default";
        public int UnitsFood = 0;
        public int UnitsDrink = 0;
        public float ConsumeValueFood = 1400f;
        public float ConsumeTimeFood = 10f;
        public float ConsumeValueDrink = 1400f;
        public float ConsumeTimeDrink = 20f;
        /// <summary>
        /// Defaults to -1 when the input gives no ID.
        /// </summary>
        public int ItemSEIDDrink = -1;

    }


    [System.Serializable]
    public class JsonAINpcGroupAttackInfoKS {
        public string KeyInfo = "default";
    }


    [System.Serializable]
    public class JsonAINpcGroupAttackInfo {
        public string KeyThis = "default";
        public int MinEquipmentPoints = 75;
        public float EquipmentPointMultiplier = 1f;
        public float PrepareTimeDefault = 15f;
        public float PrepareTimeSiege = 15f;
        /// <summary>
        /// Packs two floats into one Vector2, defaulting to (10, 20).
        /// </summary>
        public Vector2 PrepareColonistWaitTime = new Vector2(10,20);
        public float PrepareStrategyProbabilityDefault = 1f;
        public float PrepareStrategyProbabilitySiege = 0f;
        public float AttackStrategyProbabilityDefault = 1f;
        public float AttackStrategyProbabilityDestruction = 0f;
        public float AttackStrategyProbabilityRevenge = 0f;
        public List<int> ItemsBuildComponentStrategySiege = new List<int>();
        /// <summary>
        /// Both event item references default to -1; the revenge time defaults to 60, written as an
        /// integer literal assigned to a float.
        /// </summary>
        public int ItemAIEventAttack = -1;
        public float ItemAIEventRevengeTime = 60;
        public int ItemAIEventRevenge = -1;

    }

    [System.Serializable]
    public class JsonAIDialogMainContainer {
        public List<JsonAIDialogContainer> AIDialogContainers = new List<JsonAIDialogContainer>();
    }

    [System.Serializable]
    public class JsonAIDialogContainer {
        public string KeyThis;
        public string KeyStartField;
        public List<JsonAIDialogField> AIDialogFields = new List<JsonAIDialogField>();
        public List<JsonAIDialogAnswer> AIDialogAnswers = new List<JsonAIDialogAnswer>();
        public List<JsonAIDialogAction> AIDialogActions = new List<JsonAIDialogAction>();
        public List<JsonAIDialogCondition> AIDialogConditions = new List<JsonAIDialogCondition>();
    }

    [System.Serializable]
    public class JsonAIDialogField {
        public string KeyThis;
        public JsonAIDialogText AIDialogText = new JsonAIDialogText();
        public bool IsTriggerTutorialCharismBarter;
        public bool IsTriggerTutorialCharismBarterRandom;
        public List<string> AIDialogAnswers = new List<string>();
        /// <summary>
        /// ActionType, ActionValue and ActionString have no initializers, so they start as null, 0
        /// and null. Compare JsonAIDialogAction, whose ActionValue starts at -1.
        /// </summary>
        public string ActionType;
        public int ActionValue;
        public string ActionString;
    }

    [System.Serializable]
    public class JsonAIDialogAnswer {
        public string KeyThis;
        public string ColorType;
        public JsonAIDialogText AIDialogText = new JsonAIDialogText();
        public List<string> AIDialogConditions = new List<string>();
        public List<string> AIDialogActions = new List<string>();
    }


    [System.Serializable]
    public class JsonAIDialogCondition {
        public string KeyThis;
        public string ConditionType;
        public bool BValue;
    }


    [System.Serializable]
    public class JsonAIDialogAction {
        public string ActionType;
        /// <summary>
        /// ActionValue starts at -1 and all five flags start false, so an action whose input names
        /// only its type and keys keeps those values.
        /// </summary>
        public int ActionValue = -1;
        public string KeyThis;
        public string KeyField;
        public bool IsCloseMenu = false;
        public bool IsOpenSkillMenuTarget = false;
        public bool IsOpenTradeMenu = false;
        public bool IsOpenQuestMenu = false;
        public bool IsWFSA = false;

    }

    [System.Serializable]
    public class JsonAIDialogText {
        public List<string> TRTs = new List<string>();
        public List<int> ActionValues = new List<int>();
        public List<string> KeysText = new List<string>();
        public List<string> KeysTextRem = new List<string>();
        public List<string> KeysTextRemName = new List<string>();

        /// <summary>
        /// Builds the runtime AIDialogText by assigning four lists by name, then passing each
        /// string in TRTs to AIDialogManager.GetTRTOfKey and appending the result to the target's
        /// TRTs. For example, TRTs of two keys yields two appended results, first key first. An
        /// empty TRTs adds nothing, and a null argument throws before anything is built.
        /// </summary>
        public static AIDialogText Convert (JsonAIDialogText j) {
            var aIDialogText = new AIDialogText() {
                ActionValues = j.ActionValues,
                KeysText = j.KeysText,
                KeysTextRem = j.KeysTextRem,
                KeysTextRemName = j.KeysTextRemName
            };

            // Runs after the object initializer, so results are appended to whatever TRTs list the
            // new AIDialogText already holds.
            foreach (string key in j.TRTs) {
                aIDialogText.TRTs.Add(AIDialogManager.GetTRTOfKey(key));
            }

            return aIDialogText;
        }
    }

    [System.Serializable]
    public class JsonAINpcGroupQuestCreateInfoKS {
        public string KeyInfo;
    }


    [System.Serializable]
    public class JsonAINpcGroupQuestCreateInfoContainerFinal {
        public List<JsonAINpcGroupQuestCreateInfoContainer> AINpcGroupQuestCreateInfoContainers = new List<JsonAINpcGroupQuestCreateInfoContainer>();
    }


    [System.Serializable]
    public class JsonAINpcGroupQuestCreateInfoContainer {
        public string KeyThis;
        public List<JsonAINpcGroupQuestCreateInfo> AINpcGroupQuestCreateInfos = new List<JsonAINpcGroupQuestCreateInfo>();
    }


    [System.Serializable]
    public class JsonAINpcGroupQuestCreateInfo {
        public string AITechKey;
        public float QuestAcceptTime = 1440f;
        public int MaxQuests = 1;
        public List<JsonAINpcGroupQuestCreateInfoSingle> AINpcGroupQuestCreateInfosSingle = new List<JsonAINpcGroupQuestCreateInfoSingle>();
    }

    [System.Serializable]
    public class JsonAINpcGroupQuestCreateInfoSingle {
        public string KeyQuest;
        public float Probability = 1f;
        public JsonAINpcGroupQuestOverrideValues AINpcGroupQuestOverrideValues = new JsonAINpcGroupQuestOverrideValues();
    }

    [System.Serializable]
    public class JsonAINpcGroupQuestOverrideValues {
        public int Difficulty = -1;
        public float Time = -1f;
        public int[] CurrencyCount = new int[0];
        public List<int> QuestItemIDs = new List<int> ();
        public List<int> QuestItemCounts = new List<int>();
        public List<int> TaskItemIDs = new List<int>();
        public List<int> TaskItemCounts = new List<int>();
        public List<int> RewardItemIDs = new List<int>();
        public List<int> RewardItemCounts = new List<int>();
        public int AIQuestNestEquipmentPoints = -1;
        public float AIQuestNestHealth = -1;
    }

    [System.Serializable]
    public class JsonAIQuestInfoContainer {
        public List<JsonAIQuestInfo> AIQuestInfos = new List<JsonAIQuestInfo>();
    }

    [System.Serializable]
    public class JsonAIQuestInfo {
        public string KeyThis = "default";
        public string TitleKey;
        public string HintKey;
        public List<string> DescriptionKeys = new List<string>();
        public int Difficulty;
        public string QuestType;
        public float Time = 1440f;
        public JsonAIQuestMPInfo AIQuestMPInfo = new JsonAIQuestMPInfo();
        public float ItemRange = 10f;
        public List<JsonAIQuestInfoTypeItem> AIQuestInfoTypeItems = new List<JsonAIQuestInfoTypeItem>();
        public JsonAIQuestInfoTypeQuestItemNest AIQuestInfoTypeQuestItemNest = new JsonAIQuestInfoTypeQuestItemNest();
        public JsonAIQuestInfoTypeGiveCreatureCorpse AIQuestInfoTypeGiveCreatureCorpse = new JsonAIQuestInfoTypeGiveCreatureCorpse();
        public JsonAIQuestInfoTypeTriggerEvent AIQuestInfoTypeTriggerEvent = new JsonAIQuestInfoTypeTriggerEvent();
        public JsonAIQuestInfoTypeTerrainJob AIQuestInfoTypeTerrainJob = new JsonAIQuestInfoTypeTerrainJob();
        /// <summary>
        /// Packs three ints into a Vector3Int, defaulting to (1, 1, 1); compare the plain int array
        /// of the same name in JsonAINpcGroupQuestOverrideValues.
        /// </summary>
        public Vector3Int CurrencyCount = new Vector3Int(1,1,1);
        public string RewardType;
        public List<JsonAIQuestInfoRewardItem> AIQuestInfoRewardItems = new List<JsonAIQuestInfoRewardItem>();
    }


    [System.Serializable]
    public class JsonAIQuestMPInfo {
        public bool IsMPQuest = false;
        public List<float> EquipmentPointFactors = new List<float>();
        public List<float> RewardCurrencyFactors = new List<float>();
    }


    [System.Serializable]
    public class JsonAIQuestInfoTypeItem {
        public int ItemID;
        public int Count;
        public float Probability = 1f;
    }


    [System.Serializable]
    public class JsonAIQuestInfoTypeQuestItemNest {
        public int QuestItemID;
        public int QuestItemCount;
        public string AnimalQuestKey;
        public int EquipmentPoints;
        public List<int> ItemCreatureIDsSpawn = new List<int>();
        public List<float> ItemCreaturesProbabilities = new List<float>();
        public List<float> ItemCreaturesStartWaitTimes = new List<float>();
        public List<int> ItemCreatureMaxUnits = new List<int>();
        public int MaxHealthNest;

        /// <summary>
        /// These three IDs have no initializers and start at 0.
        /// </summary>
        public int ItemNestID;
        public int ItemCreatureID;
        public int AIEventItemIDRageAttack;
    }


    [System.Serializable]
    public class JsonAIQuestInfoTypeGiveCreatureCorpse {
        public List<int> AllowedCreatures = new List<int>();
    }


    [System.Serializable]
    public class JsonAIQuestInfoTypeTriggerEvent {
        public List<int> ItemEventIDs = new List<int>();
    }


    [System.Serializable]
    public class JsonAIQuestInfoTypeTerrainJob {

    }


    [System.Serializable]
    public class JsonAIQuestInfoRewardItem {
        public int ItemID;
        public int Count;
        public float Probability = 1f;
    }


    [System.Serializable]
    public class JsonAITradePriceInfoContainer {
        public List<JsonAITradePriceInfo> AITradePriceInfos = new List<JsonAITradePriceInfo>();
    }

    [System.Serializable]
    public class JsonAITradePriceInfo {
        public int ItemID;
        public float Price;
    }


    [System.Serializable]
    public class JsonAITradeDirectInfoContainer {
        public List<JsonAITradeDirectInfo> AITradeDirectInfos = new List<JsonAITradeDirectInfo>();
    }

    [System.Serializable]
    public class JsonAITradeDirectInfo {
        public string KeyThis = "default";
        public float StartPriceModYou = 1f;
        public float StartPriceModTrader = 0.2f;
        public float StartPriceInfluenceYou = 1f;
        public float StartPriceInfluenceTrader = 0.25f;
        public float CurrencyDropWhenKilled = 0.5f;
        public int MaxCurrencyWhenKilled = 20000;
        /// <summary>
        /// Holds four decreasing factors by default: 1, 0.6, 0.4 and 0.2.
        /// </summary>
        public List<float> CurrencyCrimesFactor = new List<float>() { 1f, 0.6f, 0.4f, 0.2f };
        /// <summary>
        /// Packs three ints into one Vector3Int, defaulting to (100, 10, 10); the name lists its
        /// parts in X, Y, Z order.
        /// </summary>
        public Vector3Int CurrencyCount_Start_Step_Steps = new Vector3Int(100, 10, 10);
        /// <summary>
        /// ItemIDs, Allowed, MiCount, MaCount and Probabs are five separate lists, all empty by
        /// default, with no check here that their lengths match.
        /// </summary>
        public List<int> ItemIDs = new List<int>();
        public List<bool> Allowed = new List<bool>();
        public List<int> MiCount = new List<int>();
        public List<int> MaCount = new List<int>();
        public List<float> Probabs = new List<float>();
        /// <summary>
        /// GenerateColonists starts false and ColonistsCount starts at (0, 0).
        /// </summary>
        public bool GenerateColonists;
        public Vector2Int ColonistsCount = new Vector2Int(0, 0);

    }

    [System.Serializable]
    public class JsonAITradeBarterInfoContainers {
        public List<JsonAITradeBarterInfoContainer> AITradeBarterInfoContainers = new List<JsonAITradeBarterInfoContainer>();
    }

    [System.Serializable]
    public class JsonAITradeBarterInfoContainer {
        public string KeyThis;
        public List<JsonAITradeBarterInfo> AITradeBarterInfos = new List<JsonAITradeBarterInfo>();
    }

    [System.Serializable]
    public class JsonAITradeBarterInfo {
        /// <summary>
        /// MaxTiers starts at 0 and all four lists start empty.
        /// </summary>
        public int MaxTiers = 0;
        public List<JsonAITradeBarterAction> AITradeBarterActions = new List<JsonAITradeBarterAction>();
        public List<JsonAITradeBarterItemInfo> AIEventItemBarterInfoGetTarget = new List<JsonAITradeBarterItemInfo>();
        public List<JsonAITradeBarterItemInfo> AIEventItemBarterInfoGetInteractor = new List<JsonAITradeBarterItemInfo>();
        public List<JsonAITradeBarterRandomItemInfo> AITradeBarterRandomItemInfos = new List<JsonAITradeBarterRandomItemInfo>();
    }

    [System.Serializable]
    public class JsonAITradeBarterRandomItemInfo {
        public int ItemID;
        /// <summary>
        /// Counts has no initializer, so it is null after construction unless the input sets it,
        /// while AITechKeys starts as an empty list.
        /// </summary>
        public List<int> Counts;
        public List<string> AITechKeys = new List<string>();
    }

    [System.Serializable]
    public class JsonAITradeBarterItemInfo {
        public int ID;
        public List<JsonAITradeBarterItemStructX> AITradeBarterItemStructs = new List<JsonAITradeBarterItemStructX>();
    }

    [System.Serializable]
    public class JsonAITradeBarterItemStructX {
        /// <summary>
        /// SkillValue, Probability and RequiredCharsim start at 0, and PSIItemUnit is created by
        /// its initializer.
        /// </summary>
        public int ID;
        public int SkillValue;
        public float Probability;
        public float RequiredCharsim;
        public PSIItemUnit PSIItemUnit = new PSIItemUnit();
    }

    [System.Serializable]
    public class JsonAITradeBarterAction {
        /// <summary>
        /// ID, IDRemove and IDAdd start at 0 and CountRange at (1, 1); AITechKeys starts empty.
        /// </summary>
        public int ID = 0;
        public int IDRemove = 0;
        public int IDAdd = 0;
        public Vector2Int CountRange = new Vector2Int(1, 1);
        public int ActionValue;
        public List<string> AITechKeys = new List<string>();
    }

    [System.Serializable]
    public class JsonAIEndEventDefendInfoMainContainer {
        public List<JsonAIEndEventDefendInfoContainer> AIEndEventDefendInfoContainers = new List<JsonAIEndEventDefendInfoContainer>();
    }

    [System.Serializable]
    public class JsonAIEndEventDefendInfoContainer {
        public string KeyThis;
        public List<JsonAIEndEventDefendInfo> AIEndEventDefendInfos = new List<JsonAIEndEventDefendInfo>();
    }

    [System.Serializable]
    public class JsonAIEndEventDefendInfo {
        /// <summary>
        /// Entry fields are strings and ints without initializers, except TimePrepare, which starts
        /// at -1 and so differs from the 0 that TimeOffSet and the counts start at.
        /// </summary>
        public string Type;
        public string Target;
        public string SpawnPositionType;
        public float TimeOffSet;
        public float TimePrepare = -1;
        public string AIInfoContainerKey;
        public int AIInfoContainerIndex;
        public int Count;
        public int EquipmentPoints;
    }

    [System.Serializable]
    public class JsonAIEventsContainer {
        public List<JsonItemAIEvents.JsonItemAIEvent> JsonAIEvents = new List<JsonItemAIEvents.JsonItemAIEvent>();
    }


    [System.Serializable]
    public partial class JsonItemAIEvents {
        [System.Serializable]
        public partial class JsonItemAIEvent{
            /// <summary>
            /// Within one event, the text and sprite fields are strings and the nine sub-info
            /// objects below are created by their initializers. ColorType defaults to "default".
            /// </summary>
            public int ID;
            public string Title;
            public string Description;
            public string Description2;
            public string Hint;
            public string Sprite;
            public JsonAIEventSpawnRequirementInfoX AIEventSpawnRequirementInfo = new JsonAIEventSpawnRequirementInfoX();
            public JsonAIEventTriggerInfoX AIEventTriggerInfo = new JsonAIEventTriggerInfoX();
            public JsonAIEventColonistInfoX AIEventColonistInfo = new JsonAIEventColonistInfoX();
            public JsonAIEventLightningStrikeInfoX AIEventLightningStrikeInfo = new JsonAIEventLightningStrikeInfoX();
            public JsonAIEventCreateGroupInfoX AIEventCreateGroupInfo = new JsonAIEventCreateGroupInfoX();
            public JsonAIEventConsumeInfoX AIEventConsumeInfo = new JsonAIEventConsumeInfoX();
            public JsonAIEventMoodInfoX AIEventMoodInfo = new JsonAIEventMoodInfoX();
            public JsonAIEventDifficultyInfoX AIEventDifficultyInfo = new JsonAIEventDifficultyInfoX();
            public JsonAIEventEndEventInfoX AIEventEndEventInfo = new JsonAIEventEndEventInfoX();
            public float MinTime;
            public string ColorType = "default";
            public bool IsStopTimeOnStartSP;
            public bool IsNotOpeningOnClick = false;
            /// <summary>
            /// Unlike the sub-info objects above, this section has no initializer and stays null
            /// unless the input supplies it; the Convert for it on JsonItemAIEvents dereferences it
            /// at once and would throw on null.
            /// </summary>
            public JsonItemAIEventAnswerOptionSection JsonItemAIEventAnswerOptionSection;

            [System.Serializable]
            public class JsonAIEventSpawnRequirementInfoX {
                public int MinNpcCount;
            }

            [System.Serializable]
            public class JsonAIEventDifficultyInfoX {
                public bool IsBlockedByPeaceTime;
            }

            [System.Serializable]
            public class JsonAIEventMoodInfoX {
                public List<int> MoodIDsSuccessPlayer = new List<int>();
            }

            [System.Serializable]
            public class JsonAIEventTriggerInfoX {
                public string EventTypePlayer;
                /// <summary>
                /// Probability and ProbabilityMultiplier have no initializers and start at 0, while
                /// AITechKey defaults to "all".
                /// </summary>
                public float Probability;
                public float ProbabilityMultiplier;
                public bool IsTriggerDirectAttack;
                public bool IsNotUpdatingSchedule;
                public bool IsLockedByDemo;
                public string AITechKey = "all";
            }

            [System.Serializable]
            public class JsonAIEventCreateGroupInfoX {
                public string GroupKey;
            }

            [System.Serializable]
            public class JsonAIEventConsumeInfoX {
                /// <summary>
                /// TreshHold starts at 0 and RelatedSE at -1.
                /// </summary>
                public float TreshHold;
                public int RelatedSE = -1;
            }

            [System.Serializable]
            public class JsonAIEventColonistInfoX {
                public bool IsSetColonistsWeaponsArmed;
            }

            [System.Serializable]
            public partial class JsonAIEventLightningStrikeInfoX {
                /// <summary>
                /// Sets defaults in the constructor instead of field initializers. The three
                /// Vector2 values start at (80, 80), (350, 350) and (6, 10), MaxBuildComponnts at
                /// 12, FuelExplodeProbability at 1, and the two creature damages at 100 and 135.
                /// </summary>
                public JsonAIEventLightningStrikeInfoX() {
                    BuildComponentDamageValue = new Vector2(80, 80);
                    BuildComponentLoadValue = new Vector2(350, 350);
                    BuildComponentOverPoweredValue = new Vector2(6,10);
                    MaxBuildComponnts = 12;
                    FuelExplodeProbability = 1;
                    CreatureLightingStrikeDamage = 100;
                    CreatureLightingBurningDamage = 135;
                }

                public int MaxBuildComponnts;
                public float FuelExplodeProbability;
                public float CreatureLightingStrikeDamage;
                public float CreatureLightingBurningDamage;
            }

            [System.Serializable]
            public partial class JsonAIEventEndEventInfoX {
                /// <summary>
                /// EventItemIDFailed has no initializer and starts at 0.
                /// </summary>
                public int EventItemIDFailed;
            }


            /// <summary>
            /// Copies the seven members set in the constructor above, one to one, into
            /// ItemAIEvent.AIEventLightningStrikeInfoX; no value is scaled or clamped.
            /// </summary>
            public static ItemAIEvent.AIEventLightningStrikeInfoX Convert(JsonAIEventLightningStrikeInfoX j) {

                return new ItemAIEvent.AIEventLightningStrikeInfoX() {
                    BuildComponentDamageValue = j.BuildComponentDamageValue,
                    BuildComponentLoadValue = j.BuildComponentLoadValue,
                    BuildComponentOverPoweredValue = j.BuildComponentOverPoweredValue,
                    MaxBuildComponnts = j.MaxBuildComponnts,
                    FuelExplodeProbability = j.FuelExplodeProbability,
                    CreatureLightingStrikeDamage = j.CreatureLightingStrikeDamage,
                    CreatureLightingBurningDamage = j.CreatureLightingBurningDamage
                };
            }

            /// <summary>
            /// Builds the runtime end-event info. Sprites go through LoadSprites with false as the
            /// second argument, the four text lists go through
            /// LanguageManager.GetEntrysNotReplaceNullOrEmpty, and AIDefendKeys, EndEventTime and
            /// EventItemIDFailed are copied unchanged. The compiler picks between this overload and
            /// the lightning Convert by the static type of the argument.
            /// </summary>
            public static ItemAIEvent.AIEventEndEventInfoX Convert(JsonAIEventEndEventInfoX j) {

                return new ItemAIEvent.AIEventEndEventInfoX() {
                    Sprites = LoadSprites(j.Sprites, false),
                    Titles = LanguageManager.GetEntrysNotReplaceNullOrEmpty(j.Titles),
                    Descriptions = LanguageManager.GetEntrysNotReplaceNullOrEmpty(j.Descriptions),
                    Hints = LanguageManager.GetEntrysNotReplaceNullOrEmpty(j.Hints),
                    Lists = LanguageManager.GetEntrysNotReplaceNullOrEmpty(j.Lists),
                    AIDefendKeys = j.AIDefendKeys,
                    EndEventTime = j.EndEventTime,
                    EventItemIDFailed = j.EventItemIDFailed,
                };

            }

        }
        /// <summary>
        /// Walks JsonAIEventAnswerOptions by index and appends each converted option, so the result
        /// keeps the input order. An empty list gives an empty section, and a null section or list
        /// throws. It is declared on JsonItemAIEvents, not on the nested JsonItemAIEvent.
        /// </summary>
        public static ItemAIEventAnswerOptionSection Convert(JsonItemAIEventAnswerOptionSection j) {
            var itemAIEventAnswerOptionSection = new ItemAIEventAnswerOptionSection();
            for (int i = 0; i < j.JsonAIEventAnswerOptions.Count; i++) {
                itemAIEventAnswerOptionSection.ItemAIEventAnswerOptions.Add(Convert(j.JsonAIEventAnswerOptions[i]));
            }
            return itemAIEventAnswerOptionSection;
        }

        /// <summary>
        /// Only Title is passed through LanguageManager.GetEntry; Type, IsHighLight and
        /// EnabledOnEndEventIndices are copied as they are.
        /// </summary>
        public static ItemAIEventAnswerOption Convert(JsonItemAIEventAnswerOption j) {
            return new ItemAIEventAnswerOption() {
                Title = LanguageManager.GetEntry(j.Title),
                Type = j.Type,
                IsHighLight = j.IsHighLight,
                EnabledOnEndEventIndices = j.EnabledOnEndEventIndices
            };
        }
    }
}
