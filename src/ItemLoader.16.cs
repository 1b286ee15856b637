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
        [Serializable]
        public  class JsonNpcTraitScienceInfoX
        {
            public float NotResearchedTime;
            public List<int> SMIDsWhenResearchedTechnology = new List<int>();
            public List<int> SMIDsWhenResearchedPoint = new List<int>();
            public List<int> SMIDsWhenResearchedPointFailed = new List<int>();
            public List<int> SMIDsWhenNotResearchedSince = new List<int>();
            public List<int> SMIDsWhenAllResearched = new List<int>();
        }

        [Serializable]
        public  class JsonNpcTraitStatusInfoX
        {
            public float HealthAdditon;
            public float ViewRangeModifierWithGlasses;
            public float ViewRangeModifierWithoutGlasses;
            public List<byte> Schedules = new List<byte>();
        }

        [Serializable]
        public  class JsonNpcTraitMoodInfoX
        {
            public float MoodInfluenceModifierUp;
            public float MoodInfluenceModifierDown;
        }

        [Serializable]
        public  class JsonNpcTraitConstructionInfoX
        {
            public int MultiFRValue;
        }

        [Serializable]
        public  class JsonNpcTraitFarmerInfoX
        {
            public float PlantGrowTimeMultiplier;
        }

        [Serializable]
        public  class JsonNpcTraitDayNightInfoX
        {
            public float DayWorkSpeedValue;
            public float NightWorkSpeedValue;
            public float RainOnWorkSpeedValue;
            public float RainOffWorkSpeedValue;
            public List<int> SMIDsWhenRainTrue = new List<int>();
        }

        [Serializable]
        public  class JsonNpcTraitRoomInfoX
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

            public List<int> DiscardedSRIDs = new List<int>();
            public List<int> ImpactedSRIDs = new List<int>();

            public float ConversationGoodProbabilityValue;
            public float ConversationComplimentProbabilityValue;
            public float ConversationInsultProbabilityValue;
            public float ConversationInsultFightProbabilityValue;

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
        public string Key0;
        public string Key1;
    }

	[Serializable]
    public  class JsonNpcExpectationInfoContainer
    {
        public List<JsonNpcExpectationInfo> JsonNpcExpectationInfos = new List<JsonNpcExpectationInfo>();
    }

    [Serializable]
    public  class JsonNpcExpectationInfo
    {
        public int ID;

        public string Key;
        public string Title;
        public string Description;
        public string ExpectationType;

        public string EffectPoints;

        public JsonNpcExpectationGeneralInfoX NpcExpectationGeneralInfo = new JsonNpcExpectationGeneralInfoX();
        public JsonNpcExpectationRoomInfoX NpcExpectationRoomInfo = new JsonNpcExpectationRoomInfoX();
        public JsonNpcExpectationRoomFurnitueInfoX NpcExpectationRoomFurnitueInfo = new JsonNpcExpectationRoomFurnitueInfoX();
        public JsonNpcExpectationCommunityRoomInfoX NpcExpectationCommunityRoomInfo = new JsonNpcExpectationCommunityRoomInfoX();
        public JsonNpcExpectationHospitalRoomInfoX NpcExpectationHospitalRoomInfo = new JsonNpcExpectationHospitalRoomInfoX();

        [Serializable]
        public  class JsonNpcExpectationGeneralInfoX
        {
            public List<int> SMIDsWhenNotMet = new List<int>();
            public List<int> SMIDsWhenMet = new List<int>();
        }

        [Serializable]
        public  class JsonNpcExpectationRoomInfoX
        {
            public int WantedSize;
            public float WantedBeautyFactor;

            public int SMIDRoomSizeSmall;
            public int SMIDRoomSizeLarge;
            public int SMIDRoomBeautyLow;
            public int SMIDRoomBeautyHigh;

            public List<int> SMIDsWhenOpenToNature = new List<int>();
            public List<int> SMIDsWhenNotBedRoom = new List<int>();
            public List<int> SMIDsWhenOpenConnection = new List<int>();
            public List<int> SMIDsWhenOtherColonistShares = new List<int>();

        }

        [Serializable]
        public  class JsonNpcExpectationRoomFurnitueInfoX
        {
            public List<JsonNpcExpectationIDProbabilityInfoX> IDProbabilityInfos = new List<JsonNpcExpectationIDProbabilityInfoX>();
            public List<JsonNpcExpectationKeyProbabilityInfoX> KeyProbabilityInfos = new List<JsonNpcExpectationKeyProbabilityInfoX>();

            public List<int> SMIDsWhenNotMet = new List<int>();
            public List<int> SMIDsWhenMet = new List<int>();
        }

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
            public List<int> RequiredAITechs = new List<int>();

            /// <summary>
            /// This produces one runtime entry per JSON entry, in order. CountRange is a struct, so
            /// it is copied by value.
            /// </summary>
            public static List<NpcExpectationInfo.NpcExpectationKeyProbabilityInfoX> Convert(List<JsonNpcExpectationKeyProbabilityInfoX> js)
            {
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

	        public int SMIDRoomUnfinished;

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


    [Serializable]
    public class JsonAIRadioMessagesContainer
    {
        public List<JsonAIRadioMessageInfo> AIRadioMessageInfos = new List<JsonAIRadioMessageInfo>();
    }

    [Serializable]
    public class JsonAIRadioMessageInfo
    {
        public string KeyThis;

        public string MessageType;

        public string Title;

        public string Sprite;
        public string SpriteInvalid;

        public float PriceGeneral = 1f;

        /// <summary>
        /// These fields hold defaults used when the data file gives no value.
        /// </summary>
        public float Time = 2880f;
        public float TimeDown = 360f;
        public int TimeSteps = 4;
        public float TimePrice = 3f;
        public float TimeCall = 10f;

        public List<float> PerSlotPrices = new List<float>();

        /// <summary>
        /// The default of -1 means no related event is set.
        /// </summary>
        public int AIEventIDReleated = -1;
        public float AIEventCoolDownTime = 100f;

        public List<JsonAIRadioMessageOption> AIRadioMessageOptions = new List<JsonAIRadioMessageOption>();

        [Serializable]
        public class JsonAIRadioMessageOption
        {
            public string Sprite;
            public string Title;
            public string TradeIcon;
            public float Price = 1f;
        }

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

	[Serializable]
    class JsonColonistCreatorContainer
    {
        public List<JsonNpcHairSet> NpcHairSetsMale = new List<JsonNpcHairSet>();
        public List<JsonNpcHairSet> NpcHairSetsFemale = new List<JsonNpcHairSet>();
    }

    [Serializable]
    class JsonNpcHairSet
    {
        public int ID;

        public string Title;
        public string SpriteSprite;
        public string TextureSprite;
        public string ItemSprite;
        public string TextureHair;

        
    }


    [Serializable]
    public class JsonAchivementsContainer
    {
        public List<JsonAchievementGoal> AchievementGoals = new List<JsonAchievementGoal>();
    }

    [Serializable]
    public  class JsonAchievementGoal
    {
        public string KeyThis;
        public string Title;
        public string AchievementVerifyType;

        public List<JsonAchivementGoalInfo> AchievementGoalInfos = new List<JsonAchivementGoalInfo>();
    }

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

	[Serializable]
    public class JsonPictureInfosContainer
    {
        public List<JsonPictureInfo> PictureInfos = new List<JsonPictureInfo>();
    }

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

        public bool IsAchivementRequired;
        public string AchievementKey;
    }


    [Serializable]
    public  class JsonTutorialContainer
    {
        public List<JsonTutorialSection> JsonTutorialSections = new List<JsonTutorialSection>();
    }

    [Serializable]
    public  class JsonTutorialSection
    {
        public string Key;
        public int Pages;
        public bool IsLockedByDemo;
        public bool IsTriggeredAlways;
        public bool IsAllowPrevSection;
        public bool IsAllowNextSection;

        public bool IsTriggeredByFirstColonistRquest;
        public bool IsTriggeredByFirstCombat;
        public bool IsTriggeredByFirstStatus;
        public bool IsTriggeredByFirstTrader;
        public bool IsTriggeredByFirstCommunityRoom;
        public bool IsTriggeredByFirstRoomOccupancy;
        public bool IsTriggeredByFirstHospitalRoom;

        public bool IsVisibleAlways;

        public List<int> TriggersScienceField = new List<int>();
        public List<int> TriggersBuildComponents = new List<int>();
        public List<int> TriggersBuildComponentsBuild = new List<int>();

        public List<int> IsVisibleByScienceField = new List<int>();

        public List<JsonTutorialPageInfo> TutorialPageInfos = new List<JsonTutorialPageInfo>();

        [Serializable]
        public  class JsonTutorialPageInfo
        {
            public int PageIndex;

            public List<JsonTutorialSectionArrow> TutorialSectionArrows = new List<JsonTutorialSectionArrow>();
        }

        [Serializable]
        public   class JsonTutorialSectionArrow
        {
            public Vector2 Position;
            public float Rotation;
            public string Text;
            public bool IsMovementOn;

        }
    }



    [Serializable]
    class JsonNpcJobCommandIconContainer
    {
        public List<JsonNpcJobCommandIcon> JsonColonistJobCommandIcons = new List<JsonNpcJobCommandIcon>();
    }

    [Serializable]
    class JsonNpcJobCommandIcon
    {
        public int ID;
        public string SpriteValid;
        public string SpriteInvalid;
    }
    }

public class CreatureAnimationController : MonoBehaviour {

    [SerializeField]
    public Animator Animator;

    /// <summary>
    /// Drives a layer weight from 0 to 1 or back at Speed per second, scaled by the caller's
    /// modifier. CurrentTransition always stays within 0..1.
    /// </summary>
    protected class LayerWeighter
    {
        public int Layer;

        public float CurrentTransition = 0.0f;

        public bool IsUp;

        public float Speed;

        public LayerWeighter()
        {
        }

        public void Update(float speedModifier)
        {
            if (!IsInTransition())
                return;

            if (IsUp)
                CurrentTransition += Speed * speedModifier * NTTimeManager.DELTA;
            else
                CurrentTransition -= Speed * speedModifier * NTTimeManager.DELTA;

            // The clamp makes the value land exactly on 0 or 1. That is what lets IsInTransition
            // compare floats with ==. Example: with Speed 2, modifier 1 and DELTA 0.1, each update
            // adds 0.2, and a rise from 0 reaches exactly 1 after five updates.
            CurrentTransition = Mathf.Clamp01(CurrentTransition);
        }

        /// <summary>
        /// A weighter is at rest only when it sits at the end it is heading toward. If it is at 0
        /// with IsUp true, or at 1 with IsUp false, it still counts as moving.
        /// </summary>
        public bool IsInTransition()
        {
            if (CurrentTransition == 0.0f && IsUp == false)
                return false;

            if (CurrentTransition == 1.0f && IsUp == true)
                return false;

            return true;
        }

        /// <summary>
        /// Speed is not part of the save, so it must be set again after loading, or a weighter
        /// still in transition will not move.
        /// </summary>
        public void Load(SaveAnimationController.SaveLayerWeighter save)
        {
            CurrentTransition = save.CurrentTransition;
            IsUp = save.IsUp;
            Layer = save.Layer;
        }

        public  SaveAnimationController.SaveLayerWeighter Save()
        {
            return new SaveAnimationController.SaveLayerWeighter() { CurrentTransition = CurrentTransition, IsUp = IsUp, Layer = Layer };
        }
    }



    public SaveAnimationController Save(SaveAnimationController save)
    {
        // Each array is rebuilt at the animator's current size, so reusing a save object drops its
        // old arrays instead of merging with them.
        save.SaveLayers = new SaveAnimationController.SaveLayer[Animator.layerCount];
        for (int i = 0; i < Animator.layerCount; i++)
        {
            save.SaveLayers[i] = new SaveAnimationController.SaveLayer() { Index = i, Weight = Animator.GetLayerWeight(i) };
        }

        save.SaveParameters = new SaveAnimationController.SaveParameter[Animator.parameterCount];
        for (int i = 0; i < Animator.parameterCount; i++)
        {
            SaveAnimationController.SaveParameter newSaveParameter = new SaveAnimationController.SaveParameter();
            newSaveParameter.Name = Animator.parameters[i].name;

            // Type codes are 0 for Bool, 1 for Float and 2 for Int. Load reads the same codes, so
            // the two methods must change together. Trigger parameters match no branch, so their
            // entry keeps only its name and default type, and the restored trigger state is not
            // saved.
            if (Animator.parameters[i].type == AnimatorControllerParameterType.Bool)
            {
                newSaveParameter.Type = 0;
                newSaveParameter.ValueBool = Animator.GetBool(newSaveParameter.Name);
            }

            if (Animator.parameters[i].type == AnimatorControllerParameterType.Float)
            {
                newSaveParameter.Type = 1;
                newSaveParameter.ValueFloat = Animator.GetFloat(newSaveParameter.Name);
            }

            if (Animator.parameters[i].type == AnimatorControllerParameterType.Int)
            {
                newSaveParameter.Type = 2;
                newSaveParameter.ValueInt = Animator.GetInteger(newSaveParameter.Name);
            }

            save.SaveParameters[i] = newSaveParameter;
        }
        // Only the current state of each layer is captured. Transition and next-clip info are read
        // here but not stored, so a layer caught mid-transition comes back in its source state.
        save.SaveStates = new SaveAnimationController.SaveState[Animator.layerCount];
        for (int i = 0; i < Animator.layerCount; i++)
        {
            save.SaveStates[i] = new SaveAnimationController.SaveState();

            AnimatorStateInfo animatorStateInfo = Animator.GetCurrentAnimatorStateInfo(i);
            AnimatorTransitionInfo animatorTransitionInfo = Animator.GetAnimatorTransitionInfo(i);
            AnimatorClipInfo[] animatorClipInfo = Animator.GetCurrentAnimatorClipInfo(i);
            AnimatorClipInfo[] animatorNextClipInfo = Animator.GetNextAnimatorClipInfo(i);

            save.SaveStates[i].Layer = i;
            save.SaveStates[i].NormalizedTime = animatorStateInfo.normalizedTime;
            save.SaveStates[i].Hash = animatorStateInfo.fullPathHash;
            save.SaveStates[i].Hash1 = animatorStateInfo.tagHash;
            save.SaveStates[i].Hash2 = animatorStateInfo.shortNameHash;
            // Each layer is stored under the name of its first current clip, so every layer must
            // be playing at least one clip when this runs. Load replays that name as a state name,
            // so it only restores correctly when the state is named like its clip.
            save.SaveStates[i].Name = animatorClipInfo[0].clip.name;
        }




        return save;

    }

    public void Load(SaveAnimationController save)
    {
        // Restore order is layer weights, then parameters, then states. Setting parameters before
        // Play means any transition conditions checked on the first update see the saved values.
        for (int i = 0; i < save.SaveLayers.Length; i++)
            Animator.SetLayerWeight(save.SaveLayers[i].Index, save.SaveLayers[i].Weight);

        // Entries are matched by name, not by index. A save taken from a controller with a
        // different parameter list still applies to any names the two share.
        for (int i = 0; i < save.SaveParameters.Length; i++)
        {
            SaveAnimationController.SaveParameter loadParameter = save.SaveParameters[i];
            if (loadParameter.Type == 0)
                Animator.SetBool(loadParameter.Name, loadParameter.ValueBool);
            if (loadParameter.Type == 1)
                Animator.SetFloat(loadParameter.Name, loadParameter.ValueFloat);
            if (loadParameter.Type == 2)
                Animator.SetInteger(loadParameter.Name, loadParameter.ValueInt);

        }

        for (int i = 0; i < save.SaveStates.Length; i++)
        {
            // The clip name saved in Save is passed here as a state name. The saved time is
            // normalized, so 0.5 resumes halfway through the state, whatever the clip length.
            Animator.Play(save.SaveStates[i].Name, save.SaveStates[i].Layer, save.SaveStates[i].NormalizedTime);
        }

        // Movement speed is zeroed after the states are replayed, so a restored creature starts
        // standing still whatever speed parameter was saved. Subclasses decide which animator
        // parameter this touches.
        SetFloatSpeed(0);

        // This forces one evaluation so the restored weights, parameters and states show on the
        // very next frame. It also advances every layer by 0.1 seconds past the saved normalized
        // time.
        Animator.Update(0.1f);

    }

	/// <summary>
	/// This is a no-op hook. Subclasses map the value onto their own animator parameter.
	/// </summary>
	public virtual  void SetFloatSpeedTool(float speed)
    {

    }


	public virtual  void SetFloatSpeed(float speed)
    {

    }


	public virtual  void SetFloatVelocity(float velocity)
    {

    }


	public virtual  void TriggerAttack(EquipmentBase.EQUIPMENTTYPE equipmentType, int index)
    {

    }

	public virtual  void LateUpdateAnimationController()
    {

    }


    /// <summary>
    /// NULL is the default when no specific sleep pose is requested.
    /// </summary>
    public enum SLEEP_STATE { NULL, DB_LEFT_0, DB_RIGHT_0, SPACESHIP };

    /// <summary>
    /// The base controller does nothing here. Creature-specific subclasses supply the behaviour.
    /// </summary>
    public virtual void SetSleeping(int index, bool value, SLEEP_STATE sleepState = global::CreatureAnimationController.SLEEP_STATE.NULL)
    {
	}

    public virtual void SetAlive(int index)
    {
    }


    public virtual void SetImmobilized(int index)
    {

    }

    public virtual void SetDead(int index)
    {

    }


    /// <summary>
    /// The base controller has no such state and returns -1. Subclasses that support it override
    /// this with a real index.
    /// </summary>
    public virtual  int GetSleepIndex()
    {
        return -1;
    }

    public virtual  int GetImmobilizedIndex()
    {
        return -1;
    }

    public virtual  int GetDeadIndex()
    {
        return -1;
    }


    public virtual int GetHatchIndex()
    {
        return -1;
    }


    public virtual int GetFromUnderGroundIndex()
    {
        return -1;
    }


    public virtual int GetToUnderGroundIndex()
    {
        return -1;
    }

    /// <summary>
    /// The base controller starts at no offset.
    /// </summary>
    public virtual float GetFromUnderGroundStartOffSet()
    {
        return 0.0f;
    }


}
