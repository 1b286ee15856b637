/*
 * Plain data records for an animal attack setup. A keyed container holds a list of attack entries,
 * and each entry carries job timings and distances plus a list of spawn slots. Each slot lists
 * possible kill drops, and none of these types runs any logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIAnimalAttackCreateInfoContainer
{
    public string KeyThis;
    public List<AIAnimalAttackCreateInfo> AIAnimalAttackCreateInfos = new List<AIAnimalAttackCreateInfo>();
}

public partial class AIAnimalAttackCreateInfo
{
    /// <summary>
    /// Sets the defaults: AITechKey "start", 70 equipment points, and each Vector2 as a pair of
    /// values, for example 0.7 and 0.9 for StartSpawnFactor. The slot list is created here, so a
    /// new entry has zero slots rather than null.
    /// </summary>
    public AIAnimalAttackCreateInfo()
    {
        AITechKey = "start";
        MinEquipmentPointsRequired = 70;
        StartSpawnFactor = new Vector2(0.7f, 0.9f);
        JobWaitTimeStart = new Vector2(1f, 2f);
        JobDistanceStart = 4;
        JobWaitTimeAttack = new Vector2(5f, 5f);
        JobDistanceAttack = 4;
        JobWaitTimeDefend = new Vector2(12f, 12f);
        JobDistanceDefend = 12;
        JobWaitTimeLeaveMap = new Vector2(20f, 40f);
        JobDistanceLeaveMap = 12;
        JobWaitTimeJobJumpDefend = new Vector2(120f, 240f);
        JobDistanceJumpDefend = 5;
        JobWaitTimeJobJumpAttack = new Vector2(20f, 40f);
        JobDistanceJumpAttack = 5;
        TriggerRangeCutTree = 10f;

        AIAnimalAttackSpawnSlots = new List<AIAnimalAttackSpawnSlot>();
    }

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
    public float TriggerRangeCutTree;
    
    public List<AIAnimalAttackSpawnSlot> AIAnimalAttackSpawnSlots;
}

public class AIAnimalAttackSpawnSlot
{
    public int ItemCreatureID;

    public float Probability = 1f;
    public float StayTimeAfterSpawn = 3f;
    public int MaxUnits = 1000;

    /// <summary>
    /// Starts empty, so a slot has no kill drops until entries are added.
    /// </summary>
    public List<AIAnimalKillItemInfo> AIAnimalKillItemInfos = new List<AIAnimalKillItemInfo>();
}
