/*
 * Plain data records for an animal defend setup, built the same way as the attack records. A keyed
 * container lists defend entries, each entry holds job timings, distances and spawn slots, and
 * each slot can list kill drops.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIAnimalDefendCreateInfoContainer
{
    public string KeyThis;
    public List<AIAnimalDefendCreateInfo> AIAnimalDefendCreateInfos = new List<AIAnimalDefendCreateInfo>();
}

public partial class AIAnimalDefendCreateInfo
{
    /// <summary>
    /// Gives the same defaults as the attack entry: AITechKey "start", 70 equipment points, and
    /// Vector2 pairs such as 12 and 12 for JobWaitTimeDefend. The slot list is created, so it is
    /// empty rather than null.
    /// </summary>
    public AIAnimalDefendCreateInfo()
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

        AIAnimalDefendSpawnSlots = new List<AIAnimalDefendSpawnSlot>();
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

    public List<AIAnimalDefendSpawnSlot> AIAnimalDefendSpawnSlots;
}

public class AIAnimalDefendSpawnSlot
{
    public int ItemCreatureID;

    public float Probability = 1f;
    public float StayTimeAfterSpawn = 3f;
    public int MaxUnits = 1000;

    /// <summary>
    /// Starts empty, so a new slot carries no kill drops.
    /// </summary>
    public List<AIAnimalKillItemInfo> AIAnimalKillItemInfos = new List<AIAnimalKillItemInfo>();
}
