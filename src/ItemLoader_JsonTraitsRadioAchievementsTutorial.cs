/*
 * Holds the serializable shapes for JSON data on colonist traits, expectations, AI radio messages,
 * hair sets, achievements, pictures, tutorial sections and job command icons, all nested in the
 * static partial ItemLoader. Most classes only hold fields, and their initializers set the values
 * an entry keeps unless the data overwrites them. A few Convert methods build runtime types
 * (NpcTraitInfo, NpcExpectationInfo, AIRadioMessageInfo) by copying fields across one by one, so a
 * field added to one of those shapes must also be added to its Convert to reach the runtime
 * object. Each container class wraps a single list under a named field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;
using UnityEngine.UI;


public static partial class ItemLoader
{
    public partial class JsonNpcTraitInfo
    {
        /// <summary>
        /// Science trait data. Every SMID list starts empty rather than null, so an entry that
        /// leaves a list out still holds an empty list.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitScienceInfoX
        {
            /// <summary>
            /// NotResearchedTime has no initializer, so it is 0 unless the data sets it.
            /// </summary>
            public float NotResearchedTime;
            /// <summary>
            /// Each SMIDs list holds int IDs grouped by the event in its name; nothing in this file
            /// reads them.
            /// </summary>
            public List<int> SMIDsWhenResearchedTechnology = new List<int>();
            public List<int> SMIDsWhenResearchedPoint = new List<int>();
            public List<int> SMIDsWhenResearchedPointFailed = new List<int>();
            public List<int> SMIDsWhenNotResearchedSince = new List<int>();
            public List<int> SMIDsWhenAllResearched = new List<int>();
        }

        /// <summary>
        /// Status trait data. None of the three floats has an initializer, so each is 0 unless the
        /// data sets it.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitStatusInfoX
        {
            public float HealthAdditon;
            public float ViewRangeModifierWithGlasses;
            public float ViewRangeModifierWithoutGlasses;
            /// <summary>
            /// Schedules is a byte list, so each entry must lie in 0 to 255; a larger number in the
            /// data does not fit this type.
            /// </summary>
            public List<byte> Schedules = new List<byte>();
        }

        /// <summary>
        /// Mood trait data. Both modifiers start at 0, since neither field has an initializer.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitMoodInfoX
        {
            public float MoodInfluenceModifierUp;
            public float MoodInfluenceModifierDown;
        }

        /// <summary>
        /// Construction trait data with a single int, 0 unless the data sets it.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitConstructionInfoX
        {
            public int MultiFRValue;
        }

        /// <summary>
        /// Farmer trait data. The multiplier starts at 0, not 1, because the field has no
        /// initializer.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitFarmerInfoX
        {
            public float PlantGrowTimeMultiplier;
        }

        /// <summary>
        /// Day and night trait data. The four speed values start at 0, and the rain SMID list
        /// starts empty.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitDayNightInfoX
        {
            public float DayWorkSpeedValue;
            public float NightWorkSpeedValue;
            public float RainOnWorkSpeedValue;
            public float RainOffWorkSpeedValue;
            public List<int> SMIDsWhenRainTrue = new List<int>();
        }

        /// <summary>
        /// Room trait data. WantedBeautyFactor is an int here, while the expectation room shapes
        /// below use a float for a field of the same name.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitRoomInfoX
        {
            public int WantedSize;
            public int WantedBeautyFactor;
            public int WantedWindows;
            /// <summary>
            /// IsOnlyWood starts false. The window and wood outcomes each have a separate SMID list
            /// for the false case and the true case.
            /// </summary>
            public bool IsOnlyWood;
            public List<int> SMIDsWhenWantedWindowsFalse = new List<int>();
            public List<int> SMIDsWhenWantedWindowsTrue = new List<int>();
            public List<int> SMIDsOnlyWoodFalse = new List<int>();
            public List<int> SMIDsOnlyWoodTrue = new List<int>();
        }

        /// <summary>
        /// Trade trait data. PriceInfluence starts at 0.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitTradeInfoX
        {
            public float PriceInfluence;
        }

        [Serializable]
        public  class JsonNpcTraitCannibalInfoX
        {
            /// <summary>
            /// The defaults are 120 and 60. The trigger time sits below the full want time.
            /// </summary>
            public float TimeWantsHumanMeat = 120.0f;
            public float TimeLeftTrigger = 60.0f;
        }

        /// <summary>
        /// Relationship trait data, grouped into share-interest, share-trait, hated-by-all and
        /// liked-by-all sets. Each set has a flag, an influence value and a special SRID.
        /// </summary>
        [Serializable]
        public  class JsonNpcTraitRelationShipInfoX
        {
            /// <summary>
            /// Each flag turns on its matching influence value below.
            /// </summary>
            public bool IsShareInteresstInfluence;
            public bool IsShareTraitInfluence;
            public bool IsHatedByAllInfluence;
            public bool IsHatedByAllInfluenceIncludeSameTrait;
            public bool IsLikedByAllInfluence;
            public bool IsLikedByAllInfluenceIncludeSameTrait;

            /// <summary>
            /// Each influence value and special SRID defaults to -1. This keeps it separate from a
            /// real value of 0 when the data leaves it out.
            /// </summary>
            public int ShareInteresstInfluence = -1;
            public int ShareInteresstInfluenceSpecialSRID = -1;

            public int ShareTraitInfluence = -1;
            public int ShareTraitInfluenceSpecialSRID = -1;

            public int HatedByAllInfluence = -1;
            public int HatedByAllInfluenceSpecialSRID = -1;

            public int LikedByAllInfluence = -1;
            public int LikedByAllInfluenceSpecialSRID = -1;

            /// <summary>
            /// Both SRID lists start empty; the Convert method below hands these same list objects
            /// to the runtime type.
            /// </summary>
            public List<int> DiscardedSRIDs = new List<int>();
            public List<int> ImpactedSRIDs = new List<int>();

            /// <summary>
            /// The four conversation chances have no initializer, so each is 0 unless the data sets
            /// it.
            /// </summary>
            public float ConversationGoodProbabilityValue;
            public float ConversationComplimentProbabilityValue;
            public float ConversationInsultProbabilityValue;
            public float ConversationInsultFightProbabilityValue;

            /// <summary>
            /// Builds the runtime relationship info by copying all 22 fields. The -1 defaults pass
            /// through unchanged, and the two SRID lists are assigned, not copied, so a change to
            /// either list later shows in both objects.
            /// </summary>
            public NpcTraitInfo.NpcTraitRelationShipInfoX Convert()
            {
                var traitRelationShipInfo = new NpcTraitInfo.NpcTraitRelationShipInfoX
                {
                    IsShareInteresstInfluence = IsShareInteresstInfluence,
                    ShareInteresstInfluence = ShareInteresstInfluence,
                    ShareInteresstInfluenceSpecialSRID = ShareInteresstInfluenceSpecialSRID,

                    IsShareTraitInfluence = IsShareTraitInfluence,
                    ShareTraitInfluence = ShareTraitInfluence,
                    ShareTraitInfluenceSpecialSRID = ShareTraitInfluenceSpecialSRID,

                    IsHatedByAllInfluence = IsHatedByAllInfluence,
                    IsHatedByAllInfluenceIncludeSameTrait = IsHatedByAllInfluenceIncludeSameTrait,
                    HatedByAllInfluence = HatedByAllInfluence,
                    HatedByAllInfluenceSpecialSRID = HatedByAllInfluenceSpecialSRID,

                    IsLikedByAllInfluence = IsLikedByAllInfluence,
                    IsLikedByAllInfluenceIncludeSameTrait = IsLikedByAllInfluenceIncludeSameTrait,
                    LikedByAllInfluence = LikedByAllInfluence,
                    LikedByAllInfluenceSpecialSRID = LikedByAllInfluenceSpecialSRID,

                    DiscardedSRIDs = DiscardedSRIDs,
                    ImpactedSRIDs = ImpactedSRIDs,

                    ConversationGoodProbabilityValue = ConversationGoodProbabilityValue,
                    ConversationComplimentProbabilityValue = ConversationComplimentProbabilityValue,
                    ConversationInsultProbabilityValue = ConversationInsultProbabilityValue,
                    ConversationInsultFightProbabilityValue = ConversationInsultFightProbabilityValue,


                };

                return traitRelationShipInfo;
            }
        }
    }

    /// <summary>
    /// Names two trait keys that cannot be held together.
    /// </summary>
    [Serializable]
    public  class JsonNpcTraitConflictInfo
    {
        /// <summary>
        /// Neither key has an initializer, so a key the data leaves out stays null.
        /// </summary>
        public string Key0;
        public string Key1;
    }

	/// <summary>
	/// Wraps the list of expectation entries under the field name JsonNpcExpectationInfos.
	/// </summary>
	[Serializable]
    public  class JsonNpcExpectationInfoContainer
    {
        public List<JsonNpcExpectationInfo> JsonNpcExpectationInfos = new List<JsonNpcExpectationInfo>();
    }

    /// <summary>
    /// One colonist expectation. All five sub-info objects are created up front, so every entry
    /// holds each of them whichever ones its data fills in.
    /// </summary>
    [Serializable]
    public  class JsonNpcExpectationInfo
    {
        /// <summary>
        /// ID has no initializer, so an entry without one gets 0.
        /// </summary>
        public int ID;

        public string Key;
        public string Title;
        public string Description;
        /// <summary>
        /// ExpectationType is stored as a plain string; nothing in this file parses it.
        /// </summary>
        public string ExpectationType;

        /// <summary>
        /// EffectPoints is also kept as a string, not a number.
        /// </summary>
        public string EffectPoints;

        public JsonNpcExpectationGeneralInfoX NpcExpectationGeneralInfo = new JsonNpcExpectationGeneralInfoX();
        public JsonNpcExpectationRoomInfoX NpcExpectationRoomInfo = new JsonNpcExpectationRoomInfoX();
        public JsonNpcExpectationRoomFurnitueInfoX NpcExpectationRoomFurnitueInfo = new JsonNpcExpectationRoomFurnitueInfoX();
        public JsonNpcExpectationCommunityRoomInfoX NpcExpectationCommunityRoomInfo = new JsonNpcExpectationCommunityRoomInfoX();
        public JsonNpcExpectationHospitalRoomInfoX NpcExpectationHospitalRoomInfo = new JsonNpcExpectationHospitalRoomInfoX();

        /// <summary>
        /// General expectation outcomes: one SMID list for when the expectation is met and one for
        /// when it is not, both starting empty.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationGeneralInfoX
        {
            public List<int> SMIDsWhenNotMet = new List<int>();
            public List<int> SMIDsWhenMet = new List<int>();
        }

        /// <summary>
        /// Private room expectation data. It holds a wanted size and beauty, SMIDs for too small,
        /// too large, low beauty and high beauty, and four lists for particular room conditions.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationRoomInfoX
        {
            public int WantedSize;
            public float WantedBeautyFactor;

            /// <summary>
            /// These four SMIDs are single ints, not lists, and each is 0 unless the data sets it.
            /// </summary>
            public int SMIDRoomSizeSmall;
            public int SMIDRoomSizeLarge;
            public int SMIDRoomBeautyLow;
            public int SMIDRoomBeautyHigh;

            /// <summary>
            /// Each condition list starts empty, so a missing condition gives an empty list, not
            /// null.
            /// </summary>
            public List<int> SMIDsWhenOpenToNature = new List<int>();
            public List<int> SMIDsWhenNotBedRoom = new List<int>();
            public List<int> SMIDsWhenOpenConnection = new List<int>();
            public List<int> SMIDsWhenOtherColonistShares = new List<int>();

        }

        /// <summary>
        /// Furniture expectations can name wanted items in two ways, by numeric ID or by string
        /// key. Each list has its own static Convert below.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationRoomFurnitueInfoX
        {
            public List<JsonNpcExpectationIDProbabilityInfoX> IDProbabilityInfos = new List<JsonNpcExpectationIDProbabilityInfoX>();
            public List<JsonNpcExpectationKeyProbabilityInfoX> KeyProbabilityInfos = new List<JsonNpcExpectationKeyProbabilityInfoX>();

            public List<int> SMIDsWhenNotMet = new List<int>();
            public List<int> SMIDsWhenMet = new List<int>();
        }

        /// <summary>
        /// One wanted item named by ID, with an int weight.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationIDProbabilityInfoX
        {
            public int ID;
            /// <summary>
            /// The probability defaults to 1 so that entries without an explicit weight still count
            /// once.
            /// </summary>
            public int Probablity = 1;

            /// <summary>
            /// This produces one runtime entry per JSON entry, in the same order. An empty list
            /// gives an empty list, and a null list throws when it is enumerated.
            /// </summary>
            public static List<NpcExpectationInfo.NpcExpectationIDProbabilityInfoX> Convert(List<JsonNpcExpectationIDProbabilityInfoX> js)
            {
                // Each call builds a new result list. A single pass copies ID and Probablity into
                // a new runtime object for each entry.
                List<NpcExpectationInfo.NpcExpectationIDProbabilityInfoX> l = new List<NpcExpectationInfo.NpcExpectationIDProbabilityInfoX>();
                foreach (JsonNpcExpectationIDProbabilityInfoX j in js)
                {
                    NpcExpectationInfo.NpcExpectationIDProbabilityInfoX n = new NpcExpectationInfo.NpcExpectationIDProbabilityInfoX();
                    n.ID = j.ID;
                    n.Probablity = j.Probablity;
                    l.Add(n);
                }
                return l;
            }
        }

        /// <summary>
        /// One wanted item named by key. It has a weight, a count range and a list of AI tech IDs.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationKeyProbabilityInfoX
        {
            public string Key;
            public int Probablity = 1;
            /// <summary>
            /// The default range (1,1) means exactly one item is expected unless the data widens
            /// it.
            /// </summary>
            public Vector2Int CountRange = new Vector2Int(1, 1);
            /// <summary>
            /// RequiredAITechs starts empty, so an entry with no tech list has no tech requirement
            /// listed.
            /// </summary>
            public List<int> RequiredAITechs = new List<int>();

            /// <summary>
            /// This produces one runtime entry per JSON entry, in order. CountRange is a struct, so
            /// it is copied by value.
            /// </summary>
            public static List<NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX> Convert(List<JsonNpcExpectationKeyProbabilityInfoX> js)
            {
                // Each call makes a new list, but the runtime entries keep references to the JSON
                // entries' RequiredAITechs lists.
                List<NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX> l = new List<NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX>();
                foreach (JsonNpcExpectationKeyProbabilityInfoX j in js)
                {
                    NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX n = new NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX();
                    n.Key = j.Key;
                    n.Probablity = j.Probablity;
                    n.CountRange = j.CountRange;
                    // RequiredAITechs is shared by reference with the JSON entry, not copied.
                    n.RequiredAITechs = j.RequiredAITechs;
                    l.Add(n);
                }
                return l;
            }
        }


        /// <summary>
        /// Community room expectation data. It extends the private room fields with entertainment
        /// SMIDs, an unfinished-room SMID and a minimum count of different constructions.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationCommunityRoomInfoX
        {
            public int WantedSize;
            public  float WantedBeautyFactor;

            public int SMIDRoomSizeSmall;
            public int SMIDRoomSizeLarge;
            public int SMIDRoomBeautyLow;
            public int SMIDRoomBeautyHigh;
            public int SMIDRoomEntertainmentLow;
            public int SMIDRoomEntertainmentHigh;

	        /// <summary>
	        /// SMIDRoomUnfinished is a single int that starts at 0.
	        /// </summary>
	        public int SMIDRoomUnfinished;

            /// <summary>
            /// MinDifferentConstruction starts at 0 unless the data sets it.
            /// </summary>
            public int MinDifferentConstruction;

            /// <summary>
            /// The default is 20 per colonist, used when the data gives no value.
            /// </summary>
            public float WantedEntertainmentValuePerColonist = 20.0f;
        }

        /// <summary>
        /// This copies every field of the community room expectation one to one. A null argument
        /// throws.
        /// </summary>
        public static NpcExpectationInfo.NpcExpectationCommunityRoomInfoX Convert(JsonNpcExpectationCommunityRoomInfoX j)
        {
            // When the data leaves WantedEntertainmentValuePerColonist out, its default of 20 is
            // carried into the runtime object.
            return new NpcExpectationInfo.NpcExpectationCommunityRoomInfoX()
            {
                WantedSize = j.WantedSize,
                WantedBeautyFactor = j.WantedBeautyFactor,
                WantedEntertainmentValuePerColonist = j.WantedEntertainmentValuePerColonist,

                SMIDRoomSizeSmall = j.SMIDRoomSizeSmall,
                SMIDRoomSizeLarge = j.SMIDRoomSizeLarge,
                SMIDRoomBeautyLow = j.SMIDRoomBeautyLow,
                SMIDRoomBeautyHigh = j.SMIDRoomBeautyHigh,
                SMIDRoomEntertainmentLow = j.SMIDRoomEntertainmentLow,
                SMIDRoomEntertainmentHigh = j.SMIDRoomEntertainmentHigh,

                SMIDRoomUnfinished = j.SMIDRoomUnfinished,

                MinDifferentConstruction = j.MinDifferentConstruction

            };
        }

        /// <summary>
        /// Hospital room expectation data. It follows the room pattern, but bed SMIDs and a
        /// beds-per-colonist factor take the place of entertainment.
        /// </summary>
        [Serializable]
        public  class JsonNpcExpectationHospitalRoomInfoX
        {
            
            public int WantedSize;
            public float WantedBeautyFactor;
            public int SMIDRoomSizeSmall;
            public int SMIDRoomSizeLarge;
            public int SMIDRoomBeautyLow;
            public int SMIDRoomBeautyHigh;
            public int SMIDRoomBedsLow;
            public int SMIDRoomBedsHigh;

            public int SMIDRoomUnfinished;

	        /// <summary>
	        /// BedsPerColonitsFactor has no initializer, so it is 0 unless the data sets it.
	        /// </summary>
	        public float BedsPerColonitsFactor;
        }


        /// <summary>
        /// This copies every field of the hospital room expectation one to one. A null argument
        /// throws.
        /// </summary>
        public static NpcExpectationInfo.NpcExpectationHospitalRoomInfoX Convert(JsonNpcExpectationHospitalRoomInfoX j)
        {
            return new NpcExpectationInfo.NpcExpectationHospitalRoomInfoX()
            {
                WantedSize = j.WantedSize,
                WantedBeautyFactor = j.WantedBeautyFactor,

                SMIDRoomSizeSmall = j.SMIDRoomSizeSmall,
                SMIDRoomSizeLarge = j.SMIDRoomSizeLarge,
                SMIDRoomBeautyLow = j.SMIDRoomBeautyLow,
                SMIDRoomBeautyHigh = j.SMIDRoomBeautyHigh,
                SMIDRoomBedsLow = j.SMIDRoomBedsLow,
                SMIDRoomBedsHigh = j.SMIDRoomBedsHigh,

                SMIDRoomUnfinished = j.SMIDRoomUnfinished,

                BedsPerColonitsFactor = j.BedsPerColonitsFactor
            };
        }


    }


    /// <summary>
    /// Wraps the list of AI radio message entries under the field name AIRadioMessageInfos.
    /// </summary>
    [Serializable]
    public class JsonAIRadioMessagesContainer
    {
        public List<JsonAIRadioMessageInfo> AIRadioMessageInfos = new List<JsonAIRadioMessageInfo>();
    }

    /// <summary>
    /// One AI radio message type, with sprites, pricing, timing, an optional related event and a
    /// list of options.
    /// </summary>
    [Serializable]
    public class JsonAIRadioMessageInfo
    {
        /// <summary>
        /// KeyThis and the other strings have no initializer, so any the data leaves out stay null.
        /// </summary>
        public string KeyThis;

        public string MessageType;

        public string Title;

        public string Sprite;
        public string SpriteInvalid;

        /// <summary>
        /// PriceGeneral starts at 1 rather than 0.
        /// </summary>
        public float PriceGeneral = 1f;

        /// <summary>
        /// These fields hold defaults used when the data file gives no value.
        /// </summary>
        public float Time = 2880f;
        public float TimeDown = 360f;
        public int TimeSteps = 4;
        public float TimePrice = 3f;
        public float TimeCall = 10f;

        /// <summary>
        /// PerSlotPrices starts empty; nothing here links its length to TimeSteps.
        /// </summary>
        public List<float> PerSlotPrices = new List<float>();

        /// <summary>
        /// The default of -1 means no related event is set.
        /// </summary>
        public int AIEventIDReleated = -1;
        /// <summary>
        /// AIEventCoolDownTime starts at 100 whether or not a related event ID is set.
        /// </summary>
        public float AIEventCoolDownTime = 100f;

        /// <summary>
        /// The options list starts empty, so a message without options has none.
        /// </summary>
        public List<JsonAIRadioMessageOption> AIRadioMessageOptions = new List<JsonAIRadioMessageOption>();

        /// <summary>
        /// One option of a radio message. Sprite, Title and TradeIcon are names that stay
        /// unresolved until Convert runs.
        /// </summary>
        [Serializable]
        public class JsonAIRadioMessageOption
        {
            public string Sprite;
            public string Title;
            public string TradeIcon;
            /// <summary>
            /// Price starts at 1, so an option with no price in the data costs 1 after conversion.
            /// </summary>
            public float Price = 1f;
        }

        /// <summary>
        /// Looks up Title through LanguageManager.GetEntry and loads Sprite through
        /// ItemLoader.LoadSprite with false. TradeIcon is kept as a string. Price is cast from
        /// float to decimal and rounded to two places with decimal.Round's default, which rounds
        /// halves to even: 2.125 becomes 2.12, while 2.126 becomes 2.13. A NaN or a float above the
        /// decimal range throws OverflowException during the cast.
        /// </summary>
        public static AIRadioMessageInfo.AIRadioMessageOption Convert(JsonAIRadioMessageOption j)
        {
            return new AIRadioMessageInfo.AIRadioMessageOption()
            {
                Title = LanguageManager.GetEntry(j.Title),
                TradeIcon = j.TradeIcon,
                Sprite = ItemLoader.LoadSprite(j.Sprite, false),
                Price = decimal.Round((decimal)j.Price, 2)
            };
        }

    }

	/// <summary>
	/// Has no access modifier, so as a nested class it is private to ItemLoader. It keeps male and
	/// female hair sets in separate lists.
	/// </summary>
	[Serializable]
    class JsonColonistCreatorContainer
    {
        public List<JsonNpcHairSet> NpcHairSetsMale = new List<JsonNpcHairSet>();
        public List<JsonNpcHairSet> NpcHairSetsFemale = new List<JsonNpcHairSet>();
    }

    /// <summary>
    /// One hair set. It is private to ItemLoader and refers to its sprites and textures by string
    /// name.
    /// </summary>
    [Serializable]
    class JsonNpcHairSet
    {
        /// <summary>
        /// ID has no initializer, so a set without one gets 0.
        /// </summary>
        public int ID;

        public string Title;
        public string SpriteSprite;
        public string TextureSprite;
        public string ItemSprite;
        public string TextureHair;

        
    }


    /// <summary>
    /// Wraps the list of achievement goals under the field name AchievementGoals.
    /// </summary>
    [Serializable]
    public class JsonAchivementsContainer
    {
        public List<JsonAchievementGoal> AchievementGoals = new List<JsonAchievementGoal>();
    }

    /// <summary>
    /// One achievement. AchievementVerifyType is kept as a string, and the goal infos start as an
    /// empty list.
    /// </summary>
    [Serializable]
    public  class JsonAchievementGoal
    {
        public string KeyThis;
        public string Title;
        public string AchievementVerifyType;

        public List<JsonAchivementGoalInfo> AchievementGoalInfos = new List<JsonAchivementGoalInfo>();
    }

    /// <summary>
    /// One goal entry. Its ints and floats start at 0, so only the fields the data sets hold values
    /// other than 0.
    /// </summary>
    [Serializable]
    public  class JsonAchivementGoalInfo
    {
        public string AchivemenGoal;

        public int ItemIDDefault;
        public int CountDefault;
        public float ValueDefault;
        public int ItemIDSE;
        public float ValueSE;
        public int ItemIDBuildComponent;
        public int ItemIDDefaultCombined;
    }

	/// <summary>
	/// Wraps the list of picture entries under the field name PictureInfos.
	/// </summary>
	[Serializable]
    public class JsonPictureInfosContainer
    {
        public List<JsonPictureInfo> PictureInfos = new List<JsonPictureInfo>();
    }

    /// <summary>
    /// One unlockable picture with a normal icon and a locked icon. PictureType and PictureSection
    /// are kept as strings.
    /// </summary>
    [Serializable]
    public  class JsonPictureInfo
    {
        public string Key;
        public string Title;
        public string SpriteIcon;
        public string SpriteIconLocked;
        public string TexturePicture;

        public string PictureType;
        public string PictureSection;

        /// <summary>
        /// IsAchivementRequired starts false, and AchievementKey starts null unless the data sets
        /// it.
        /// </summary>
        public bool IsAchivementRequired;
        public string AchievementKey;
    }


    /// <summary>
    /// Wraps the list of tutorial sections under the field name JsonTutorialSections.
    /// </summary>
    [Serializable]
    public  class JsonTutorialContainer
    {
        public List<JsonTutorialSection> JsonTutorialSections = new List<JsonTutorialSection>();
    }

    /// <summary>
    /// One tutorial section. Pages is a separate int, and nothing in this class ties it to the
    /// number of entries in TutorialPageInfos.
    /// </summary>
    [Serializable]
    public  class JsonTutorialSection
    {
        public string Key;
        /// <summary>
        /// Pages has no initializer, so a section that leaves it out has 0.
        /// </summary>
        public int Pages;
        public bool IsLockedByDemo;
        public bool IsTriggeredAlways;
        public bool IsAllowPrevSection;
        public bool IsAllowNextSection;

        /// <summary>
        /// Each first-event trigger flag starts false, so a section fires only on the triggers its
        /// data turns on.
        /// </summary>
        public bool IsTriggeredByFirstColonistRquest;
        public bool IsTriggeredByFirstCombat;
        public bool IsTriggeredByFirstStatus;
        public bool IsTriggeredByFirstTrader;
        public bool IsTriggeredByFirstCommunityRoom;
        public bool IsTriggeredByFirstRoomOccupancy;
        public bool IsTriggeredByFirstHospitalRoom;

        public bool IsVisibleAlways;

        /// <summary>
        /// Three lists of int IDs that trigger the section. All start empty.
        /// </summary>
        public List<int> TriggersScienceField = new List<int>();
        public List<int> TriggersBuildComponents = new List<int>();
        public List<int> TriggersBuildComponentsBuild = new List<int>();

        /// <summary>
        /// Starts empty, so a section only gets a science-field visibility condition when the data
        /// lists one.
        /// </summary>
        public List<int> IsVisibleByScienceField = new List<int>();

        public List<JsonTutorialPageInfo> TutorialPageInfos = new List<JsonTutorialPageInfo>();

        /// <summary>
        /// Extra content for one page, located by PageIndex, not by the entry's position in the
        /// list.
        /// </summary>
        [Serializable]
        public  class JsonTutorialPageInfo
        {
            /// <summary>
            /// PageIndex has no initializer, so a page entry without one points at index 0.
            /// </summary>
            public int PageIndex;

            public List<JsonTutorialSectionArrow> TutorialSectionArrows = new List<JsonTutorialSectionArrow>();
        }

        /// <summary>
        /// One on-screen arrow with a 2D position, a rotation, a text and a movement flag that
        /// starts false.
        /// </summary>
        [Serializable]
        public   class JsonTutorialSectionArrow
        {
            public Vector2 Position;
            public float Rotation;
            public string Text;
            public bool IsMovementOn;

        }
    }



    /// <summary>
    /// Private to ItemLoader, like the hair set types. It wraps the job command icon list under the
    /// field name JsonColonistJobCommandIcons.
    /// </summary>
    [Serializable]
    class JsonNpcJobCommandIconContainer
    {
        public List<JsonNpcJobCommandIcon> JsonColonistJobCommandIcons = new List<JsonNpcJobCommandIcon>();
    }

    /// <summary>
    /// One job command icon, with separate sprite names for its valid and invalid states.
    /// </summary>
    [Serializable]
    class JsonNpcJobCommandIcon
    {
        public int ID;
        public string SpriteValid;
        public string SpriteInvalid;
    }
    }
