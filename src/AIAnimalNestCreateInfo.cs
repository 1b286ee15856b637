/*
 * Data records that configure an animal nest. A keyed container lists nest entries, and each entry
 * bundles job timings and distances, unit spawn slots, and nested settings for attack events,
 * defense events and rewards. The constructor creates every nested object and the slot list, so
 * none of those four members is null on a new entry. Field initializers supply the defaults for
 * the slot, defense and reward types.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIAnimalNestCreateInfoContainer
{
    public string KeyThis;
    public List<AIAnimalNestCreateInfo> AINpcGroupCreateInfos = new List<AIAnimalNestCreateInfo>();
}

public partial class AIAnimalNestCreateInfo
{
    public AIAnimalNestCreateInfo()
    {
        AITechKey = "start";

        StartSpawnFactor = new Vector2(0.7f, 0.9f);
        JobWaitTimeStart = new Vector2(1f, 2f);
        JobDistanceStart = 4;
        JobWaitTimeNest = new Vector2(10f, 10f);
        JobDistanceNest = 4;
        JobWaitTimeAttack = new Vector2(5f, 5f);
        JobDistanceAttack = 4;
        JobWaitTimeDefend = new Vector2(12f, 12f);
        JobDistanceDefend = 12;
        AIAnimalNestUnitSlots = new List<AIAnimalNestUnitSlot>();
        AIAnimalNestAttackEventInfo = new AIAnimalNestAttackEventInfo();
        AIAnimalNestDefenseEventInfo = new AIAnimalNestDefenseEventInfo();
        AIAnimalNestRewardInfo = new AIAnimalNestRewardInfo();
    }

    public string AITechKey;

    public int MinEquipmentPointsRequired;

    public int ItemCreatureID;

    public int ItemNestID;

    public float NextMaxHealth;

    public int Level;

    public int JobDistanceStart;
    public int JobDistanceNest;
    public int JobDistanceAttack;
    public int JobDistanceDefend;

    public List<AIAnimalNestUnitSlot> AIAnimalNestUnitSlots;
    public AIAnimalNestAttackEventInfo AIAnimalNestAttackEventInfo;
    public AIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo;
    public AIAnimalNestRewardInfo AIAnimalNestRewardInfo;
}
/// <summary>
/// Spawn settings for one creature type in a nest. TimeSpawn defaults to 60, MaxUnitsAllowed to 3
/// and all four probability-like fields to 1. MaxUnits, MinUnits, EvolveLevel and CheckWantUnits
/// stay at 0.
/// </summary>
public class AIAnimalNestUnitSlot
{
    public int ItemCreatureID;
    public float TimeSpawn = 60f;
    public int MaxUnitsAllowed = 3;
    public int MaxUnits;
    public int EvolveLevel;
    public int MinUnits;
    public int CheckWantUnits;
    public float Probability = 1f;
    public float ProbabilityDMU = 1f;
    public float ProbabilityDMD = 1f;
    public float StayTimeAfterSpawn = 3f;
}
public partial class AIAnimalNestAttackEventInfo
{
    /// <summary>
    /// TimeRespawn starts as the pair 2520 and 3240, and ProbabilityAttackDefaultTarget starts as
    /// 0.75 and 0.85. The three factors and MinUnits get their values here rather than from field
    /// initializers.
    /// </summary>
    public AIAnimalNestAttackEventInfo()
    {
        TimeRespawn = new Vector2(2520, 3240);
        FirstRespawnFactor = 1f;
        RequiredUnitsFactor = 0.7f;
        AttackUnitsFactor = 0.5f;
        MinUnits = 2;
        ProbabilityAttackDefaultTarget = new Vector2(0.75f, 0.85f);
    }
    public float FirstRespawnFactor;
    public float RequiredUnitsFactor;
    public float AttackUnitsFactor;
    public int MinUnits;
}

/// <summary>
/// All defaults come from field initializers, for example InfluenceRange 18, MinUnits 2 and
/// StayUnitsFactor 0.35.
/// </summary>
public class AIAnimalNestDefenseEventInfo
{
    public float TimeDefendCheck = 5f;
    public float TimeWaitAfterEvent = 30f;
    public float TimeQuitEvent = 60f;
    public float TimeDamageDealerSave = 60f;
    public float DamageTriggerThresHoldHealth = 150f;
    public float DamageTriggerDownSpeed = 1.5f;

    public float InfluenceRange = 18f;

    public int MinUnits = 2;
    public float StayUnitsFactor = 0.35f;
}

/// <summary>
/// Each list starts empty, and nothing here keeps their lengths in step with one another.
/// </summary>
public class AIAnimalNestRewardInfo
{
    public List<int> CurrencyCount = new List<int>();
    public List<int> Counts = new List<int>();
    public List<float> CountProbabilites = new List<float>();
    public List<float> CountMultipliers = new List<float>();
    public List<int> ItemIDs = new List<int>();
    public List<int> ItemCounts = new List<int>();
    public List<float> ItemProbabilites = new List<float>();
    public List<float> FluctuationValues = new List<float>();
}
