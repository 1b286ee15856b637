/*
 * Data records for quest animal spawns. A keyed container lists quest entries, each with job
 * timings and distances, its own defense-event settings and a list of spawn slots. Unlike the
 * attack and defend entries, a quest entry stores EquipmentPoints and its constructor sets no
 * start spawn factor.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIAnimalQuestCreateInfoContainer
{
    public string KeyThis;
    public List<AIAnimalQuestCreateInfo> AIAnimalQuestCreateInfos = new List<AIAnimalQuestCreateInfo>();
}

public partial class AIAnimalQuestCreateInfo
{
    public AIAnimalQuestCreateInfo()
    {
        AITechKey = "start";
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
        // Created per entry, so each quest owns a separate defense-event object that starts with
        // that type's defaults.
        AIAnimalNestDefenseEventInfo = new AIAnimalNestDefenseEventInfo();

        AIAnimalQuestSpawnSlots = new List<AIAnimalQuestSpawnSlot>();
    }

    public string AITechKey;

    public int EquipmentPoints;

    public int ItemCreatureID;

    public int ItemNestID;

    public int Level;

    public int JobDistanceStart;
    public int JobDistanceAttack;
    public int JobDistanceDefend;
    public int JobDistanceLeaveMap;
    public int JobDistanceJumpDefend;
    public int JobDistanceJumpAttack;

    public AIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo;

    public List<AIAnimalQuestSpawnSlot> AIAnimalQuestSpawnSlots;
}

/// <summary>
/// Unlike attack and defend slots, a quest slot has no unit cap and no drop list.
/// </summary>
public class AIAnimalQuestSpawnSlot
{
    public int ItemCreatureID;

    public float Probability = 1f;
    public float StayTimeAfterSpawn = 3f;
}
