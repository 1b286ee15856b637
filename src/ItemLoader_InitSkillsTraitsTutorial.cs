/*
 * Reads a set of JSON data files and turns each record into the runtime info object that a game
 * manager expects. Each loader follows the same path: CreatePath builds the file path from a
 * location constant, LoadT deserializes the file into a container, and each entry is converted and
 * handed to its manager, usually followed by a log line. During conversion, text keys are resolved
 * through LanguageManager, images are loaded with LoadSprite or LoadTexture2D, and key strings are
 * mapped to enum-like values by lookups on the owning manager. The file also holds serializable
 * save classes that snapshot the static Settings and the tutorial state, plus several static init
 * counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class ItemLoader {

    #region PATH_AND_NAMES

    //ai
    /// <summary>
    /// All paths are relative. Each loader passes its path through CreatePath before reading.
    /// </summary>

    //attributes

    //creature

    //wall decoration

    //tutorial

    #endregion

 
    #region NPC_SKILL_INFO

    private static void LoadJsonSkills() {
        // CreatePath turns the relative location constant into the path that LoadT reads, and
        // LoadT deserializes that file into the skill container.
        string destination = CreatePath(LOC_NPC_SKILLS);
        JsonNpcSkillInfoContainer jc = LoadT<JsonNpcSkillInfoContainer>(destination);

        // Attribute-modifier icons are registered by key before any skill is built, so they are
        // already in NpcAttributeManager when the skill entries below are processed.
        foreach (JsonAttModIconInfo ji in jc.JsonAttModIconInfos) {
            NpcAttributeManager.AddAttModIcon(ji.Key, LoadSprite(ji.Sprite, false));
        }

        foreach (JsonNpcSkillInfo j in jc.JsonNpcSkillInfos) {
            // The numeric ID is cast straight to SKILL_TYPE, so IDs in the JSON must match the
            // enum's values. Both lists start empty and are only pre-sized to the JSON counts; the
            // loops below fill them.
            NpcSkillInfo i = new NpcSkillInfo() {
                SkillType = (NpcAttributeManager.SKILL_TYPE)j.ID,
                Title = LanguageManager.GetEntry(j.Title),
                Description = LanguageManager.GetEntry(j.Description),
                SpriteValid = LoadSprite(j.SpriteValid, false),
                SpriteInValid = LoadSprite(j.SpriteInvalid, false),
                NpcAttributeInfos = new List<NpcAttributeInfo>(j.NpcAttributeInfos.Count),
                NpcSkillInfoAttributes = new List<NpcSkillInfoAttribute>(j.NpcSkillInfoAttributes.Count)
            };

            // Modifiers attached to the skill itself are tagged with cause SKILL. The nested loop
            // further down tags modifiers of individual skill attributes as SKILL_ATT, so the two
            // sources stay distinguishable after loading.
            for (int k = 0; k < j.NpcAttributeInfos.Count; k++) {
                JsonNpcAttributeInfo jo = j.NpcAttributeInfos[k];
                i.NpcAttributeInfos.Add(new NpcAttributeInfo() {
                    ID = jo.ID,
                    AttrType = NpcAttributeManager.GetAttModFromKey(jo.AttrType),
                    Type = jo.Type,
                    Value = jo.Value,
                    AttrCause = NpcAttributeManager.ATT_MOD_CAUSE.SKILL
                });
            }

            // Each skill attribute carries its own name, sprites, required points, prerequisite
            // list and modifiers. Each one is fully built before it is added to the skill.
            for (int k = 0; k < j.NpcSkillInfoAttributes.Count; k++) {
                JsonNpcSkillInfoAttribute jo = j.NpcSkillInfoAttributes[k];
                // RequiredNpcSkillInfos is allocated as a byte array with the same length as the
                // JSON list and is filled element by element by the loop further down.
                NpcSkillInfoAttribute jp = new NpcSkillInfoAttribute() {
                    ID = jo.ID,
                    Name = LanguageManager.GetEntry(jo.Name),
                    Description = LanguageManager.GetEntry(jo.Description),
                    Position = jo.Position,
                    SpriteValid = LoadSprite(jo.SpriteValid, false),
                    SpriteInValid = LoadSprite(jo.SpriteInvalid, false),
                    RequiredPoints = jo.RequiredPoints,
                    RequiredNpcSkillInfos = new byte[jo.RequiredNpcSkillInfos.Count],
                    NpcAttributeInfos = new List<NpcAttributeInfo>(jo.NpcAttributeInfos.Count)
                };

                // Same conversion as the skill-level loop above, except that the cause is
                // SKILL_ATT instead of SKILL.
                for (int k1 = 0; k1 < jo.NpcAttributeInfos.Count; k1++) {
                    JsonNpcAttributeInfo jp1 = jo.NpcAttributeInfos[k1];
                    jp.NpcAttributeInfos.Add(new NpcAttributeInfo() {
                        ID = jp1.ID,
                        AttrType = NpcAttributeManager.GetAttModFromKey(jp1.AttrType),
                        Type = jp1.Type,
                        Value = jp1.Value,
                        AttrCause = NpcAttributeManager.ATT_MOD_CAUSE.SKILL_ATT
                    });
                }

                // Copies the prerequisite entries in order, so index k1 in the array matches index
                // k1 in the JSON list.
                for (int k1 = 0; k1 < jo.RequiredNpcSkillInfos.Count; k1++) {
                    jp.RequiredNpcSkillInfos[k1] = jo.RequiredNpcSkillInfos[k1];
                }
                i.NpcSkillInfoAttributes.Add(jp);
            }
            // The skill is handed to NpcSkillManager only after all of its nested lists are
            // complete, so the manager never sees a partly built skill.
            MainManager.NpcSkillManager.LoadSkillInfo(i);
            Log.Writeln("Skill Loaded " + i.Title + " | " + i.SkillType);
        }
    }
    #endregion

    #region NPC_ATTRIBUTE_INFO

    /// <summary>
    /// Leaves AttrCause and CauseType at their defaults. Callers set them afterwards, as
    /// GetNpcAttributeInfosList and the skill loader do.
    /// </summary>
    public static NpcAttributeInfo ConvertJsonNpcAttributeInfo(JsonNpcAttributeInfo j) {
        return new NpcAttributeInfo() {
            ID = j.ID,
            AttrType = NpcAttributeManager.GetAttModFromKey(j.AttrType),
            Type = j.Type,
            Value = j.Value
        };
    }

    /// <summary>
    /// Builds a new list on every call and stamps each converted entry with the given cause and
    /// cause type. An empty input gives an empty list. Example: a trait with ID 5 and two JSON
    /// entries yields two infos, each with cause TRAIT and CauseType 5. Without arguments the
    /// defaults UNKNOWN and -1 are used.
    /// </summary>
    public static List<NpcAttributeInfo> GetNpcAttributeInfosList(List<JsonNpcAttributeInfo> jc, NpcAttributeManager.ATT_MOD_CAUSE cause = NpcAttributeManager.ATT_MOD_CAUSE.UNKNOWN, int causeType = -1) {
        List<NpcAttributeInfo> npcAttributeInfos = new List<NpcAttributeInfo>();
        foreach (JsonNpcAttributeInfo j in jc) {
            NpcAttributeInfo n = ConvertJsonNpcAttributeInfo(j);
            n.AttrCause = cause;
            n.CauseType = causeType;
            npcAttributeInfos.Add(n);
        }
        return npcAttributeInfos;
    }

    #endregion

    #region NPC_TRAIT_INFO

    /// <summary>
    /// Loads all traits first, then the two kinds of trait conflict pairs. The conflicts are read
    /// from the same container after every trait in the file has been registered.
    /// </summary>
    private static void LoadJsonTraits() {
        string destination = CreatePath(LOC_NPC_TRAITS);
        JsonNpcTraitInfoContainer jc = LoadT<JsonNpcTraitInfoContainer>(destination);

        foreach (JsonNpcTraitInfo j in jc.JsonNpcTraitInfos) {
            // EffectPoints is only looked up in LanguageManager when it is non-empty. A null or
            // empty value is stored unchanged. Title, Description and EffectPoints keep both the
            // localized text and the raw key, through the *Key fields.
            NpcTraitInfo i = new NpcTraitInfo() {
                IsLockedByDemo = j.IsLockedByDemo,
                ID = j.ID,
                SortIndex = j.SortIndex,
                Key = j.Key,
                TraitType = NpcTraitManager.GetTraitTypeOfKey(j.TraitType),
                Title = LanguageManager.GetEntry(j.Title),
                Description = LanguageManager.GetEntry(j.Description),
                EffectPoints = string.IsNullOrEmpty(j.EffectPoints) ? j.EffectPoints : LanguageManager.GetEntry(j.EffectPoints),
                NewGameValue = j.NewGameValue,
                SpawnValue = j.SpawnValue,
                Price = j.Price,
                IsValueInfluencedByAIMelee = j.IsValueInfluencedByAIMelee,
                IsValueInfluencedByAIRange = j.IsValueInfluencedByAIRange,
                DiscardedMoodIDs = j.DiscardedMoodIDs,
                TitleKey = j.Title,
                DescriptionKey = j.Description,
                EffectPointsKey = j.EffectPoints
            };

            // The three loops map key strings to job sections and skill types and add them to
            // collections the new NpcTraitInfo already holds. foreach over a null JSON list
            // throws, so each of these lists has to be present in the data.
            foreach (string s in j.DisabledJobSection) {
                i.DisabledJobSections.Add(NpcJobManager.GetNpcJobSectionByKey(s));
            }

            foreach (string s in j.DisabledSkills) {
                i.DisabledSkills.Add(NpcAttributeManager.GetSkillTypeByKey(s));
            }

            // The JSON field SupportJobSection fills BoostJobSections; the two sides use different
            // names for the same list.
            foreach (string s in j.SupportJobSection) {
                i.BoostJobSections.Add(NpcJobManager.GetNpcJobSectionByKey(s));
            }

            // The trait's modifiers are tagged with cause TRAIT, and the trait ID is used as
            // CauseType, so each modifier can be traced back to the trait that produced it.
            i.NpcAttributeInfos = GetNpcAttributeInfosList(j.NpcAttributeInfos, NpcAttributeManager.ATT_MOD_CAUSE.TRAIT, i.ID);

            // From here on, each JSON sub-info is copied field by field onto the matching
            // sub-object of the trait. A field added to one of these sub-infos is only carried
            // over if a matching assignment is added here.
            i.NpcTraitInfoKill.SMIDsWhenKillEnemyColonist = j.NpcTraitKillInfo.SMIDsWhenKillEnemyColonist;
            i.NpcTraitInfoKill.SMIDsWhenKillOwnColonist = j.NpcTraitKillInfo.SMIDsWhenKillOwnColonist;
            i.NpcTraitInfoKill.SMIDsWhenKillAnimal = j.NpcTraitKillInfo.SMIDsWhenKillAnimal;

            i.NpcTraitWeaponInfo.SMIDsWhenArmWeapon = j.NpcTraitWeaponInfo.SMIDsWhenArmWeapon;
            i.NpcTraitWeaponInfo.SMIDsWhenUnarmWeapon = j.NpcTraitWeaponInfo.SMIDsWhenUnarmWeapon;

            i.NpcTraitSuppliesInfo.IsWantMedicalSupplies = j.NpcTraitSuppliesInfo.IsWantMedicalSupplies;
            i.NpcTraitSuppliesInfo.ColonistMuliplier = j.NpcTraitSuppliesInfo.ColonistMuliplier;
            i.NpcTraitSuppliesInfo.RangePositive = j.NpcTraitSuppliesInfo.RangePositive;
            i.NpcTraitSuppliesInfo.RangeNegative = j.NpcTraitSuppliesInfo.RangeNegative;
            i.NpcTraitSuppliesInfo.RangeDefault = j.NpcTraitSuppliesInfo.RangeDefault;
            i.NpcTraitSuppliesInfo.SMIDsPositive = j.NpcTraitSuppliesInfo.SMIDsPositive;
            i.NpcTraitSuppliesInfo.SMIDsNegative = j.NpcTraitSuppliesInfo.SMIDsNegative;

            i.NpcTraitScienceInfo.SMIDsWhenResearchedPoint = j.NpcTraitScienceInfo.SMIDsWhenResearchedPoint;
            i.NpcTraitScienceInfo.SMIDsWhenResearchedPointFailed = j.NpcTraitScienceInfo.SMIDsWhenResearchedPointFailed;
            i.NpcTraitScienceInfo.SMIDsWhenResearchedTechnology = j.NpcTraitScienceInfo.SMIDsWhenResearchedTechnology;
            i.NpcTraitScienceInfo.SMIDsWhenNotResearchedSince = j.NpcTraitScienceInfo.SMIDsWhenNotResearchedSince;
            i.NpcTraitScienceInfo.SMIDsWhenAllResearched = j.NpcTraitScienceInfo.SMIDsWhenAllResearched;
            i.NpcTraitScienceInfo.NotResearchedTime = j.NpcTraitScienceInfo.NotResearchedTime;

            i.NpcTraitStatusInfo.HealthAdditon = j.NpcTraitStatusInfo.HealthAdditon;
            i.NpcTraitStatusInfo.Schedules = j.NpcTraitStatusInfo.Schedules;
            i.NpcTraitStatusInfo.ViewRangeModifierWithGlasses = j.NpcTraitStatusInfo.ViewRangeModifierWithGlasses;
            i.NpcTraitStatusInfo.ViewRangeModifierWithoutGlasses = j.NpcTraitStatusInfo.ViewRangeModifierWithoutGlasses;

            i.NpcTraitMoodInfo.MoodInfluenceModifierUp = j.NpcTraitMoodInfo.MoodInfluenceModifierUp;
            i.NpcTraitMoodInfo.MoodInfluenceModifierDown = j.NpcTraitMoodInfo.MoodInfluenceModifierDown;

            i.NpcTraitConstructionInfo.MultiFRValue = j.NpcTraitConstructionInfo.MultiFRValue;

            i.NpcTraitFarmerInfo.PlantGrowTimeMultiplier = j.NpcTraitFarmerInfo.PlantGrowTimeMultiplier;

            i.NpcTraitDayNightInfo.DayWorkSpeedValue = j.NpcTraitDayNightInfo.DayWorkSpeedValue;
            i.NpcTraitDayNightInfo.NightWorkSpeedValue = j.NpcTraitDayNightInfo.NightWorkSpeedValue;
            i.NpcTraitDayNightInfo.RainOnWorkSpeedValue = j.NpcTraitDayNightInfo.RainOnWorkSpeedValue;
            i.NpcTraitDayNightInfo.RainOffWorkSpeedValue = j.NpcTraitDayNightInfo.RainOffWorkSpeedValue;
            i.NpcTraitDayNightInfo.SMIDsWhenRainTrue = j.NpcTraitDayNightInfo.SMIDsWhenRainTrue;

            i.NpcTraitRoomInfo.WantedSize = j.NpcTraitRoomInfo.WantedSize;
            i.NpcTraitRoomInfo.WantedBeautyFactor = j.NpcTraitRoomInfo.WantedBeautyFactor;
            i.NpcTraitRoomInfo.WantedWindows = j.NpcTraitRoomInfo.WantedWindows;
            i.NpcTraitRoomInfo.SMIDsWhenWantedWindowsFalse = j.NpcTraitRoomInfo.SMIDsWhenWantedWindowsFalse;
            i.NpcTraitRoomInfo.SMIDsWhenWantedWindowsTrue = j.NpcTraitRoomInfo.SMIDsWhenWantedWindowsTrue;
            i.NpcTraitRoomInfo.IsOnlyWood = j.NpcTraitRoomInfo.IsOnlyWood;
            i.NpcTraitRoomInfo.SMIDsOnlyWoodFalse = j.NpcTraitRoomInfo.SMIDsOnlyWoodFalse;
            i.NpcTraitRoomInfo.SMIDsOnlyWoodTrue = j.NpcTraitRoomInfo.SMIDsOnlyWoodTrue;

            i.NpcTraitTradeInfo.PriceInfluence = j.NpcTraitTradeInfo.PriceInfluence;

            i.NpcTraitCannibalInfo.TimeWantsHumanMeat = j.NpcTraitCannibalInfo.TimeWantsHumanMeat;
            i.NpcTraitCannibalInfo.TimeLeftTrigger = j.NpcTraitCannibalInfo.TimeLeftTrigger;

            // Unlike the sub-infos above, the relationship info is built by the JSON object's own
            // Convert method and replaces the sub-object as a whole.
            i.NpcTraitRelationShipInfo = j.NpcTraitRelationShipInfo.Convert();

            // Registration happens after every sub-info has been filled.
            NpcTraitManager.LoadTraitInfo(i);
            Log.Writeln("Trait Loaded " + i.Title + " | " + i.TraitType);
        }

        // Each entry is a pair of trait keys. Ordinary conflicts go to LoadTraitConflictInfo, and
        // the RS list below goes to a separate registration method.
        foreach (JsonNpcTraitConflictInfo j in jc.JsonNpcTraitConflictInfos) {
            NpcTraitManager.LoadTraitConflictInfo(j.Key0, j.Key1);
            Log.Writeln("TraitConflict Loaded " + j.Key0 + " | " + j.Key1);
        }

        foreach (JsonNpcTraitConflictInfo j in jc.JsonNpcTraitConflictInfosRS) {
            NpcTraitManager.LoadTraitConflictInfoRS(j.Key0, j.Key1);
            Log.Writeln("TraitConflictRS Loaded " + j.Key0 + " | " + j.Key1);
        }
    }

    #endregion

    #region NPC_EXPECTATION_INFO

    /// <summary>
    /// Follows the same pattern as the trait loader: build the info with localized text and raw
    /// keys, copy the sub-infos, then register it with NpcExpectationManager.
    /// </summary>
    private static void LoadJsonExpectations() {
        string destination = CreatePath(LOC_NPC_EXPECTATIONS);
        JsonNpcExpectationInfoContainer jc = LoadT<JsonNpcExpectationInfoContainer>(destination);

        foreach (JsonNpcExpectationInfo j in jc.JsonNpcExpectationInfos) {
            // EffectPoints follows the same rule as for traits: it is localized only when
            // non-empty, and the raw key is kept in EffectPointsKey.
            NpcExpectationInfo i = new NpcExpectationInfo() {
                ID = j.ID,
                Key = j.Key,
                Title = LanguageManager.GetEntry(j.Title),
                Description = LanguageManager.GetEntry(j.Description),
                EffectPoints = string.IsNullOrEmpty(j.EffectPoints) ? j.EffectPoints : LanguageManager.GetEntry(j.EffectPoints),
                ExpectationType = NpcExpectationManager.GetExpectationTypeByKey(j.ExpectationType),
                TitleKey = j.Title,
                DescriptionKey = j.Description,
                EffectPointsKey = j.EffectPoints
            };

            // The general and room sub-infos are copied field by field onto objects the
            // expectation already holds.
            i.NpcExpectationGeneralInfo.SMIDsWhenNotMet = j.NpcExpectationGeneralInfo.SMIDsWhenNotMet;
            i.NpcExpectationGeneralInfo.SMIDsWhenMet = j.NpcExpectationGeneralInfo.SMIDsWhenMet;

            i.NpcExpectationRoomInfo.WantedSize = j.NpcExpectationRoomInfo.WantedSize;
            i.NpcExpectationRoomInfo.WantedBeautyFactor = j.NpcExpectationRoomInfo.WantedBeautyFactor;
            i.NpcExpectationRoomInfo.SMIDsWhenOpenToNature = j.NpcExpectationRoomInfo.SMIDsWhenOpenToNature;
            i.NpcExpectationRoomInfo.SMIDsWhenNotBedRoom = j.NpcExpectationRoomInfo.SMIDsWhenNotBedRoom;
            i.NpcExpectationRoomInfo.SMIDsWhenOpenConnection = j.NpcExpectationRoomInfo.SMIDsWhenOpenConnection;
            i.NpcExpectationRoomInfo.SMIDsWhenOtherColonistShares = j.NpcExpectationRoomInfo.SMIDsWhenOtherColonistShares;
            i.NpcExpectationRoomInfo.SMIDRoomSizeSmall = j.NpcExpectationRoomInfo.SMIDRoomSizeSmall;
            i.NpcExpectationRoomInfo.SMIDRoomSizeLarge = j.NpcExpectationRoomInfo.SMIDRoomSizeLarge;
            i.NpcExpectationRoomInfo.SMIDRoomBeautyLow = j.NpcExpectationRoomInfo.SMIDRoomBeautyLow;
            i.NpcExpectationRoomInfo.SMIDRoomBeautyHigh = j.NpcExpectationRoomInfo.SMIDRoomBeautyHigh;

            // Furniture probabilities come in two lists, one keyed by ID and one keyed by key
            // string. Each list is converted by a static Convert on its nested JSON type.
            i.NpcExpectationRoomFurnitueInfo.IDProbabilityInfos = JsonNpcExpectationInfo.JsonNpcExpectationIDProbabilityInfoX.Convert(j.NpcExpectationRoomFurnitueInfo.IDProbabilityInfos);
            i.NpcExpectationRoomFurnitueInfo.KeyProbabilityInfos = JsonNpcExpectationInfo.JsonNpcExpectationKeyProbabilityInfoX.Convert(j.NpcExpectationRoomFurnitueInfo.KeyProbabilityInfos);
            i.NpcExpectationRoomFurnitueInfo.SMIDsWhenMet = j.NpcExpectationRoomFurnitueInfo.SMIDsWhenMet;
            i.NpcExpectationRoomFurnitueInfo.SMIDsWhenNotMet = j.NpcExpectationRoomFurnitueInfo.SMIDsWhenNotMet;

            // The community-room and hospital-room infos are built whole by overloads of
            // JsonNpcExpectationInfo.Convert, chosen by argument type, and replace the existing
            // sub-objects.
            i.NpcExpectationCommunityRoomInfo = JsonNpcExpectationInfo.Convert(j.NpcExpectationCommunityRoomInfo);
            i.NpcExpectationHospitalRoomInfo = JsonNpcExpectationInfo.Convert(j.NpcExpectationHospitalRoomInfo);

            NpcExpectationManager.LoadNpcExpectationInfo(i);
            Log.Writeln("Expectation Loaded " + i.Title + " | " + i.ExpectationType);
        }
    }

    #endregion

    #region AIRADIOMESSAGECONTAINER

    /// <summary>
    /// Each radio message goes through Convert below and is added to AIRadioMessageManager. The log
    /// line uses the localized title.
    /// </summary>
    private static void LoadJsonAIRadioMessages() {
        string destination = CreatePath(LOC_AIRADIOMESSAGES);
        JsonAIRadioMessagesContainer jc = LoadT<JsonAIRadioMessagesContainer>(destination);

        foreach (JsonAIRadioMessageInfo j in jc.AIRadioMessageInfos) {
            AIRadioMessageInfo i = Convert(j);
            AIRadioMessageManager.AddFromItemLoader(i);
            Log.Writeln("Loaded AIRadioMessage: " + i.Title);
        }
    }

    /// <summary>
    /// Prices arrive as float, are cast to decimal and rounded to two places with decimal.Round's
    /// default banker's rounding. Example: 12.345f casts to 12.345m, which rounds to 12.34 because
    /// the digit kept is already even. The overloads of Convert in this class are chosen by
    /// argument type.
    /// </summary>
    public static AIRadioMessageInfo Convert(JsonAIRadioMessageInfo j) {
        AIRadioMessageInfo k = new AIRadioMessageInfo() {
            KeyThis = j.KeyThis,
            MessageType = AIRadioMessageManager.GetMessageTypeOfKey(j.MessageType),
            Sprite = LoadSprite(j.Sprite, false),
            SpriteInvalid = LoadSprite(j.SpriteInvalid, false),
            Title = LanguageManager.GetEntry(j.Title),
            PriceGeneral = decimal.Round((decimal)j.PriceGeneral, 2),
            Time = j.Time,
            TimeDown = j.TimeDown,
            TimeSteps = j.TimeSteps,
            TimePrice = decimal.Round((decimal)j.TimePrice, 2),
            TimeCall = j.TimeCall,
            AIEventIDReleated = j.AIEventIDReleated,
            AIEventCoolDownTime = j.AIEventCoolDownTime
        };

        // Per-slot prices get the same rounding and are appended in JSON order to the list the new
        // info already holds.
        foreach (float f in j.PerSlotPrices) { k.PerSlotPrices.Add(decimal.Round((decimal)f, 2)); }

        // Each option is converted by the nested type's static Convert and appended in order.
        foreach (JsonAIRadioMessageInfo.JsonAIRadioMessageOption p in j.AIRadioMessageOptions) { k.AIRadioMessageOptions.Add(JsonAIRadioMessageInfo.Convert(p)); }

        return k;
    }

    #endregion

    #region COLONISTCREATOR

    /// <summary>
    /// Because this is an iterator, none of its body runs until the caller starts iterating it, for
    /// example as a coroutine. All of the loading happens on the first step, and it then yields
    /// null once.
    /// </summary>
    private static IEnumerator LoadColonistCreator() {
        string destination = CreatePath(LOC_COLONISTCREATOR);
        JsonColonistCreatorContainer jc = LoadT<JsonColonistCreatorContainer>(destination);

        // Male hair sets are loaded before female ones, each through the private Convert overload
        // for JsonNpcHairSet.
        foreach (JsonNpcHairSet j in jc.NpcHairSetsMale)
            NpcCustomizationManager.LoadNpcHairSetMale(Convert(j));
        foreach (JsonNpcHairSet j in jc.NpcHairSetsFemale)
            NpcCustomizationManager.LoadNpcHairSetFemale(Convert(j));
        yield return null;
    }

    /// <summary>
    /// The icon and sprite images are loaded as sprites, while the texture and hair images are
    /// loaded as Texture2D.
    /// </summary>
    private static NpcHairSet Convert(JsonNpcHairSet j) {
        return new NpcHairSet() {
            ID = j.ID,
            Title = LanguageManager.GetEntry(j.Title),
            ItemSprite = LoadSprite(j.ItemSprite, false),
            SpriteSprite = LoadSprite(j.SpriteSprite, false),
            TextureSprite = LoadTexture2D(j.TextureSprite, false),
            TextureHair = LoadTexture2D(j.TextureHair, false)
        };
    }

    #endregion

    #region AIACHIEVEMENTCONTAINER

    /// <summary>
    /// Each goal is converted, added to AIAchievementManager and logged by its key, not by its
    /// title.
    /// </summary>
    private static void LoadJsonAIAchievements() {
        string destination = CreatePath(LOC_AIACHIEVEMENT);
        JsonAchivementsContainer jc = LoadT<JsonAchivementsContainer>(destination);

        foreach (JsonAchievementGoal j in jc.AchievementGoals) {
            AchievementGoal i = Convert(j);
            AIAchievementManager.AddFromItemLoader(i);
            Log.Writeln("Loaded AIAchievement: " + i.KeyThis);
        }
    }

    /// <summary>
    /// The verify type is resolved from its key. Each goal info is then converted by the overload
    /// below and appended in JSON order.
    /// </summary>
    public static AchievementGoal Convert(JsonAchievementGoal j) {
        AchievementGoal jc = new AchievementGoal() {
            KeyThis = j.KeyThis,
            Title = LanguageManager.GetEntry(j.Title),
            AchievementVerifyType = AIAchievementManager.GetAchievementVerifyTypeOfKey(j.AchievementVerifyType)
        };

        foreach (JsonAchivementGoalInfo j1 in j.AchievementGoalInfos) {
            jc.AchievementGoalInfos.Add(Convert(j1));
        }

        return jc;
    }

    /// <summary>
    /// Only the goal kind is resolved through AIAchievementManager; the item IDs, counts and values
    /// are copied unchanged.
    /// </summary>
    public static AchievementGoalInfo Convert(JsonAchivementGoalInfo j) {
        AchievementGoalInfo j1 = new AchievementGoalInfo() {
            AchievemenGoal = AIAchievementManager.GetAchievementGoalOfKey(j.AchivemenGoal),
            CountDefault = j.CountDefault,
            ItemIDDefault = j.ItemIDDefault,
            ValueDefault = j.ValueDefault,
            ItemIDSE = j.ItemIDSE,
            ValueSE = j.ValueSE,
            ItemIDBuildComponent = j.ItemIDBuildComponent,
            ItemIDDefaultCombined = j.ItemIDDefaultCombined
        };

        return j1;
    }



    #endregion

    #region PICTUREINFOS

    /// <summary>
    /// Each picture is converted, registered with BuildPictureManager and logged with both its
    /// title and its key.
    /// </summary>
    private static void LoadPictureInfos() {
        string destination = CreatePath(LOC_PICTUREINFOS);
        JsonPictureInfosContainer jc = LoadT<JsonPictureInfosContainer>(destination);

        foreach (JsonPictureInfo j in jc.PictureInfos) {
            PictureInfo i = Convert(j);
            BuildPictureManager.AddFromItemLoader(i);
            Log.Writeln("PictureInfo Loaded " + i.Title + " | " + i.Key);
        }
    }

    /// <summary>
    /// Picture type and section are resolved from their keys. AchievementKey is copied as given
    /// alongside IsAchivementRequired.
    /// </summary>
    public static PictureInfo Convert(JsonPictureInfo j) {
        PictureInfo j1 = new PictureInfo() {
            Key = j.Key,
            Title = LanguageManager.GetEntry(j.Title),
            SpriteIcon = LoadSprite(j.SpriteIcon, false),
            SpriteIconLocked = LoadSprite(j.SpriteIconLocked, false),
            TexturePicture = LoadTexture2D(j.TexturePicture, false),
            PictureType = BuildPictureManager.GetPictureTypeOfKey(j.PictureType),
            PictureSection = BuildPictureManager.GetPictureSectionOfKey(j.PictureSection),
            IsAchivementRequired = j.IsAchivementRequired,
            AchievementKey = j.AchievementKey
        };

        return j1;
    }
    #endregion

    #region TUTORIAL

    /// <summary>
    /// Builds a three-level tree: sections contain pages, and pages contain arrows. A section is
    /// registered with TutorialManager only after all of its pages and arrows have been attached.
    /// </summary>
    private static void LoadTutorial() {
        string destination = CreatePath(LOC_TUTORIAL);
        JsonTutorialContainer jc = LoadT<JsonTutorialContainer>(destination);

        foreach (JsonTutorialSection j in jc.JsonTutorialSections) {
            // Most flags copy across under the same name, but a few pairs are spelled differently
            // on the two sides, such as IsTriggeredByFirstHospitalRoom and
            // IsTriggeredByFirsthospitalRoom. When renaming, search for both spellings.
            TutorialManager.TutorialSection i = new TutorialManager.TutorialSection() { Key = j.Key, Pages = j.Pages, IsLockedByDemo = j.IsLockedByDemo, IsTriggeredAlways = j.IsTriggeredAlways, IsAllowPrevSection = j.IsAllowPrevSection, IsAllowNextSection = j.IsAllowNextSection, TriggersScienceField = j.TriggersScienceField, TriggersBuildComponents = j.TriggersBuildComponents, TriggersBuildComponentsBuild = j.TriggersBuildComponentsBuild, IsTriggeredByFirstCombat = j.IsTriggeredByFirstCombat, IsTriggeredByFirstStatus = j.IsTriggeredByFirstStatus, IsTriggeredByFirstTrader = j.IsTriggeredByFirstTrader, IsTriggeredByFirstRoomOccupancy = j.IsTriggeredByFirstRoomOccupancy, IsTriggeredByFirstCommunityRoom = j.IsTriggeredByFirstCommunityRoom, IsTriggeredByFirsthospitalRoom = j.IsTriggeredByFirstHospitalRoom, IsTriggeredByFirstColonistRequest = j.IsTriggeredByFirstColonistRquest, IsVisibleAlways = j.IsVisibleAlways, IsVisibleByScienceField = j.IsVisibleByScienceField };

            foreach (JsonTutorialSection.JsonTutorialPageInfo j1 in j.TutorialPageInfos) {
                // Each page keeps its PageIndex from the JSON and gets its arrows appended in JSON
                // order.
                TutorialManager.TutorialSection.TutorialPageInfo i1 = new TutorialManager.TutorialSection.TutorialPageInfo() { PageIndex = j1.PageIndex };

                foreach (JsonTutorialSection.JsonTutorialSectionArrow j2 in j1.TutorialSectionArrows) {
                    TutorialManager.TutorialSection.TutorialSectionArrow j3 = new TutorialManager.TutorialSection.TutorialSectionArrow() { Position = j2.Position, Rotation = j2.Rotation, Text = j2.Text, IsMovementOn = j2.IsMovementOn };

                    i1.TutorialSectionArrows.Add(j3);
                }
                i.TutorialPageInfos.Add(i1);
            }
            TutorialManager.LoadTutorialSection(i);
        }
    }

    #endregion

    #region SAVE_LOAD_FILES

    /// <summary>
    /// Serializable wrapper whose only content is a freshly constructed AI player statistic.
    /// </summary>
    [Serializable]
    public class JsonStatistics {
        public SaveAIPlayerStatistic AIPlayerStatistic = new SaveAIPlayerStatistic();
    }

    [Serializable]
    public partial class JsonInit {
        /// <summary>
        /// The field initializers give a new instance demo off, language "de", mode "game", a
        /// language prompt on start, and empty save-file strings.
        /// </summary>
        public bool IsDemo = false;
        public string Language = "de";
        public string Mode = "game";
        /// <summary>
        /// Settings.LAST_UPDATE is read when the instance is constructed, not when it is saved.
        /// </summary>
        public string LastUpdate = Settings.LAST_UPDATE;
        public string SaveFileDelete = string.Empty;
        public string SaveFilesAllowed = string.Empty;
        public bool IsLanguageSelectOnStart = true;
        /// <summary>
        /// Starts with a default JsonSettings. The static Convert below is what fills one from the
        /// current Settings values.
        /// </summary>
        public JsonSettings SaveSettings = new JsonSettings();

        public JsonTutorial SaveTutorial = new JsonTutorial();

        /// <summary>
        /// Saving and restoring tutorial progress is delegated entirely to TutorialManager's Save
        /// and Load.
        /// </summary>
        public static JsonTutorial ConvertTutorial() {
            return TutorialManager.Save();
        }

        public static void SetTutorial(JsonTutorial save) {
            TutorialManager.Load(save);
        }

        /// <summary>
        /// Takes a snapshot of the static Settings values into a new JsonSettings. IS_4_COOP is
        /// derived rather than copied: it is true only when NTSettings.MAX_PLAYERS_STEAM equals 4,
        /// so a value of 2 gives false. IsChangeTT and IsUpdateGraphics are set to false in every
        /// snapshot.
        /// </summary>
        public static JsonSettings Convert() {
            return new JsonSettings() {
                AUDIO_MASTER = Settings.AUDIO_MASTER,
                AUDIO_MUSIC = Settings.AUDIO_MUSIC,
                AUDIO_EFFECTS = Settings.AUDIO_EFFECTS,
                AUDIO_AMBIENT = Settings.AUDIO_AMBIENT,
                AUDIO_MUSIC_INGAME = Settings.AUDIO_MUSIC_INGAME,
                MXAA = Settings.MXAA,
                FXAA = Settings.FXAA,
                SHADOWS_ON = Settings.SHADOWS_ON,
                SHADOWS_RES = Settings.SHADOWS_RES,
                SHADOWS_CAS = Settings.SHADOWS_CAS,
                VSYNC = Settings.VSYNC,
                TONEMAPPING = Settings.TONEMAPPING,
                COLOREXPOSURE = Settings.COLOREXPOSURE,
                COLORGRADING = Settings.COLORGRADING,
                DEPTHOFFIELD = Settings.DEPTHOFFIELD,
                DEPTHOFFIELD_VALUE = Settings.DEPTHOFFIELD_VALUE,
                CLOUDS = Settings.CLOUDS,
                SHADOW_DISTANCE = Settings.SHADOW_DISTANCE,
                GRASS_VIEW_RANGE = Settings.GRASS_VIEW_RANGE,
                PLANT_VIEW_RANGE = Settings.PLANT_VIEW_RANGE,
                IS_4_COOP = NTSettings.MAX_PLAYERS_STEAM == 4,
                TemperatureMode = Settings.TEMPERATURE_MODE,
                CurrencyMode = Settings.CURRENCY_MODE,
                AutoSaveMode = Settings.AUTOSAVE_MODE,
                ToolTipMode = Settings.TOOLTIP_MODE,
                CreatureHealthPanelMode = Settings.CREATURE_HEALTH_PANEL_MODE,
                NpcNamePanelMode = Settings.NPC_NAME_PANEL_MODE,
                IconShowPanelMode = Settings.ICON_SHOW_PANEL_MODE,
                ItemCountRange = Settings.ICON_COUNT_RANGE,
                RelationShipActionPanelMode = Settings.RELATIONSHIP_ACTION_PENAL_MODE,
                MoodActionPanelMode = Settings.MOOD_ACTION_PENAL_MODE,
                MOVE_SPEED = Settings.MOVE_SPEED,
                MOUSE_SENSITIVITY_ZOOM = Settings.MOUSE_SENSITIVITY_ZOOM,
                MOUSE_SENSITIVITY_ROTATION = Settings.MOUSE_SENSITIVITY_ROTATION,
                CAMACTION_ROTATION_SPEED = Settings.CAMACTION_ROTATION_SPEED,
                PLAYER_ROTATION_X_BORDER = Settings.PLAYER_ROTATION_X_BORDER,
                IS_SPACE_ACTIVATE_PLAY_MODE = Settings.IS_SPACE_ACTIVATE_PLAY_MODE,
                IS_STOP_ON_EVENTS_SP = Settings.IS_STOP_ON_EVENTS_SP,
                UILayout = Settings.UI_LAYOUT,
                IsChangeTT = false,
                IsUpdateGraphics = false
            };
        }
    }

    #endregion

    /// <summary>
    /// Starts as an empty string, and no method in this file assigns it.
    /// </summary>
    public static string LOC_RES_FOLDER = string.Empty;

    /// <summary>
    /// The three counter pairs start at 1, with ceilings of 7, 31 and 16. None of the loaders above
    /// read or change them.
    /// </summary>
    private static int maxInit = 7;
    private static int currentInit = 1;

    private static int currentInitBC = 1;
    private static int maxInitBC = 31;

    private static int currentInitItems = 1;
    private static int maxInitItems = 16;
}
