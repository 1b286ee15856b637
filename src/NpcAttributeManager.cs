using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> NPC ATTRIBUTE MANAGER <<<
//
//  Script Info:
//  --------------
//      Skills and attribute modifiers of the creatures: keeps the skill infos ItemLoader loads, turns
//      skill values into levels, adds skill values on the server and syncs them to the clients, sums
//      the attribute modifiers (weapons, traits, skills) of a creature and writes them as messages.
//      MainManager holds the scene instance as NpcSkillManager.
//
//******************************************************************************************************************************

public class NpcAttributeManager : MonoBehaviour {
    //
    // Constants //
    //
    /// <summary>
    /// Highest level a skill reaches.
    /// </summary>
    public const int MAX_SKILL_LEVEL = 20;

    /// <summary>
    /// Skill value one level step costs: level L needs SKILL_VALUE_PER_LEVEL * L * (L + 1) / 2.
    /// </summary>
    public const int SKILL_VALUE_PER_LEVEL = 100;

    /// <summary>
    /// Each talent level adds this share to the skill value a colonist gains (talent 2 gains double).
    /// </summary>
    public const float TALENT_GAIN_PER_LEVEL = 0.5f;

    /// <summary>
    /// Skill value a cut tree, a mined rock or a harvested plant gives (their data names none).
    /// </summary>
    public const int SKILL_VALUE_TERRAIN_WORK = 25;

    /// <summary>
    /// Work units per second a connected worker adds to a progress controller by kind of work.
    /// </summary>
    public const float NTP_UNITS_PER_SECOND_CONSUME = 1f;
    public const float NTP_UNITS_PER_SECOND_MEDICATE = 1f;

    public static readonly Color COLOR_ATT_POSITIVE = new Color(0.45f, 0.85f, 0.35f, 1f);
    public static readonly Color COLOR_ATT_NEGATIVE = new Color(0.9f, 0.3f, 0.25f, 1f);
    public static readonly Color COLOR_ATT_NEUTRAL = new Color(0.85f, 0.85f, 0.85f, 1f);





    //
    // Enums //
    //
    /// <summary>
    /// The skills of a colonist. The numeric value is the skill's JSON id and its index in
    /// NpcInitInfo.SkillValues, so the order must stay.
    /// </summary>
    public enum SKILL_TYPE : byte {
        MEDICINE,
        FORESTER,
        MINER,
        CONSTRUCTION,
        CRAFTING,
        FARMER,
        SCIENCE,
        WEAPONS_MEELE,
        WEAPONS_RANGE,
        CHARISM
    }

    /// <summary>
    /// What an attribute modifier changes; parsed from the upper-cased JSON key. NULL marks an
    /// unknown key and is never summed by a caller.
    /// </summary>
    public enum ATT_MOD {
        CHARISM_TALK,
        COMBAT_MELEE_DAMAGE,
        COMBAT_MELEE_FORCE,
        COMBAT_MELEE_DEFENCE,
        COMBAT_RANGE_DAMAGE,
        COMBAT_RANGE_FORCE,
        COMBAT_RANGE_DEFENCE,
        COMBAT_RANGE_SPEED,
        NULL
    }

    /// <summary>
    /// Where an attribute modifier comes from.
    /// </summary>
    public enum ATT_MOD_CAUSE {
        UNKNOWN,
        SKILL,
        SKILL_ATT,
        TRAIT,
        WEAPON,
        SENILITY
    }

    /// <summary>
    /// Kind of timed work a worker is connected to on a progress controller.
    /// </summary>
    public enum NTP_OBJECTTYPE {
        CONSUME,
        MEDICATE
    }





    //
    // Static Member //
    //
    public static NpcAttributeManager INSTANCE;

    private static readonly Dictionary<SKILL_TYPE, NpcSkillInfo> npcSkillInfos = new Dictionary<SKILL_TYPE, NpcSkillInfo>();

    private static readonly Dictionary<string, Sprite> attModIcons = new Dictionary<string, Sprite>();

    /// <summary>
    /// Progress controllers a worker is connected to on the server, by kind of work and the
    /// network id of the creature the work is done on.
    /// </summary>
    private static readonly Dictionary<NTP_OBJECTTYPE, Dictionary<int, NTProgressController>> ntpWorkers = new Dictionary<NTP_OBJECTTYPE, Dictionary<int, NTProgressController>>();





    #region INIT

    /// <summary>
    /// Runs after ItemDataBase has loaded the skills: every skill type gets an info, one the data
    /// left out an empty one named after the type, so lookups by type never fail.
    /// </summary>
    public void Init() {
        INSTANCE = this;
        foreach (SKILL_TYPE skillType in Enum.GetValues(typeof(SKILL_TYPE))) {
            if (!npcSkillInfos.ContainsKey(skillType)) {
                Log.Writeln("NpcAttributeManager: no skill info for " + skillType);
                npcSkillInfos[skillType] = new NpcSkillInfo() {
                    SkillType = skillType,
                    Title = skillType.ToString(),
                    Description = string.Empty
                };
            }
        }
    }

    /// <summary>
    /// ItemLoader hands over each skill once both its lists are complete; a later info of the same
    /// type replaces the earlier one.
    /// </summary>
    public void LoadSkillInfo(NpcSkillInfo npcSkillInfo) {
        npcSkillInfos[npcSkillInfo.SkillType] = npcSkillInfo;
    }

    public static void AddAttModIcon(string key, Sprite sprite) {
        attModIcons[key.ToUpperInvariant()] = sprite;
    }

    public static Sprite GetAttModIcon(ATT_MOD attMod) {
        Sprite sprite;
        attModIcons.TryGetValue(attMod.ToString(), out sprite);
        return sprite;
    }

    public static NpcSkillInfo GetNpcSkillInfo(SKILL_TYPE skillType) {
        NpcSkillInfo npcSkillInfo;
        npcSkillInfos.TryGetValue(skillType, out npcSkillInfo);
        return npcSkillInfo;
    }

    #endregion





    #region KEYS_AND_NAMES

    public static ATT_MOD GetAttModFromKey(string key) {
        ATT_MOD attMod;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out attMod)) {
            return attMod;
        }
        Log.Writeln("NpcAttributeManager: unknown attribute key " + key);
        return ATT_MOD.NULL;
    }

    /// <summary>
    /// Skill type of an upper-cased JSON key; an unknown key is logged and gives the first type.
    /// </summary>
    public static SKILL_TYPE GetSkillTypeByKey(string key) {
        SKILL_TYPE skillType;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out skillType)) {
            return skillType;
        }
        Log.Writeln("NpcAttributeManager: unknown skill key " + key);
        return (SKILL_TYPE)0;
    }

    public static string GetNameBySkillType(SKILL_TYPE skillType) {
        NpcSkillInfo npcSkillInfo = GetNpcSkillInfo(skillType);
        return (npcSkillInfo == null || string.IsNullOrEmpty(npcSkillInfo.Title)) ? skillType.ToString() : npcSkillInfo.Title;
    }

    public static string GetNameByAttMod(ATT_MOD attMod) {
        return LanguageManager.GetEntry("ui_attmod_" + attMod.ToString().ToLowerInvariant());
    }

    #endregion





    #region SKILL_VALUES

    /// <summary>
    /// Skill value at which a level starts.
    /// </summary>
    public static int GetSkillValueOfLevel(int level) {
        level = Mathf.Clamp(level, 0, MAX_SKILL_LEVEL);
        return SKILL_VALUE_PER_LEVEL * level * (level + 1) / 2;
    }

    public static int GetSkillLevelFromValue(int value) {
        int level = 0;
        while (level < MAX_SKILL_LEVEL && value >= GetSkillValueOfLevel(level + 1)) {
            level++;
        }
        return level;
    }

    /// <summary>
    /// Moves a skill value the given number of levels up or down (new game colonist editor) and
    /// gives the value the new level starts at.
    /// </summary>
    public static int GetNextSkillValue(int value, int levelChange) {
        return GetSkillValueOfLevel(GetSkillLevelFromValue(value) + levelChange);
    }

    /// <summary>
    /// True when a trait of the colonist disables the skill: it then gains no value.
    /// </summary>
    public static bool IsSkillDisabled(Npc npc, SKILL_TYPE skillType) {
        foreach (NpcTraitInfo npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
            if (npcTraitInfo.DisabledSkills.Contains(skillType)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Server: adds the gained value (raised by the talent level) to the colonist's skill and gives
    /// the sync info the clients apply with NTAddSkillToNpcCheckServerToClient; a null info when
    /// nothing was gained.
    /// </summary>
    private static NTS_NpcSkillSyncInfo AddSkillValueServer(Npc npc, SKILL_TYPE skillType, int value) {
        if (npc == null || value <= 0 || !NTSettings.IsServer() || IsSkillDisabled(npc, skillType)) {
            return NTS_NpcSkillSyncInfo.Null();
        }

        NpcAttributeController.NpcSkill npcSkill = npc.NpcAttributeController.GetSkill(skillType);
        int gained = Mathf.Max(1, Mathf.RoundToInt(value * (1f + npcSkill.TalentLevel * TALENT_GAIN_PER_LEVEL)));
        npcSkill.SetValue(Mathf.Min(npcSkill.Value + gained, GetSkillValueOfLevel(MAX_SKILL_LEVEL)));
        TryUnlockSkillAttributesServer(npc, npcSkill);

        return new NTS_NpcSkillSyncInfo() {
            NTIdentityIDNpc = npc.NTIdentity.ID,
            Type = (byte)skillType,
            Value = npcSkill.Value
        };
    }

    /// <summary>
    /// Server: unlocks the skill attributes (perks) whose level the skill has reached and whose
    /// required attributes are unlocked, here and on the clients.
    /// </summary>
    private static void TryUnlockSkillAttributesServer(Npc npc, NpcAttributeController.NpcSkill npcSkill) {
        foreach (NpcSkillInfoAttribute npcSkillInfoAttribute in GetNpcSkillInfo(npcSkill.SkillType).NpcSkillInfoAttributes) {
            if (npcSkill.Level < npcSkillInfoAttribute.RequiredPoints || Array.IndexOf(npcSkill.Types, npcSkillInfoAttribute.ID) != -1
                || Array.Exists(npcSkillInfoAttribute.RequiredNpcSkillInfos, id => Array.IndexOf(npcSkill.Types, id) == -1)) {
                continue;
            }
            NTS_NpcSkillAttributeSet nts = new NTS_NpcSkillAttributeSet() {
                NTIdentityIDNpc = npc.NTIdentity.ID,
                SkillType = (byte)npcSkill.SkillType,
                AttributeID = npcSkillInfoAttribute.ID,
                Value = true
            };
            NTSetNpcSkillAttribute(nts);
            MainManager.NetworkMainManager.NetworkNpcManager.SendNpcSkillAttributeSetServer(nts);
        }
    }

    /// <summary>
    /// Server and clients: turns the skill attribute on or off in the colonist's skill types.
    /// </summary>
    public static void NTSetNpcSkillAttribute(NTS_NpcSkillAttributeSet nts) {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        if (npc == null) {
            return;
        }
        NpcAttributeController.NpcSkill npcSkill = npc.NpcAttributeController.GetSkill((SKILL_TYPE)nts.SkillType);
        List<byte> types = new List<byte>(npcSkill.Types);
        types.Remove(nts.AttributeID);
        if (nts.Value) {
            types.Add(nts.AttributeID);
        }
        npcSkill.Types = types.ToArray();
        Log.Writeln("Skill attribute " + nts.AttributeID + " of " + (SKILL_TYPE)nts.SkillType + " of " + npc.CreatureControlInfo.GetFullName() + ": " + nts.Value);
    }

    public static NTS_NpcSkillSyncInfo ASV_CombatMelee(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.WEAPONS_MEELE, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_CombatRange(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.WEAPONS_RANGE, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_CraftingServer(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.CRAFTING, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_ScienceServer(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.SCIENCE, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Charism(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.CHARISM, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Construction(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.CONSTRUCTION, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Medicine(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.MEDICINE, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Forester(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.FORESTER, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Miner(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.MINER, value);
    }

    public static NTS_NpcSkillSyncInfo ASV_Farmer(Npc npc, int value) {
        return AddSkillValueServer(npc, SKILL_TYPE.FARMER, value);
    }

    /// <summary>
    /// Client side of a skill gain: sets the colonist's skill to the server's value. The server
    /// already holds that value, so running it there changes nothing; a null info is skipped.
    /// </summary>
    public static void NTAddSkillToNpcCheckServerToClient(NTS_NpcSkillSyncInfo nts) {
        if (nts.NTIdentityIDNpc == -1) {
            return;
        }
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        if (npc == null) {
            return;
        }
        NpcAttributeController.NpcSkill npcSkill = npc.NpcAttributeController.GetSkill((SKILL_TYPE)nts.Type);
        if (npcSkill.Value != nts.Value) {
            npcSkill.SetValue(nts.Value);
        }
    }

    /// <summary>
    /// Console command: adds (or with a negative value removes) skill value directly, without the
    /// talent bonus.
    /// </summary>
    public static void AddSkillValueCMD(Npc npc, int skillID, int value) {
        if (npc == null || !Enum.IsDefined(typeof(SKILL_TYPE), (byte)skillID)) {
            return;
        }
        NpcAttributeController.NpcSkill npcSkill = npc.NpcAttributeController.GetSkill((SKILL_TYPE)skillID);
        npcSkill.SetValue(Mathf.Clamp(npcSkill.Value + value, 0, GetSkillValueOfLevel(MAX_SKILL_LEVEL)));
        Log.Writeln("Skill " + (SKILL_TYPE)skillID + " of " + npc.NTIdentity.ID + ": " + npcSkill.Value + " (level " + npcSkill.Level + ")");
    }

    /// <summary>
    /// Chance that this colonist's construction fails: from MaxChanceOfFail at skill level 0 down
    /// to MinChanceOfFail at MaxSkillLevel of the fail info.
    /// </summary>
    public static float GetNpcConstructionFailFactor(Npc npc, PSIBuildFailInfo psiBuildFailInfo) {
        int level = npc.NpcAttributeController.GetSkill(SKILL_TYPE.CONSTRUCTION).Level;
        float t = psiBuildFailInfo.MaxSkillLevel <= 0 ? 1f : Mathf.Clamp01((float)level / psiBuildFailInfo.MaxSkillLevel);
        return Mathf.Lerp(psiBuildFailInfo.MaxChanceOfFail, psiBuildFailInfo.MinChanceOfFail, t);
    }

    #endregion





    #region ATTRIBUTE_INFOS

    /// <summary>
    /// Test modifier of the debug message: value true adds the shared info once, false removes it.
    /// </summary>
    public static void AddNpcAttributeInfoTest(Creature creature, NpcAttributeInfo npcAttributeInfo, long timeStamp, bool value) {
        CreatureAttributeController controller = Creature.TryGetCreatureAttributeController(creature);
        if (controller == null) {
            return;
        }
        if (value) {
            AddNpcAttributeInfo(controller, npcAttributeInfo);
        }
        else {
            controller.NpcAttributeInfos.Remove(npcAttributeInfo);
        }
    }

    public static void AddNpcAttributeInfoWeapon(Npc npc, NpcAttributeInfo npcAttributeInfo, long timeStamp) {
        npcAttributeInfo.AttrCause = ATT_MOD_CAUSE.WEAPON;
        AddNpcAttributeInfo(npc.NpcAttributeController, npcAttributeInfo);
    }

    public static void RemoveNpcAttributeInfoWeapon(Npc npc, NpcAttributeInfo npcAttributeInfo, long timeStamp) {
        npc.NpcAttributeController.NpcAttributeInfos.Remove(npcAttributeInfo);
    }

    /// <summary>
    /// Adds the modifier unless the very same info is there already (infos are shared by reference).
    /// </summary>
    public static void AddNpcAttributeInfo(CreatureAttributeController controller, NpcAttributeInfo npcAttributeInfo) {
        if (npcAttributeInfo != null && !controller.NpcAttributeInfos.Contains(npcAttributeInfo)) {
            controller.NpcAttributeInfos.Add(npcAttributeInfo);
        }
    }

    /// <summary>
    /// After an animal is loaded: drops empty entries, repeated references and modifiers of unknown
    /// type, so every modifier is summed once.
    /// </summary>
    public static void IntiFinishAnimal(Animal animal) {
        List<NpcAttributeInfo> infos = animal.AnimalAttributeController.NpcAttributeInfos;
        HashSet<NpcAttributeInfo> seen = new HashSet<NpcAttributeInfo>();
        for (int i = infos.Count - 1; i >= 0; i--) {
            if (infos[i] == null || infos[i].AttrType == ATT_MOD.NULL || seen.Contains(infos[i])) {
                infos.RemoveAt(i);
                continue;
            }
            seen.Add(infos[i]);
        }
    }

    /// <summary>
    /// Sum of all modifiers of one type on a creature: its own list (weapons, traits, tests), and
    /// for a colonist the general modifiers of each skill at or above
    /// Settings.MIN_SKILL_LEVEL_FOR_GENERAL_ATTRIBUTES (times the skill level) and those of its
    /// unlocked skill attributes. 0.1 means +10 %.
    /// </summary>
    public static float GetFinalNpcAttributeInfosValue(Creature creature, ATT_MOD attMod) {
        CreatureAttributeController controller = Creature.TryGetCreatureAttributeController(creature);
        if (controller == null) {
            return 0f;
        }

        float value = GetNpcAttributeInfosValue(controller.NpcAttributeInfos, attMod);

        Npc npc = creature as Npc;
        if (npc != null) {
            foreach (NpcAttributeController.NpcSkill npcSkill in npc.NpcAttributeController.SkillValues.Values) {
                NpcSkillInfo npcSkillInfo = GetNpcSkillInfo(npcSkill.SkillType);
                if (npcSkillInfo == null) {
                    continue;
                }
                if (npcSkill.Level > 0 && npcSkill.Level >= Settings.MIN_SKILL_LEVEL_FOR_GENERAL_ATTRIBUTES) {
                    value += GetNpcAttributeInfosValue(npcSkillInfo.NpcAttributeInfos, attMod) * npcSkill.Level;
                }
                foreach (byte id in npcSkill.Types) {
                    NpcSkillInfoAttribute npcSkillInfoAttribute = npcSkillInfo.GetNpcSkillInfoAttribute(id);
                    if (npcSkillInfoAttribute != null) {
                        value += GetNpcAttributeInfosValue(npcSkillInfoAttribute.NpcAttributeInfos, attMod);
                    }
                }
            }
        }
        return value;
    }

    public static float GetNpcAttributeInfosValue(List<NpcAttributeInfo> npcAttributeInfos, ATT_MOD attMod) {
        float value = 0f;
        foreach (NpcAttributeInfo npcAttributeInfo in npcAttributeInfos) {
            if (npcAttributeInfo.AttrType == attMod) {
                value += npcAttributeInfo.Value;
            }
        }
        return value;
    }

    #endregion





    #region PROGRESS_WORKERS

    /// <summary>
    /// Server: connects a worker to the progress of the work done on the creature with the given
    /// network id (eating, being medicated); a worker already connected for the same creature and
    /// kind is replaced.
    /// </summary>
    public static void NTProgressControllerAddWorkerServer(int ntIdentityID, NTProgressController ntProgressController, NTP_OBJECTTYPE type) {
        Dictionary<int, NTProgressController> workers;
        if (!ntpWorkers.TryGetValue(type, out workers)) {
            workers = new Dictionary<int, NTProgressController>();
            ntpWorkers[type] = workers;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        NTProgressController previous;
        if (workers.TryGetValue(ntIdentityID, out previous) && previous != ntProgressController && previous.IsWorkerConnected) {
            previous.RemoveWorker(timeStamp);
        }
        ntProgressController.AddWorker(GetUnitsPerSecond(type), timeStamp);
        workers[ntIdentityID] = ntProgressController;
    }

    public static void NTProgressControllerRemoveWorkerServer(int ntIdentityID, NTProgressController ntProgressController, NTP_OBJECTTYPE type) {
        Dictionary<int, NTProgressController> workers;
        if (ntpWorkers.TryGetValue(type, out workers)) {
            workers.Remove(ntIdentityID);
        }
        if (ntProgressController.IsWorkerConnected) {
            ntProgressController.RemoveWorker(NTTimeManager.NTTimeGame);
        }
    }

    private static float GetUnitsPerSecond(NTP_OBJECTTYPE type) {
        switch (type) {
            case NTP_OBJECTTYPE.MEDICATE:
                return NTP_UNITS_PER_SECOND_MEDICATE;
            default:
                return NTP_UNITS_PER_SECOND_CONSUME;
        }
    }

    #endregion





    #region MESSAGES

    private static string Colored(string text, Color color) {
        return "<color=#" + ColorUtility.ToHtmlStringRGBA(color) + ">" + text + "</color>";
    }

    private static string GetValueText(float value) {
        return (value >= 0f ? "+" : "") + (value * 100f).ToString("0.#") + "%";
    }

    /// <summary>
    /// One modifier as an item info line, e.g. "Melee damage +10%", the value colored by sign.
    /// </summary>
    public static string GetMsgOfNpcAttributeInfoItem(NpcAttributeInfo npcAttributeInfo) {
        Color color = npcAttributeInfo.Value >= 0f ? COLOR_ATT_POSITIVE : COLOR_ATT_NEGATIVE;
        return GetNameByAttMod(npcAttributeInfo.AttrType) + " " + Colored(GetValueText(npcAttributeInfo.Value), color);
    }

    /// <summary>
    /// The summed value of one modifier type in a list, optionally after its name and colored by
    /// sign.
    /// </summary>
    public static string GetMsgsOfNpcAttributeInfosCombined(List<NpcAttributeInfo> npcAttributeInfos, ATT_MOD attMod, bool isWithName, bool isColored) {
        float value = GetNpcAttributeInfosValue(npcAttributeInfos, attMod);
        string text = GetValueText(value);
        if (isColored) {
            text = Colored(text, value > 0f ? COLOR_ATT_POSITIVE : (value < 0f ? COLOR_ATT_NEGATIVE : COLOR_ATT_NEUTRAL));
        }
        return isWithName ? GetNameByAttMod(attMod) + ": " + text : text;
    }

    /// <summary>
    /// "Skill: level" with the level colored from red (0) to green (max).
    /// </summary>
    public static string GetMsgOfSkillWithColor(Npc npc, SKILL_TYPE skillType) {
        int level = npc.NpcAttributeController.GetSkill(skillType).Level;
        Color color = Color.Lerp(COLOR_ATT_NEGATIVE, COLOR_ATT_POSITIVE, (float)level / MAX_SKILL_LEVEL);
        return GetNameBySkillType(skillType) + ": " + Colored(level.ToString(), color);
    }

    /// <summary>
    /// The trait's name, green when the colonist has it and grey struck-through when not.
    /// </summary>
    public static string GetMsgOfTaitWithColor(Npc npc, NpcTraitManager.TRAIT_TYPE traitType) {
        string name = NpcTraitManager.GetNameOfTrait(traitType);
        if (npc.NpcAttributeController.HasTrait(traitType)) {
            return Colored(name, COLOR_ATT_POSITIVE);
        }
        return Colored("<s>" + name + "</s>", COLOR_ATT_NEUTRAL);
    }

    #endregion
}
