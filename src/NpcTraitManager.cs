using System;
using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> NPC TRAIT MANAGER <<<
//
//  Script Info:
//  --------------
//      Traits of the colonists: keeps the trait infos and conflicts ItemLoader loads, turns a new
//      colonist's trait ids into traits (with their attribute modifiers and schedules), answers the
//      trait checks of jobs (pacifist, killer), counts the colonies and asks for the moods traits give
//      on events (TraitMoodAdded, for the mood system).
//
//******************************************************************************************************************************

public static class NpcTraitManager {
    //
    // Constants //
    //
    /// <summary>
    /// Game time (ms) between two runs of the periodic trait checks in UpdateNpcTraitManager.
    /// </summary>
    public const long UPDATE_INTERVAL = 10000L;

    /// <summary>
    /// Trait slots a colonist has (NpcInitInfo.Traits is padded to this with -1).
    /// </summary>
    public const int MAX_TRAITS = 3;





    //
    // Enums //
    //
    /// <summary>
    /// Kind of a trait, parsed from the upper-cased JSON key; traits without special code have NULL
    /// and act only through their data (modifiers, moods, schedules).
    /// </summary>
    public enum TRAIT_TYPE {
        NULL,
        PACIFIST,
        KILLER,
        EXELLENTDOCTOR,
        CANNIBAL,
        MEATEATER,
        VEGETARIAN
    }





    //
    // Static Member //
    //
    private static readonly Dictionary<int, NpcTraitInfo> npcTraitInfos = new Dictionary<int, NpcTraitInfo>();

    private static readonly Dictionary<string, NpcTraitInfo> npcTraitInfosByKey = new Dictionary<string, NpcTraitInfo>();

    /// <summary>
    /// All traits ordered by SortIndex.
    /// </summary>
    public static readonly List<NpcTraitInfo> NpcTraitInfosSorted = new List<NpcTraitInfo>();

    /// <summary>
    /// Pairs of trait ids a colonist cannot have together.
    /// </summary>
    private static readonly HashSet<long> traitConflicts = new HashSet<long>();

    /// <summary>
    /// Pairs of trait ids whose carriers get on badly in relationships.
    /// </summary>
    private static readonly HashSet<long> traitConflictsRS = new HashSet<long>();

    /// <summary>
    /// Skills the traits of the last checked init info disable (CreateAllDisabledSkillsList); the
    /// random skill roll of NpcCreator leaves them out.
    /// </summary>
    public static readonly List<NpcAttributeManager.SKILL_TYPE> DisabledSkills = new List<NpcAttributeManager.SKILL_TYPE>();

    /// <summary>
    /// Number of living colonists per owner at the last spawn, death or owner change (read through
    /// GetColonistCountOfOwner).
    /// </summary>
    public static readonly Dictionary<int, int> ColonistCountsOfOwner = new Dictionary<int, int>();

    /// <summary>
    /// Raised for every mood (SM id) a trait gives a colonist; the mood system adds it.
    /// </summary>
    public static event Action<Npc, int, long> TraitMoodAdded;

    private static long timeStampLastUpdate;

    /// <summary>
    /// Colonists started through InitNpcOnStart (or re-applied after a new world), the ones the
    /// colony sizes are counted from.
    /// </summary>
    private static readonly List<Npc> npcsWithTraits = new List<Npc>();





    #region LOAD

    public static TRAIT_TYPE GetTraitTypeOfKey(string key) {
        TRAIT_TYPE traitType;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out traitType)) {
            return traitType;
        }
        return TRAIT_TYPE.NULL;
    }

    public static void LoadTraitInfo(NpcTraitInfo npcTraitInfo) {
        NpcTraitInfo previous;
        if (npcTraitInfos.TryGetValue(npcTraitInfo.ID, out previous)) {
            NpcTraitInfosSorted.Remove(previous);
        }
        npcTraitInfos[npcTraitInfo.ID] = npcTraitInfo;
        if (!string.IsNullOrEmpty(npcTraitInfo.Key)) {
            npcTraitInfosByKey[npcTraitInfo.Key] = npcTraitInfo;
        }
        NpcTraitInfosSorted.Add(npcTraitInfo);
        NpcTraitInfosSorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
    }

    public static void LoadTraitConflictInfo(string key0, string key1) {
        AddConflict(traitConflicts, key0, key1);
    }

    public static void LoadTraitConflictInfoRS(string key0, string key1) {
        AddConflict(traitConflictsRS, key0, key1);
    }

    private static void AddConflict(HashSet<long> conflicts, string key0, string key1) {
        NpcTraitInfo t0 = GetNpcTraitInfoOfKey(key0);
        NpcTraitInfo t1 = GetNpcTraitInfoOfKey(key1);
        if (t0 == null || t1 == null) {
            Log.Writeln("NpcTraitManager: conflict of unknown trait " + key0 + " | " + key1);
            return;
        }
        conflicts.Add(GetPairKey(t0.ID, t1.ID));
    }

    private static long GetPairKey(int id0, int id1) {
        int min = Math.Min(id0, id1);
        int max = Math.Max(id0, id1);
        return ((long)min << 32) | (uint)max;
    }

    #endregion





    #region GETTERS

    public static NpcTraitInfo GetNpcTraitInfo(int id) {
        NpcTraitInfo npcTraitInfo;
        npcTraitInfos.TryGetValue(id, out npcTraitInfo);
        return npcTraitInfo;
    }

    public static NpcTraitInfo GetNpcTraitInfoOfKey(string key) {
        NpcTraitInfo npcTraitInfo;
        if (key != null && npcTraitInfosByKey.TryGetValue(key, out npcTraitInfo)) {
            return npcTraitInfo;
        }
        return null;
    }

    public static NpcTraitInfo GetNpcTraitInfoOfType(TRAIT_TYPE traitType) {
        foreach (NpcTraitInfo npcTraitInfo in NpcTraitInfosSorted) {
            if (npcTraitInfo.TraitType == traitType) {
                return npcTraitInfo;
            }
        }
        return null;
    }

    public static bool IsTraitConflict(int id0, int id1) {
        return id0 == id1 || traitConflicts.Contains(GetPairKey(id0, id1));
    }

    public static bool IsTraitConflictRS(int id0, int id1) {
        return traitConflictsRS.Contains(GetPairKey(id0, id1));
    }

    /// <summary>
    /// Title of the trait of that type, or the type's name when no trait has it.
    /// </summary>
    public static string GetNameOfTrait(TRAIT_TYPE traitType) {
        NpcTraitInfo npcTraitInfo = GetNpcTraitInfoOfType(traitType);
        return (npcTraitInfo == null || string.IsNullOrEmpty(npcTraitInfo.Title)) ? traitType.ToString() : npcTraitInfo.Title;
    }

    /// <summary>
    /// Title of the trait with that id (its key when it has no title), or an empty string when no trait has it.
    /// </summary>
    public static string GetNameOfTrait(int id) {
        NpcTraitInfo npcTraitInfo = GetNpcTraitInfo(id);
        if (npcTraitInfo == null) {
            return string.Empty;
        }
        return string.IsNullOrEmpty(npcTraitInfo.Title) ? npcTraitInfo.Key : npcTraitInfo.Title;
    }

    public static string GetNamePacifist() {
        return GetNameOfTrait(TRAIT_TYPE.PACIFIST);
    }

    public static string GetNameKiller() {
        return GetNameOfTrait(TRAIT_TYPE.KILLER);
    }

    /// <summary>
    /// True for a colonist with the pacifist trait: it refuses to attack.
    /// </summary>
    public static bool CheckTraitPacifist(Npc npc) {
        return npc != null && npc.NpcAttributeController.HasTrait(TRAIT_TYPE.PACIFIST);
    }

    /// <summary>
    /// True for a colonist with the killer trait: it attacks even colonists that are down.
    /// </summary>
    public static bool CheckTraitKiller(Npc npc) {
        return npc != null && npc.NpcAttributeController.HasTrait(TRAIT_TYPE.KILLER);
    }

    /// <summary>
    /// Fills DisabledSkills with the skills the init info's traits disable.
    /// </summary>
    public static void CreateAllDisabledSkillsList(NpcInitInfo npcInitInfo) {
        DisabledSkills.Clear();
        foreach (int traitID in npcInitInfo.Traits) {
            NpcTraitInfo npcTraitInfo = GetNpcTraitInfo(traitID);
            if (npcTraitInfo == null) {
                continue;
            }
            foreach (NpcAttributeManager.SKILL_TYPE skillType in npcTraitInfo.DisabledSkills) {
                if (!DisabledSkills.Contains(skillType)) {
                    DisabledSkills.Add(skillType);
                }
            }
        }
    }

    #endregion





    #region ACTIONS

    /// <summary>
    /// A new colonist: its trait ids become traits, their modifiers join its attribute infos and
    /// their schedules its day plan.
    /// </summary>
    public static void InitNpcOnStart(Npc npc, long timeStamp) {
        NpcAttributeController controller = npc.NpcAttributeController;
        RemoveTraitAttributeInfos(controller);
        controller.NpcTraitInfos.Clear();
        foreach (int traitID in controller.TraitIDs) {
            NpcTraitInfo npcTraitInfo = GetNpcTraitInfo(traitID);
            if (npcTraitInfo != null && !controller.NpcTraitInfos.Contains(npcTraitInfo)) {
                controller.NpcTraitInfos.Add(npcTraitInfo);
            }
        }
        AddTraitAttributeInfos(controller);
        TryMakeTraitSchedulesAfterReAssign(npc, timeStamp);
        if (!npcsWithTraits.Contains(npc)) {
            npcsWithTraits.Add(npc);
        }
    }

    private static void RemoveTraitAttributeInfos(CreatureAttributeController controller) {
        controller.NpcAttributeInfos.RemoveAll(x => x.AttrCause == NpcAttributeManager.ATT_MOD_CAUSE.TRAIT);
    }

    private static void AddTraitAttributeInfos(CreatureAttributeController controller) {
        foreach (NpcTraitInfo npcTraitInfo in controller.NpcTraitInfos) {
            foreach (NpcAttributeInfo npcAttributeInfo in npcTraitInfo.NpcAttributeInfos) {
                NpcAttributeManager.AddNpcAttributeInfo(controller, npcAttributeInfo);
            }
        }
    }

    /// <summary>
    /// The first trait with a schedule sets the colonist's day plan; without one the plan stays.
    /// </summary>
    public static void TryMakeTraitSchedulesAfterReAssign(Npc npc, long timeStamp) {
        foreach (NpcTraitInfo npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
            List<byte> schedules = npcTraitInfo.NpcTraitStatusInfo.Schedules;
            if (schedules != null && schedules.Count > 0) {
                npc.NpcStatusController.StatusScheduleController.SetHourTypes(schedules);
                return;
            }
        }
    }

    /// <summary>
    /// A colonist changed owner: its trait modifiers and schedules are applied anew.
    /// </summary>
    public static void MakeNpcActionAfterReAssign(Npc npc, long timeStamp) {
        RemoveTraitAttributeInfos(npc.NpcAttributeController);
        AddTraitAttributeInfos(npc.NpcAttributeController);
        TryMakeTraitSchedulesAfterReAssign(npc, timeStamp);
    }

    /// <summary>
    /// After a new world is created: every colonist's trait modifiers and schedules are applied and
    /// the colony sizes counted.
    /// </summary>
    public static void MakeNpcActionAfterNewWorldCreated(long timeStamp) {
        ColonistCountsOfOwner.Clear();
        timeStampLastUpdate = timeStamp;
        npcsWithTraits.RemoveAll(x => x == null || x.NpcStatusController.IsDestroyed);
        foreach (Npc npc in npcsWithTraits) {
            MakeNpcActionAfterReAssign(npc, timeStamp);
            if (!ColonistCountsOfOwner.ContainsKey(npc.NTIdentity.OwnerID)) {
                MakeNpcTraitActionOnDieOrSpawn(npc.NTIdentity.OwnerID, timeStamp);
            }
        }
    }

    /// <summary>
    /// A colonist of the owner spawned, died or left: the owner's colony size is counted anew.
    /// </summary>
    public static void MakeNpcTraitActionOnDieOrSpawn(int ownerID, long timeStamp) {
        int count = 0;
        foreach (Npc npc in npcsWithTraits) {
            if (npc != null && npc.NTIdentity.OwnerID == ownerID && npc.NpcStatusController.IsAlive()) {
                count++;
            }
        }
        ColonistCountsOfOwner[ownerID] = count;
    }

    public static int GetColonistCountOfOwner(int ownerID) {
        int count;
        return ColonistCountsOfOwner.TryGetValue(ownerID, out count) ? count : 0;
    }

    /// <summary>
    /// A colonist armed or unarmed a weapon: its traits give their arm or unarm moods.
    /// </summary>
    public static void TryMakeTraitActionOnWeapon(Npc npc, long timeStamp) {
        bool isArmed = npc.NpcItemUseController.EquipmentBaseWeapon != null;
        foreach (NpcTraitInfo npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
            AddMoods(npc, isArmed ? npcTraitInfo.NpcTraitWeaponInfo.SMIDsWhenArmWeapon : npcTraitInfo.NpcTraitWeaponInfo.SMIDsWhenUnarmWeapon, timeStamp);
        }
    }

    /// <summary>
    /// A colonist killed a creature: its traits give their kill moods by kind of victim.
    /// </summary>
    public static void TryMakeTraitActionOnKill(Npc npc, Creature victim, long timeStamp) {
        foreach (NpcTraitInfo npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
            NpcTraitInfo.NpcTraitKillInfoX kill = npcTraitInfo.NpcTraitInfoKill;
            if (victim is Animal) {
                AddMoods(npc, kill.SMIDsWhenKillAnimal, timeStamp);
            }
            else if (victim.NTIdentity.OwnerID == npc.NTIdentity.OwnerID) {
                AddMoods(npc, kill.SMIDsWhenKillOwnColonist, timeStamp);
            }
            else {
                AddMoods(npc, kill.SMIDsWhenKillEnemyColonist, timeStamp);
            }
        }
    }

    private static void AddMoods(Npc npc, List<int> smIDs, long timeStamp) {
        if (smIDs == null || TraitMoodAdded == null) {
            return;
        }
        foreach (int smID in smIDs) {
            if (!npc.NpcAttributeController.IsMoodIDExcluded(smID)) {
                TraitMoodAdded(npc, smID, timeStamp);
            }
        }
    }

    /// <summary>
    /// Periodic check on game time: colonists that were destroyed leave the registry and the colony
    /// sizes of their owners are counted anew.
    /// </summary>
    public static void UpdateNpcTraitManager() {
        long timeStamp = NTTimeManager.NTTimeGame;
        if (timeStamp - timeStampLastUpdate < UPDATE_INTERVAL && timeStamp >= timeStampLastUpdate) {
            return;
        }
        timeStampLastUpdate = timeStamp;

        if (npcsWithTraits.RemoveAll(x => x == null || x.NpcStatusController.IsDestroyed) > 0) {
            List<int> owners = new List<int>(ColonistCountsOfOwner.Keys);
            foreach (int ownerID in owners) {
                MakeNpcTraitActionOnDieOrSpawn(ownerID, timeStamp);
            }
        }
    }

    #endregion
}
