using System;
using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> NPC CREATOR <<<
//
//  Script Info:
//  --------------
//      Rolls new creatures: the init infos of colonists (name, look, clothes, traits, skills) for the
//      new game menu, for spawns and for AI groups (with the AI create infos AINpcManager sets
//      beforehand), the init info of animals, the recommended job sections of a new colonist and the
//      weapons of AI fighters. NpcManager holds the scene instance (with the colonist prefab).
//
//******************************************************************************************************************************

public class NpcCreator : MonoBehaviour {
    //
    // Constants //
    //
    /// <summary>
    /// A talent level costs as many skill points as this many skill levels (see
    /// NpcMainManager.RecheckSkillValues).
    /// </summary>
    public const int SKILL_POINTS_PER_TALENT = 5;

    public const int MAX_TALENT_PER_SKILL = 2;

    /// <summary>
    /// Weight factor of the preferred skills in the random skill roll.
    /// </summary>
    public const float PREFERRED_SKILL_WEIGHT = 4f;

    public static readonly Vector2 AGE_RANGE_COLONIST = new Vector2(18f, 55f);

    /// <summary>
    /// Skill budgets of a colonist rolled outside the new game menu and outside AI groups.
    /// </summary>
    public const int DEFAULT_MAX_PER_SKILL = 12;
    public const int DEFAULT_MAX_SKILL_POINTS = 40;
    public const int DEFAULT_MAX_TALENT = 4;
    public const int DEFAULT_PREFER_COUNT = 2;





    //
    // Class //
    //
    /// <summary>
    /// Gear of one AI fighter: its weapon, a shield for a melee fighter (or null) and the ammo of a
    /// ranged weapon (a null unit when it needs none).
    /// </summary>
    public class NpcEquipmentCreateInfo {
        public ItemEquipment ItemWeapon;
        public ItemWeaponBlock ItemBlock;
        public ItemUnitResource ItemAmmo = ItemUnitResource.Null();
    }





    //
    // Static Member //
    //
    public static List<string> FIRST_NAMES_MALE = new List<string>();
    public static List<string> FIRST_NAMES_FEMALE = new List<string>();
    public static List<string> LAST_NAMES = new List<string>();

    /// <summary>
    /// Set by AINpcManager around the creation of an AI colonist: its clothes and its skill and
    /// trait budgets. Null outside of that.
    /// </summary>
    public static AINpcCreateClothesInfo AI_NPCCREATECLOTHESINFO;
    public static AINpcSingleCreateInfo AI_NPCSINGLECREATEINFO;

    /// <summary>
    /// Skill create info: extra weight per skill for the next skill roll; one-shot entries are
    /// cleared after that roll.
    /// </summary>
    private static readonly Dictionary<NpcAttributeManager.SKILL_TYPE, float> sciPreferValues = new Dictionary<NpcAttributeManager.SKILL_TYPE, float>();
    private static bool isSciOneShot;

    /// <summary>
    /// Trait create info: factor on the weight of traits that AI melee or range fighters favour, for
    /// the next trait roll (1 = neutral).
    /// </summary>
    private static float tciAIValueMelee = 1f;
    private static float tciAIValueRange = 1f;





    //
    // Public Member //
    //
    [SerializeField] public GameObject PrefabNpc;

    /// <summary>
    /// The last rolled infos, read by NpcManager right after a Create call.
    /// </summary>
    public NpcInitInfo NpcInitInfoDefault = new NpcInitInfo();
    public AnimalInitInfo AnimalInitInfoDefault = new AnimalInitInfo();





    #region INSTANCE_ROLLS

    /// <summary>
    /// Rolls a colonist for a spawn or a new game start. A seed other than -1 makes the roll
    /// repeatable (the global random state is kept).
    /// </summary>
    public void CreateRandomNpcInitInfo(int seed) {
        UnityEngine.Random.State state = UnityEngine.Random.state;
        if (seed != -1) {
            UnityEngine.Random.InitState(seed);
        }
        NpcInitInfoDefault = CreateRandomNpcInitInfoBase(false);
        CreateRandomTraits(NpcInitInfoDefault, false, null);
        NpcTraitManager.CreateAllDisabledSkillsList(NpcInitInfoDefault);
        CreateRandomSkills(NpcInitInfoDefault, DEFAULT_MAX_PER_SKILL, DEFAULT_MAX_SKILL_POINTS, DEFAULT_MAX_TALENT, DEFAULT_PREFER_COUNT);
        if (seed != -1) {
            UnityEngine.Random.state = state;
        }
    }

    /// <summary>
    /// Rolls a colonist of an AI player with the budgets and clothes AINpcManager set in
    /// AI_NPCSINGLECREATEINFO and AI_NPCCREATECLOTHESINFO (defaults when they are null).
    /// </summary>
    public void CreateRandomNpcInitInfoAI(AIPlayer aiPlayer) {
        AINpcSingleCreateInfo createInfo = AI_NPCSINGLECREATEINFO ?? new AINpcSingleCreateInfo();
        NpcInitInfoDefault = CreateRandomNpcInitInfoBase(true);
        CreateRandomTraits(NpcInitInfoDefault, true, createInfo.TraitsExcluded);
        NpcTraitManager.CreateAllDisabledSkillsList(NpcInitInfoDefault);
        CreateRandomSkills(NpcInitInfoDefault,
            RollRange(createInfo.MaxPerSkill, DEFAULT_MAX_PER_SKILL),
            RollRange(createInfo.MaxSkillPoints, DEFAULT_MAX_SKILL_POINTS),
            RollRange(createInfo.MaxTalent, DEFAULT_MAX_TALENT),
            RollRange(createInfo.PeferCount, DEFAULT_PREFER_COUNT));
        if (AI_NPCCREATECLOTHESINFO != null) {
            CreateClothesFromAIInfo(NpcInitInfoDefault, AI_NPCCREATECLOTHESINFO);
        }
        tciAIValueMelee = 1f;
        tciAIValueRange = 1f;
    }

    /// <summary>
    /// Rolls the init info of an animal of the item: its title as name, a random gender and an age
    /// within the first half of its life span.
    /// </summary>
    public void CreateRandomAnimalInitInfo(ItemCreature item) {
        float maxAge = item.PSICreatureStatusInfo.MaxAge;
        AnimalInitInfoDefault = new AnimalInitInfo() {
            FirstName = item.PSIItem.Title,
            Gender = UnityEngine.Random.Range(0, 2) == 0 ? Creature.GENDER.MALE : Creature.GENDER.FEMALE,
            Age = maxAge > 0f ? UnityEngine.Random.Range(0f, maxAge * 0.5f) : 0f
        };
    }

    private static int RollRange(List<int> range, int fallback) {
        if (range == null || range.Count == 0) {
            return fallback;
        }
        if (range.Count == 1) {
            return range[0];
        }
        int min = Mathf.Min(range[0], range[1]);
        int max = Mathf.Max(range[0], range[1]);
        return UnityEngine.Random.Range(min, max + 1);
    }

    #endregion





    #region MAIN_MENU

    /// <summary>
    /// A colonist for the new game menu: look, name, traits (weighted by their new game value) and
    /// skills within the menu's skill budget.
    /// </summary>
    public static NpcInitInfo CreateRandomNpcMainInitInfo() {
        NpcInitInfo npcInitInfo = CreateRandomNpcInitInfoBase(false);
        CreateRandomTraits(npcInitInfo, false, null);
        CreateRandomNpcMainInitInfoSkills(npcInitInfo);
        return npcInitInfo;
    }

    /// <summary>
    /// Rolls the skills of a menu colonist anew within the menu's skill budget, leaving out the
    /// skills its traits disable.
    /// </summary>
    public static void CreateRandomNpcMainInitInfoSkills(NpcInitInfo npcInitInfo) {
        NpcTraitManager.CreateAllDisabledSkillsList(npcInitInfo);
        CreateRandomSkills(npcInitInfo, DEFAULT_MAX_PER_SKILL, NpcMainManager.START_COLONIST_MAX_SKILL_LEVELS, DEFAULT_MAX_TALENT, DEFAULT_PREFER_COUNT);
    }

    #endregion





    #region LOOK_AND_NAME

    /// <summary>
    /// Gender, name, age, skin, hair, face and clothes; traits and skills are empty.
    /// </summary>
    private static NpcInitInfo CreateRandomNpcInitInfoBase(bool isAI) {
        NpcCustomizationManager customization = MainManager.NpcManager.NpcCustomizationManager;
        NpcInitInfo npcInitInfo = new NpcInitInfo();

        npcInitInfo.Gender = UnityEngine.Random.Range(0, 2) == 0 ? Creature.GENDER.MALE : Creature.GENDER.FEMALE;
        npcInitInfo.FirstName = GetRandomEntry(npcInitInfo.Gender == Creature.GENDER.MALE ? FIRST_NAMES_MALE : FIRST_NAMES_FEMALE, "Colonist");
        npcInitInfo.LastName = GetRandomEntry(LAST_NAMES, string.Empty);
        npcInitInfo.Age = UnityEngine.Random.Range(AGE_RANGE_COLONIST.x, AGE_RANGE_COLONIST.y);

        if (customization.NpcSkinColorSets != null && customization.NpcSkinColorSets.Count > 0) {
            NpcSkinColorSet skin = customization.NpcSkinColorSets[UnityEngine.Random.Range(0, customization.NpcSkinColorSets.Count)];
            npcInitInfo.ColorSkin = skin.ColorSkin;
            npcInitInfo.ColorSkinDiseased = skin.ColorSkinDiseased;
            npcInitInfo.ColorSkinDead = skin.ColorSkinDead;
        }

        List<Color32> hairColors = NpcCustomizationManager.GetNpcColorSetByKey(isAI ? "default_hair" : "default_hair_spawn").Colors;
        if (hairColors != null && hairColors.Count > 0) {
            npcInitInfo.ColorHeadHair = hairColors[UnityEngine.Random.Range(0, hairColors.Count)];
        }

        List<NpcHairSet> hairSets = npcInitInfo.Gender == Creature.GENDER.MALE ? NpcCustomizationManager.NpcHairSetsMale : NpcCustomizationManager.NpcHairSetsFemale;
        npcInitInfo.NpcHairSetID = hairSets.Count > 0 ? UnityEngine.Random.Range(0, hairSets.Count) : 0;
        npcInitInfo.NpcFaceSetID = customization.GetFaceSetIDByGender(npcInitInfo.Gender);

        CreateRandomClothes(npcInitInfo, customization);
        return npcInitInfo;
    }

    private static string GetRandomEntry(List<string> list, string fallback) {
        if (list == null || list.Count == 0) {
            return fallback;
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Clothes of a random outfit, tinted by a random colour pair of the customization manager.
    /// </summary>
    private static void CreateRandomClothes(NpcInitInfo npcInitInfo, NpcCustomizationManager customization) {
        NpcClothesSetInitInfo clothes = new NpcClothesSetInitInfo();
        if (customization.NpcClothesSets.Count > 0) {
            NpcClothesSet set = customization.GetRandomNpcClothesSet();
            clothes.ItemIDH = set.ItemIDH;
            clothes.ItemIDS = set.ItemIDS;
            clothes.ItemIDT = set.ItemIDT;
            clothes.ItemID0 = set.ItemID0;
            clothes.ItemID1 = set.ItemID1;
            clothes.IsC0Out = set.IsC0Out;
        }
        if (customization.NpcClothesSetColorsInfos.Count > 0) {
            NpcClothesSetColorsInfo colors = customization.GetRandomNpcClothesSetColorInfo();
            clothes.Color0R = colors.ColorNormal;
            clothes.Color1R = colors.ColorD00;
            clothes.ColorTR = colors.ColorNormal;
        }
        npcInitInfo.NpcClothesSetInitInfo = clothes;
    }

    /// <summary>
    /// Clothes of an AI colonist: one slot info drawn by its weight P, then per clothes slot an item
    /// and up to three colours drawn by their weights (colours are keys of colour sets).
    /// </summary>
    private static void CreateClothesFromAIInfo(NpcInitInfo npcInitInfo, AINpcCreateClothesInfo info) {
        if (info.AINpcCreateClothesInfoSlots.Count == 0) {
            return;
        }
        List<float> weights = new List<float>();
        foreach (AINpcCreateClothesInfoSlot slot in info.AINpcCreateClothesInfoSlots) {
            weights.Add(slot.P);
        }
        AINpcCreateClothesInfoSlot chosen = info.AINpcCreateClothesInfoSlots[GetWeightedIndex(weights)];
        NpcClothesSetInitInfo clothes = npcInitInfo.NpcClothesSetInitInfo;

        Color32 r, g, b;
        clothes.ItemIDH = RollClothesSlot(chosen.CSH, out r, out g, out b);
        clothes.ColorHR = r; clothes.ColorHG = g; clothes.ColorHB = b;
        clothes.ItemIDS = RollClothesSlot(chosen.CSS, out r, out g, out b);
        clothes.ColorSR = r; clothes.ColorSG = g; clothes.ColorSB = b;
        clothes.ItemID0 = RollClothesSlot(chosen.CS0, out r, out g, out b);
        clothes.Color0R = r; clothes.Color0G = g; clothes.Color0B = b;
        clothes.ItemID1 = RollClothesSlot(chosen.CS1, out r, out g, out b);
        clothes.Color1R = r; clothes.Color1G = g; clothes.Color1B = b;
    }

    private static int RollClothesSlot(AINpcCreateClothesInfoSlot.AINpcCreateClothesSlot slot, out Color32 c0, out Color32 c1, out Color32 c2) {
        c0 = RollColor(slot.C0, slot.C0P);
        c1 = RollColor(slot.C1, slot.C1P);
        c2 = RollColor(slot.C2, slot.C2P);
        if (slot.IDs.Count == 0) {
            return -1;
        }
        return slot.IDs[GetWeightedIndex(slot.IDsP, slot.IDs.Count)];
    }

    private static Color32 RollColor(List<string> keys, List<float> weights) {
        if (keys.Count == 0) {
            return Color.white;
        }
        List<Color32> colors = NpcCustomizationManager.GetNpcColorSetByKey(keys[GetWeightedIndex(weights, keys.Count)]).Colors;
        if (colors == null || colors.Count == 0) {
            return Color.white;
        }
        return colors[UnityEngine.Random.Range(0, colors.Count)];
    }

    /// <summary>
    /// Index drawn by weight; with weights missing or all zero every index of count is equally
    /// likely.
    /// </summary>
    private static int GetWeightedIndex(List<float> weights, int count = -1) {
        if (count < 0) {
            count = weights.Count;
        }
        float total = 0f;
        for (int i = 0; i < count; i++) {
            total += (weights != null && i < weights.Count) ? Mathf.Max(0f, weights[i]) : 0f;
        }
        if (total <= 0f) {
            return UnityEngine.Random.Range(0, count);
        }
        float roll = UnityEngine.Random.Range(0f, total);
        for (int i = 0; i < count; i++) {
            roll -= (weights != null && i < weights.Count) ? Mathf.Max(0f, weights[i]) : 0f;
            if (roll < 0f) {
                return i;
            }
        }
        return count - 1;
    }

    #endregion





    #region TRAITS

    public static void TCI_AddAIValuesMelee(float value) {
        tciAIValueMelee = value;
    }

    public static void TCI_AddAIValuesRange(float value) {
        tciAIValueRange = value;
    }

    /// <summary>
    /// Fills the trait slots: each trait is drawn by its new game value (or spawn value for AI
    /// colonists, scaled by the AI melee and range factors), leaving out excluded types, demo-locked
    /// traits and traits that conflict with one already drawn. Empty slots are -1.
    /// </summary>
    private static void CreateRandomTraits(NpcInitInfo npcInitInfo, bool isAI, List<NpcTraitManager.TRAIT_TYPE> excluded) {
        npcInitInfo.Traits = new List<int>();
        int count = UnityEngine.Random.Range(1, NpcTraitManager.MAX_TRAITS + 1);

        for (int n = 0; n < count; n++) {
            List<NpcTraitInfo> candidates = new List<NpcTraitInfo>();
            List<float> weights = new List<float>();
            foreach (NpcTraitInfo npcTraitInfo in NpcTraitManager.NpcTraitInfosSorted) {
                if (npcTraitInfo.IsLockedByDemo || npcInitInfo.Traits.Contains(npcTraitInfo.ID)) {
                    continue;
                }
                if (excluded != null && excluded.Contains(npcTraitInfo.TraitType)) {
                    continue;
                }
                bool isConflict = false;
                foreach (int id in npcInitInfo.Traits) {
                    if (NpcTraitManager.IsTraitConflict(id, npcTraitInfo.ID)) {
                        isConflict = true;
                    }
                }
                if (isConflict) {
                    continue;
                }
                float weight = isAI ? npcTraitInfo.SpawnValue : npcTraitInfo.NewGameValue;
                if (isAI && npcTraitInfo.IsValueInfluencedByAIMelee) {
                    weight *= tciAIValueMelee;
                }
                if (isAI && npcTraitInfo.IsValueInfluencedByAIRange) {
                    weight *= tciAIValueRange;
                }
                if (weight > 0f) {
                    candidates.Add(npcTraitInfo);
                    weights.Add(weight);
                }
            }
            if (candidates.Count == 0) {
                break;
            }
            npcInitInfo.Traits.Add(candidates[GetWeightedIndex(weights)].ID);
        }
        while (npcInitInfo.Traits.Count < NpcTraitManager.MAX_TRAITS) {
            npcInitInfo.Traits.Add(-1);
        }
    }

    #endregion





    #region SKILLS

    /// <summary>
    /// Adds weight to a skill for the next skill roll; with isOneShot the preferences are cleared
    /// after that roll.
    /// </summary>
    public static void SCI_AddPreferValue(NpcAttributeManager.SKILL_TYPE skillType, float value, bool isOneShot) {
        float current;
        sciPreferValues.TryGetValue(skillType, out current);
        sciPreferValues[skillType] = current + value;
        isSciOneShot |= isOneShot;
    }

    /// <summary>
    /// Rolls all skills of the init info spending the whole budget of maxSkillPoints: first up to
    /// maxTalent talent levels (SKILL_POINTS_PER_TALENT points each, at most MAX_TALENT_PER_SKILL a
    /// skill) on preferCount preferred skills, then one level at a time on skills drawn by weight
    /// (preferred skills and SCI preferences weigh more), never above maxPerSkill. Skills the traits
    /// disable (NpcTraitManager.DisabledSkills) get nothing.
    /// </summary>
    public static void CreateRandomSkills(NpcInitInfo npcInitInfo, int maxPerSkill, int maxSkillPoints, int maxTalent, int preferCount) {
        int skillCount = Enum.GetValues(typeof(NpcAttributeManager.SKILL_TYPE)).Length;
        int[] levels = new int[skillCount];
        byte[] talents = new byte[skillCount];

        List<int> open = new List<int>();
        for (int i = 0; i < skillCount; i++) {
            if (!NpcTraitManager.DisabledSkills.Contains((NpcAttributeManager.SKILL_TYPE)i)) {
                open.Add(i);
            }
        }

        float[] weights = new float[skillCount];
        for (int i = 0; i < skillCount; i++) {
            float prefer;
            sciPreferValues.TryGetValue((NpcAttributeManager.SKILL_TYPE)i, out prefer);
            weights[i] = 1f + prefer;
        }

        // Preferred skills, drawn by the current weights.
        List<int> preferred = new List<int>();
        List<int> pool = new List<int>(open);
        for (int n = 0; n < preferCount && pool.Count > 0; n++) {
            List<float> w = new List<float>();
            foreach (int i in pool) {
                w.Add(weights[i]);
            }
            int pick = pool[GetWeightedIndex(w)];
            preferred.Add(pick);
            pool.Remove(pick);
            weights[pick] *= PREFERRED_SKILL_WEIGHT;
        }

        int budget = Mathf.Max(0, maxSkillPoints);

        // Talents on the preferred skills.
        int talentCount = preferred.Count == 0 ? 0 : UnityEngine.Random.Range(0, Mathf.Max(0, maxTalent) + 1);
        for (int n = 0; n < talentCount && budget >= SKILL_POINTS_PER_TALENT; n++) {
            int skill = preferred[UnityEngine.Random.Range(0, preferred.Count)];
            if (talents[skill] >= MAX_TALENT_PER_SKILL) {
                continue;
            }
            talents[skill]++;
            budget -= SKILL_POINTS_PER_TALENT;
        }

        // Levels, one at a time.
        while (budget > 0) {
            List<int> candidates = new List<int>();
            List<float> w = new List<float>();
            foreach (int i in open) {
                if (levels[i] < Mathf.Min(maxPerSkill, NpcAttributeManager.MAX_SKILL_LEVEL)) {
                    candidates.Add(i);
                    w.Add(weights[i]);
                }
            }
            if (candidates.Count == 0) {
                break;
            }
            levels[candidates[GetWeightedIndex(w)]]++;
            budget--;
        }

        npcInitInfo.SkillValues = new NpcSkillSetInfo[skillCount];
        for (int i = 0; i < skillCount; i++) {
            npcInitInfo.SkillValues[i] = new NpcSkillSetInfo() {
                Value = NpcAttributeManager.GetSkillValueOfLevel(levels[i]),
                TalentLevel = talents[i],
                Types = new byte[0]
            };
        }

        if (isSciOneShot) {
            sciPreferValues.Clear();
            isSciOneShot = false;
        }
    }

    #endregion





    #region NPC_SETUP

    /// <summary>
    /// Job sections of a new colonist from its skills: each section gets priority 1 to 5 by its skill
    /// relation, one more when a trait boosts it, and is switched off (priority 0) when a trait
    /// disables it; the talent level of the section's skill is copied.
    /// </summary>
    public static void CreateRecommendedJobSectionsForNpc(Npc npc) {
        NpcJobManager.RecaluclateSkillRelationValues(npc);
        foreach (NpcJobManager.NpcJobSection section in npc.NpcJobController.NpcJobSections) {
            bool isDisabled = false;
            bool isBoosted = false;
            foreach (NpcTraitInfo npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
                isDisabled |= npcTraitInfo.DisabledJobSections.Contains(section.Type);
                isBoosted |= npcTraitInfo.BoostJobSections.Contains(section.Type);
            }
            if (isDisabled) {
                section.Priority = 0;
                section.IsOn = false;
                continue;
            }
            int priority = 1 + Mathf.RoundToInt(Mathf.Clamp01(section.SkillRelationValue) * 4f) + (isBoosted ? 1 : 0);
            section.Priority = (byte)Mathf.Clamp(priority, 1, NpcJobManager.MAX_PRIORITIES);
            section.IsOn = true;

            List<NpcAttributeController.NpcSkill> skills = NpcJobManager.GetNpcSkillsForNpcJobSection(npc, section.Type);
            section.TalentLevel = skills.Count > 0 ? skills[0].TalentLevel : 0;
        }
    }

    /// <summary>
    /// Daily plan of an AI colonist from its group's create info (unchanged when it has none).
    /// </summary>
    public static void CreateSchedulesForNpc(Npc npc, AINpcCreateScheduleInfo info) {
        if (info != null && info.Schedules != null && info.Schedules.Count > 0) {
            npc.NpcStatusController.StatusScheduleController.SetHourTypes(info.Schedules);
        }
    }

    /// <summary>
    /// Food and drink an AI colonist carries, from its group's supply bag info.
    /// </summary>
    public static void CreateSupplyBagForNpc(Npc npc, AINpcCreateSupplyBagInfo info) {
        if (info == null) {
            return;
        }
        SupplyBagController bag = npc.NpcItemUseController.SupplyBagController;
        bag.UnitsFood = info.UnitsFood;
        bag.ConsumeValueFood = info.ConsumeValueFood;
        bag.ConsumeTimeFood = info.ConsumeTimeFood;
        bag.UnitsDrink = info.UnitsDrink;
        bag.ConsumeValueDrink = info.ConsumeValueDrink;
        bag.ConsumeTimeDrink = info.ConsumeTimeDrink;
        bag.ItemSEIDDrink = info.ItemSEIDDrink;
    }

    /// <summary>
    /// Status effects an AI colonist spawns with: each chance rolls on its probability; an injury
    /// takes its value off the health as injury damage, any other effect (poisoning, virus, ...) is
    /// added as a poisoning of its SE id with the value.
    /// </summary>
    public static void CreateSEsForNpc(Npc npc, AINpcCreateSEChanceInfo info, long timeStamp) {
        if (info == null) {
            return;
        }
        foreach (AINpcCreateSEChanceInfo.AINpcCreateSEChance chance in info.AINpcCreateSEChances) {
            if (chance.SEID == -1 || chance.Value <= 0f || !TRandom.GetRandomCheck01(chance.Probability)) {
                continue;
            }
            ItemSEInjury injury = ItemDataBase.GetItemSEByID(chance.SEID) as ItemSEInjury;
            if (injury != null) {
                StatusManager.NTSendAddSEInjuryServer(npc.NpcStatusController, injury, chance.Value, 0f, 0f, 0f, 0f, 0f, -1, StatusManager.KILLTYPE.NULL, NTS_NpcSkillSyncInfo.Null(), null, true);
            }
            else {
                StatusManager.NTSendAddSEPoisoningsServer(npc.NpcStatusController, chance.SEID, chance.Value);
            }
        }
    }

    /// <summary>
    /// Moods an AI colonist holds only for a while (e.g. a captive's): added until
    /// RemoveSMsTemporaryForNpc takes them away again.
    /// </summary>
    public static void CreateSMsTemporaryForNpc(Npc npc, List<int> smIDs, long timeStamp) {
        if (smIDs == null) {
            return;
        }
        foreach (int smID in smIDs) {
            MoodManager.TryADDSMSelf(npc.NpcStatusController, smID, timeStamp, SMBase.CAUSEOBJECTTYPE.NULL, -1, int.MinValue);
        }
    }

    public static void RemoveSMsTemporaryForNpc(Npc npc, List<int> smIDs, long timeStamp) {
        if (smIDs == null) {
            return;
        }
        foreach (int smID in smIDs) {
            MoodManager.TryRemoveSM(npc.NpcStatusController, smID);
        }
    }

    #endregion





    #region EQUIPMENT

    /// <summary>
    /// Gear for an AI group bought with equipment points: one fighter after the other gets the best
    /// weapon of a drawn equipment chance (melee or range) that the points still pay for; a melee
    /// fighter may switch to range and may carry a shield by the info's probabilities. The points
    /// are spent by ref; rolling stops when no chance is affordable.
    /// </summary>
    public static List<NpcEquipmentCreateInfo> CreateAttackNpcs(AINpcCreateEquipInfo info, ref int equipmentPoints) {
        List<NpcEquipmentCreateInfo> result = new List<NpcEquipmentCreateInfo>();
        if (info == null) {
            return result;
        }
        List<ItemEquipment> equipments = new List<ItemEquipment>();
        foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemEquipment))) {
            equipments.Add((ItemEquipment)item);
        }
        Dictionary<AINpcCreateEquipChance, int> usedUnits = new Dictionary<AINpcCreateEquipChance, int>();
        float meleeToRange = UnityEngine.Random.Range(info.MeleeToRangeProbability.x, info.MeleeToRangeProbability.y);
        float hasShield = UnityEngine.Random.Range(info.MeleeHasShieldProbability.x, info.MeleeHasShieldProbability.y);

        while (true) {
            List<AINpcCreateEquipChance> affordable = new List<AINpcCreateEquipChance>();
            foreach (AINpcCreateEquipChance chance in info.AIEquipChances) {
                if (chance.AIEquipmentType != EquipmentBase.AIEQUIPMENTTYPE.MELEE && chance.AIEquipmentType != EquipmentBase.AIEQUIPMENTTYPE.RANGE) {
                    continue;
                }
                int used;
                usedUnits.TryGetValue(chance, out used);
                if (chance.EquipmentValue <= equipmentPoints && chance.EquipmentValue > 0 && (chance.MaxUnits < 0 || used < chance.MaxUnits)) {
                    affordable.Add(chance);
                }
            }
            if (affordable.Count == 0) {
                break;
            }
            AINpcCreateEquipChance drawn = affordable[UnityEngine.Random.Range(0, affordable.Count)];
            int count;
            usedUnits.TryGetValue(drawn, out count);
            usedUnits[drawn] = count + 1;
            equipmentPoints -= drawn.EquipmentValue;

            EquipmentBase.AIEQUIPMENTTYPE type = drawn.AIEquipmentType;
            if (type == EquipmentBase.AIEQUIPMENTTYPE.MELEE && TRandom.GetRandomCheck01(meleeToRange)) {
                type = EquipmentBase.AIEQUIPMENTTYPE.RANGE;
            }
            NpcEquipmentCreateInfo gear = new NpcEquipmentCreateInfo() {
                ItemWeapon = GetBestEquipment(equipments, type, drawn.EquipmentValue)
            };
            if (gear.ItemWeapon == null) {
                continue;
            }
            if (gear.ItemWeapon is ItemWeaponMelee && TRandom.GetRandomCheck01(hasShield)) {
                gear.ItemBlock = GetBestEquipment(equipments, EquipmentBase.AIEQUIPMENTTYPE.SHIELD, drawn.EquipmentValue) as ItemWeaponBlock;
            }
            ItemWeaponRangeAmmo ammoWeapon = gear.ItemWeapon as ItemWeaponRangeAmmo;
            if (ammoWeapon != null && ammoWeapon.PSIWeaponAmmoItemsInfo.AmmoItems.Count > 0) {
                gear.ItemAmmo = ammoWeapon.PSIWeaponAmmoItemsInfo.AmmoItems[UnityEngine.Random.Range(0, ammoWeapon.PSIWeaponAmmoItemsInfo.AmmoItems.Count)];
            }
            result.Add(gear);
        }
        return result;
    }

    /// <summary>
    /// The equipment of the AI type with the highest AI value not above maxValue; if none is that
    /// cheap, the cheapest of the type; null when no item has the type.
    /// </summary>
    private static ItemEquipment GetBestEquipment(List<ItemEquipment> equipments, EquipmentBase.AIEQUIPMENTTYPE type, int maxValue) {
        ItemEquipment best = null;
        ItemEquipment cheapest = null;
        foreach (ItemEquipment item in equipments) {
            PSIAIPlayerEquipment ai = item.PSIAIPlayerEquipment;
            if (ai.AIEquipmentType != type) {
                continue;
            }
            if (ai.AIEquipmentValue <= maxValue && (best == null || ai.AIEquipmentValue > best.PSIAIPlayerEquipment.AIEquipmentValue)) {
                best = item;
            }
            if (cheapest == null || ai.AIEquipmentValue < cheapest.PSIAIPlayerEquipment.AIEquipmentValue) {
                cheapest = item;
            }
        }
        return best ?? cheapest;
    }

    /// <summary>
    /// Equips an AI fighter with its rolled gear: weapon, shield (if any) and ammo (if any).
    /// </summary>
    public static void CreateWeaponRangeForNpc(Npc npc, long timeStamp, ItemEquipment itemWeapon, ItemWeaponBlock itemBlock, ItemUnitResource itemAmmo) {
        if (itemWeapon != null) {
            npc.NpcItemUseController.EquipWeapon(ItemUnitResource.NewItemUnitResource(itemWeapon, 1), timeStamp);
        }
        if (itemBlock != null) {
            npc.NpcItemUseController.EquipWeapon(ItemUnitResource.NewItemUnitResource(itemBlock, 1), timeStamp);
        }
        if (!itemAmmo.IsNullOrZero()) {
            npc.NpcItemUseController.EquipAmmo(ItemUnitResource.NewItemUnitResource(itemAmmo.Item, itemAmmo.Count), timeStamp);
        }
    }

    #endregion
}
