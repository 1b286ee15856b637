/*
 * Runs a pack of animals raiding one player. Members join through AddMember and get a per-creature
 * JOB_STATE. On the server, SeachNewJobForServer turns that state into a job: a wait around the
 * start block, melee on the target player's colonists, a walk toward TerrainBlockTarget, or
 * leaving the map. CaluclateEventUpdateAttackInfo compares the pack's losses with
 * CountMembersStart and the colonists it brought down, and SetOverFromMainEvent sends every member
 * away. The static helpers below are also used by the defend controller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pack of animals raiding a player (AIPlayerIDTarget), made from an animal attack kind
/// (AIAnimalAttackCreateInfoContainer and the index of its create info). The animals first stay
/// around their start block (START, JobDistanceStart / JobWaitTimeStart), then go for the nearest
/// colonists of the player (ATTACK) or walk toward the colony (TerrainBlockTarget); when the raid
/// is over they leave the map (LEAVEMAP). The raid fails once half of the pack is lost and
/// succeeds once the pack brought down as many colonists as half its size. Jobs are only searched
/// on the server.
/// </summary>
public class AIControllerAnimalAttack : AIControllerBase
{
    public enum JOB_STATE
    {
        /// <summary>
        /// Job search treats NULL the same as START.
        /// </summary>
        NULL,
        START,
        ATTACK,
        LEAVEMAP
    }

    /// <summary>
    /// Targets tried per job search, nearest first.
    /// </summary>
    private const int MAX_TARGETS_CHECK = 6;

    /// <summary>
    /// IsDestoyed reports the pack gone once this list is empty.
    /// </summary>
    public List<Creature> Creatures = new List<Creature>();

    public AIAnimalAttackCreateInfoContainer AIAnimalAttackCreateInfoContainer;

    /// <summary>
    /// At -1, or outside the container's list, GetAIInfo returns null, and job search then falls
    /// back to a default create info.
    /// </summary>
    public int AIInfoIndex = -1;

    /// <summary>
    /// While this is negative, TryAttackPlayerServer finds nothing, so members only walk and watch.
    /// </summary>
    public int AIPlayerIDTarget = -1;

    public TerrainBlock TerrainBlockStart;

    public TerrainBlock TerrainBlockTarget;

    public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

    /// <summary>
    /// Counts every member ever added and is never lowered on removal, so dead or removed members
    /// count as losses in the raid result.
    /// </summary>
    public int CountMembersStart;

    /// <summary>
    /// Once set, members that join later start in LEAVEMAP instead of START.
    /// </summary>
    public bool IsOver;

    public bool IsEventOverFailed;

    public bool IsEventOverSuccess;

    /// <summary>
    /// Colonists the pack went for; the raid counts those of them that are down.
    /// </summary>
    private List<StatusController> statusControllersAttacked = new List<StatusController>();

    /// <summary>
    /// AddMember copies TerrainBlockTarget into each new entry, so Init has to run before members
    /// are added.
    /// </summary>
    public void Init(AIAnimalAttackCreateInfoContainer container, int aiInfoIndex, int aiPlayerIDTarget, TerrainBlock terrainBlockStart, TerrainBlock terrainBlockTarget)
    {
        AIAnimalAttackCreateInfoContainer = container;
        AIInfoIndex = aiInfoIndex;
        AIPlayerIDTarget = aiPlayerIDTarget;
        TerrainBlockStart = terrainBlockStart;
        TerrainBlockTarget = terrainBlockTarget;
    }

    public AIAnimalAttackCreateInfo GetAIInfo()
    {
        if (AIAnimalAttackCreateInfoContainer == null || AIInfoIndex < 0 || AIInfoIndex >= AIAnimalAttackCreateInfoContainer.AIAnimalAttackCreateInfos.Count)
        {
            return null;
        }
        return AIAnimalAttackCreateInfoContainer.AIAnimalAttackCreateInfos[AIInfoIndex];
    }

    public override int GetLevel()
    {
        AIAnimalAttackCreateInfo info = GetAIInfo();
        return info == null ? base.GetLevel() : info.Level;
    }

    public override int GetAIPlayerIDTarget()
    {
        return AIPlayerIDTarget;
    }

    // ---------------------------------------------------------------- members

    public override void AddMember(object referencedObject)
    {
        // The base call runs before the type and duplicate checks, so it also sees objects this
        // controller ignores.
        base.AddMember(referencedObject);
        Creature creature = referencedObject as Creature;
        if (creature == null || Creatures.Contains(creature))
        {
            return;
        }
        Creatures.Add(creature);
        CountMembersStart++;
        CombatManager.SetCreatureInCombatState(creature, true);
        AICCreatureStateController.AddEntry(creature, IsOver ? JOB_STATE.LEAVEMAP : JOB_STATE.START);
        // Per-creature target block, taken from TerrainBlockTarget as it is at join time.
        AICCreatureStateController.SetTerrainBlockTarget(creature, TerrainBlockTarget);
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Creature creature = removeObject as Creature;
        // Unknown objects return here, and their state entries are left alone.
        if (creature == null || !Creatures.Remove(creature))
        {
            return;
        }
        AICCreatureStateController.RemoveEntry(creature);
    }

    public override bool IsDestoyed()
    {
        return Creatures.Count == 0;
    }

    public override bool IsNTInitServer()
    {
        foreach (Creature creature in Creatures)
        {
            if (!creature.IsNTInitServer())
            {
                return false;
            }
        }
        return true;
    }

    public override List<int> GetCreatureInitIDList()
    {
        // Shared list that each call clears and refills, so a caller must not keep the returned
        // list across calls.
        creatureSpawnIdsDontForgetClearAtBegin.Clear();
        foreach (Creature creature in Creatures)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(creature.NTIdentity.ID);
        }
        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    // ---------------------------------------------------------------- event

    public void CaluclateEventUpdateAttackInfo()
    {
        int alive = CountAlive(Creatures);
        // The CountMembersStart > 1 guard means a pack of one fails only once it is dead. Example:
        // with 6 members added and 2 alive, 4 < 6, so the raid has failed.
        IsEventOverFailed = alive == 0 || (CountMembersStart > 1 && alive * 2 < CountMembersStart);
        if (IsEventOverFailed)
        {
            IsEventOverSuccess = false;
            return;
        }
        int down = 0;
        foreach (StatusController statusController in statusControllersAttacked)
        {
            if (IsTargetDown(statusController))
            {
                down++;
            }
        }
        // Example: a pack of 5 needs 3 colonists down (3*2 = 6 >= 5), and a pack of 4 needs 2.
        IsEventOverSuccess = down > 0 && down * 2 >= Mathf.Max(1, CountMembersStart);
    }

    /// <summary>
    /// The raid event ended: the pack leaves the map.
    /// </summary>
    public void SetOverFromMainEvent()
    {
        // Repeat calls do nothing, so states are switched and jobs re-searched only once.
        if (IsOver)
        {
            return;
        }
        IsOver = true;
        foreach (Creature creature in Creatures)
        {
            AICCreatureStateController.ChangeState(creature, JOB_STATE.LEAVEMAP);
        }
        // States change on every peer, but new jobs are only made on the server.
        SearchNewJobsAllServer();
    }

    // ---------------------------------------------------------------- jobs (server)

    private void SearchNewJobsAllServer()
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        // Iterates over a copy, so the loop does not break if Creatures changes while jobs are
        // made.
        foreach (Creature creature in new List<Creature>(Creatures))
        {
            SeachNewJobForServer(creature);
        }
    }

    public override void SeachNewJobForServer(object referencedObject)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        Creature creature = referencedObject as Creature;
        if (creature == null || !AICF.AICF_IsJobSearchValid(creature))
        {
            return;
        }
        // With no create info, a default instance supplies the distances and wait ranges.
        AIAnimalAttackCreateInfo info = GetAIInfo() ?? new AIAnimalAttackCreateInfo();
        JOB_STATE state = AICCreatureStateController.GetState<JOB_STATE>(creature);

        if (state == JOB_STATE.LEAVEMAP)
        {
            // First tries a direct leave job; if none is made, it falls back to an automatic job
            // using the leave-map distance and wait.
            if (AICF.AICF_TryCreateLeaveJobDefaultDirect(creature))
            {
                return;
            }
            AICF.AICF_CreateDefaultJobAuto(creature, info.JobDistanceLeaveMap, TRandom.Range(info.JobWaitTimeLeaveMap));
            return;
        }

        if (state == JOB_STATE.START || state == JOB_STATE.NULL)
        {
            // The state moves to ATTACK before the start job is made, so the wait around the start
            // block happens once and the next search goes on to attack.
            AICCreatureStateController.ChangeState(creature, JOB_STATE.ATTACK);
            TerrainBlock terrainBlockStart = TerrainBlockStart ?? GetCurrentTerrainBlock(creature);
            // If no start block is known or no job is made, the code falls through and attacks at
            // once.
            if (terrainBlockStart != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, terrainBlockStart, info.JobDistanceStart, TRandom.Range(info.JobWaitTimeStart)))
            {
                return;
            }
        }

        if (TryAttackPlayerServer(creature, AIPlayerIDTarget, statusControllersAttacked))
        {
            return;
        }
        // Static creatures use the jump-attack wait and distance instead of the walking ones.
        Vector2 waitTime = creature.IsStatic() ? info.JobWaitTimeJobJumpAttack : info.JobWaitTimeAttack;
        int range = creature.IsStatic() ? info.JobDistanceJumpAttack : info.JobDistanceAttack;
        // With no colonist to attack, the creature moves toward the colony block; failing that, it
        // gets a watch job with no block.
        if (TerrainBlockTarget != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, TerrainBlockTarget, range, TRandom.Range(waitTime)))
        {
            return;
        }
        AICF.AICF_CreateDefaultJobWatch(creature, range, TRandom.Range(waitTime));
    }

    // ---------------------------------------------------------------- shared helpers of the animal controllers

    public static TerrainBlock GetCurrentTerrainBlock(Creature creature)
    {
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        return moveController == null ? null : moveController.GetCurrentTerrainBlock();
    }

    public static int CountAlive(List<Creature> creatures)
    {
        int count = 0;
        foreach (Creature creature in creatures)
        {
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            // A creature without a status controller counts as dead.
            if (statusController != null && statusController.IsAlive())
            {
                count++;
            }
        }
        return count;
    }

    public static bool IsTargetDown(StatusController statusController)
    {
        // IsSCDestroyed is checked first, and the || stops there, so IsDead and IsImmobilized are
        // only asked of a controller that is not destroyed.
        return StatusController.IsSCDestroyed(statusController) || statusController.IsDead() || statusController.IsImmobilized();
    }

    public static bool TryCreateMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        if (statusControllerTarget == null || IsTargetDown(statusControllerTarget))
        {
            return false;
        }
        // An invalid select info means no melee job can be built against this target, and the
        // caller tries the next one.
        JobSelectInfo jobSelectInfo = CreatureJobCombatMelee.CreateJobSelectInfoAI(creature, statusControllerTarget);
        if (jobSelectInfo.IsInvalid())
        {
            return false;
        }
        // The server does not start the job locally; it sends the melee-init message through the
        // network job manager.
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit((NTS_CreatureJobCombatMeleeInit)jobSelectInfo.NTS);
        return true;
    }

    /// <summary>
    /// The creature goes for the nearest standing colonists of the owner; the one it goes for is
    /// added to statusControllersAttacked (when given).
    /// </summary>
    public static bool TryAttackPlayerServer(Creature creature, int ownerID, List<StatusController> statusControllersAttacked)
    {
        if (ownerID < 0)
        {
            return false;
        }
        // A copy is taken so that filtering and sorting do not touch the manager's list.
        List<Npc> npcs = new List<Npc>(NpcManager.GetAllAliveNpcsOfOwner(ownerID));
        npcs.RemoveAll(npc => npc == null || IsTargetDown(npc.NpcStatusController));
        Vector3 position = creature.transform.position;
        // Sorts nearest first; distances are recomputed inside each comparison.
        npcs.Sort((Npc a, Npc b) => Vector3.Distance(position, a.transform.position).CompareTo(Vector3.Distance(position, b.transform.position)));
        // At most MAX_TARGETS_CHECK of the nearest colonists are tried, and the first one that
        // gets a melee job wins.
        for (int i = 0; i < npcs.Count && i < MAX_TARGETS_CHECK; i++)
        {
            if (TryCreateMeleeJobServer(creature, npcs[i].NpcStatusController))
            {
                // Each target is listed once, so CaluclateEventUpdateAttackInfo counts each downed
                // colonist once.
                if (statusControllersAttacked != null && !statusControllersAttacked.Contains(npcs[i].NpcStatusController))
                {
                    statusControllersAttacked.Add(npcs[i].NpcStatusController);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Attacking pack members take on whatever of the target player they meet.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackFromMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerAnimalAttack aiController = creature == null ? null : creature.AIController as AIControllerAnimalAttack;
        if (aiController == null || statusControllerTarget == null || aiController.IsOver)
        {
            return false;
        }
        // Only members in ATTACK state switch targets, and only to something the raided player
        // owns.
        if (aiController.AICCreatureStateController.GetState<JOB_STATE>(creature) != JOB_STATE.ATTACK || statusControllerTarget.GetOwnerID() != aiController.AIPlayerIDTarget)
        {
            return false;
        }
        return TryCreateMeleeJobServer(creature, statusControllerTarget);
    }
}
