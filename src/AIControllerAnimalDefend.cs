/*
 * Runs animals that guard a place where a player cut too many trees. The event methods run on
 * every peer and set IsDefending and IsAttacking; ChangeStateAll moves every member to the state
 * those flags imply, and on the server it searches new jobs at once. Server-side triggers (a tree
 * cut nearby, damage from a player) set AIPlayerIDTarget and request a defend-attack event. Damage
 * dealers are remembered and attacked first in any state but LEAVEMAP.
 * CaluclateEventUpdateAttackInfo measures losses against CountMembersAttackStart, the living
 * members at attack start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Forest defenders: animals that come to the place where a player (AIPlayerIDTarget) cut too many
/// trees (TerrainBlockTarget), made from an animal defend kind (AIAnimalDefendCreateInfoContainer
/// and the index of its create info). While the defend event runs they guard the place (DEFEND);
/// a tree cut within TriggerRangeCutTree of them, or an attack on them, turns them on the player
/// through a defend-attack event (ATTACK). When their events are over they leave the map. Jobs
/// are only searched on the server.
/// </summary>
public class AIControllerAnimalDefend : AIControllerBase
{
    public enum JOB_STATE
    {
        /// <summary>
        /// Job search treats NULL like START.
        /// </summary>
        NULL,
        START,
        DEFEND,
        ATTACK,
        LEAVEMAP
    }

    public List<Creature> Creatures = new List<Creature>();

    public AIAnimalDefendCreateInfoContainer AIAnimalDefendCreateInfoContainer;

    public int AIInfoIndex = -1;

    public int AIPlayerIDTarget = -1;

    public TerrainBlock TerrainBlockStart;

    public TerrainBlock TerrainBlockTarget;

    public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

    /// <summary>
    /// The two flags are independent. GetStateForAllNow gives ATTACK priority over DEFEND, and when
    /// both are false, StopFromEvent* sends members to LEAVEMAP.
    /// </summary>
    public bool IsDefending;

    public bool IsAttacking;

    public bool IsDefendEventFailed;

    public bool IsAttackEventFailed;

    public bool IsAttackEventSuccess;

    /// <summary>
    /// Living defenders when the attack started.
    /// </summary>
    public int CountMembersAttackStart;

    /// <summary>
    /// Cleared at each attack start, so the success count only covers the current attack.
    /// </summary>
    private List<StatusController> statusControllersAttacked = new List<StatusController>();

    /// <summary>
    /// Everything that hurt a member. It persists across events and is only pruned of downed
    /// entries during job search.
    /// </summary>
    private List<StatusController> statusControllersDamageDealer = new List<StatusController>();

    /// <summary>
    /// Init only stores its arguments; AddMember reads TerrainBlockTarget, so Init has to come
    /// first.
    /// </summary>
    public void Init(AIAnimalDefendCreateInfoContainer container, int aiInfoIndex, int aiPlayerIDTarget, TerrainBlock terrainBlockStart, TerrainBlock terrainBlockTarget)
    {
        AIAnimalDefendCreateInfoContainer = container;
        AIInfoIndex = aiInfoIndex;
        AIPlayerIDTarget = aiPlayerIDTarget;
        TerrainBlockStart = terrainBlockStart;
        TerrainBlockTarget = terrainBlockTarget;
    }

    public AIAnimalDefendCreateInfo GetAIInfo()
    {
        if (AIAnimalDefendCreateInfoContainer == null || AIInfoIndex < 0 || AIInfoIndex >= AIAnimalDefendCreateInfoContainer.AIAnimalDefendCreateInfos.Count)
        {
            return null;
        }
        return AIAnimalDefendCreateInfoContainer.AIAnimalDefendCreateInfos[AIInfoIndex];
    }

    public override int GetLevel()
    {
        AIAnimalDefendCreateInfo info = GetAIInfo();
        return info == null ? base.GetLevel() : info.Level;
    }

    public override int GetAIPlayerIDTarget()
    {
        return AIPlayerIDTarget;
    }

    // ---------------------------------------------------------------- members

    public override void AddMember(object referencedObject)
    {
        base.AddMember(referencedObject);
        Creature creature = referencedObject as Creature;
        if (creature == null || Creatures.Contains(creature))
        {
            return;
        }
        Creatures.Add(creature);
        // A member that joins mid-event takes the state the rest of the group is in now.
        AICCreatureStateController.AddEntry(creature, GetStateForAllNow());
        AICCreatureStateController.SetTerrainBlockTarget(creature, TerrainBlockTarget);
    }

    private JOB_STATE GetStateForAllNow()
    {
        if (IsAttacking)
        {
            return JOB_STATE.ATTACK;
        }
        if (IsDefending)
        {
            return JOB_STATE.DEFEND;
        }
        return JOB_STATE.START;
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Creature creature = removeObject as Creature;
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
        creatureSpawnIdsDontForgetClearAtBegin.Clear();
        foreach (Creature creature in Creatures)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(creature.NTIdentity.ID);
        }
        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    // ---------------------------------------------------------------- events (every peer)

    public void StartFromMainEventDefend(AIEvent aiEvent, long timeStamp)
    {
        IsDefending = true;
        IsDefendEventFailed = false;
        // While an attack runs, states stay on ATTACK; StopFromEventAttack returns them to DEFEND,
        // because IsDefending is now set.
        if (!IsAttacking)
        {
            ChangeStateAll(JOB_STATE.DEFEND);
        }
    }

    public void StartFromAttackEvent(AIEvent aiEvent, long timeStamp, int aiPlayerIDTarget)
    {
        IsAttacking = true;
        IsAttackEventFailed = false;
        IsAttackEventSuccess = false;
        // A negative id keeps the target set earlier by CheckTriggerAttack or
        // TryAddDamageDealerInfo.
        if (aiPlayerIDTarget >= 0)
        {
            AIPlayerIDTarget = aiPlayerIDTarget;
        }
        // Counts members alive right now, not all members ever added, so earlier deaths do not
        // count against this attack.
        CountMembersAttackStart = AIControllerAnimalAttack.CountAlive(Creatures);
        statusControllersAttacked.Clear();
        ChangeStateAll(JOB_STATE.ATTACK);
    }

    public void StopFromEventDefend()
    {
        IsDefending = false;
        if (!IsAttacking)
        {
            // Members only leave when no attack is running; otherwise StopFromEventAttack sends
            // them.
            ChangeStateAll(JOB_STATE.LEAVEMAP);
        }
    }

    public void StopFromEventAttack()
    {
        IsAttacking = false;
        // After an attack, the group goes back to guarding if the defend event still runs, or else
        // leaves.
        ChangeStateAll(IsDefending ? JOB_STATE.DEFEND : JOB_STATE.LEAVEMAP);
    }

    private void ChangeStateAll(JOB_STATE state)
    {
        // States change on every peer, so all peers agree; only the server then makes new jobs.
        foreach (Creature creature in Creatures)
        {
            AICCreatureStateController.ChangeState(creature, state);
        }
        if (!NTSettings.IsServer())
        {
            return;
        }
        // A copy is iterated, so the loop does not break if Creatures changes while jobs are made.
        foreach (Creature creature in new List<Creature>(Creatures))
        {
            SeachNewJobForServer(creature);
        }
    }

    /// <summary>
    /// The defence fails once no defender lives.
    /// </summary>
    public void CaluclateEventUpdateDefendInfo()
    {
        IsDefendEventFailed = AIControllerAnimalAttack.CountAlive(Creatures) == 0;
    }

    /// <summary>
    /// The attack fails once half of the defenders are lost and succeeds once they brought down as
    /// many colonists as half their number.
    /// </summary>
    public void CaluclateEventUpdateAttackInfo()
    {
        int alive = AIControllerAnimalAttack.CountAlive(Creatures);
        // Example: 4 alive at attack start and 1 left gives 2 < 4, so the attack has failed. A
        // group of one fails only at zero.
        IsAttackEventFailed = alive == 0 || (CountMembersAttackStart > 1 && alive * 2 < CountMembersAttackStart);
        if (IsAttackEventFailed)
        {
            IsAttackEventSuccess = false;
            return;
        }
        int down = 0;
        foreach (StatusController statusController in statusControllersAttacked)
        {
            if (AIControllerAnimalAttack.IsTargetDown(statusController))
            {
                down++;
            }
        }
        // Example: 5 defenders need 3 colonists down; 3 defenders need 2.
        IsAttackEventSuccess = down > 0 && down * 2 >= Mathf.Max(1, CountMembersAttackStart);
    }

    // ---------------------------------------------------------------- triggers (server)

    /// <summary>
    /// A player cut a tree: when it is within TriggerRangeCutTree of a defender or of the guarded
    /// place, the defenders turn on that player.
    /// </summary>
    public void CheckTriggerAttack(TerrainBlock terrainBlock, int aiPlayerID)
    {
        // Triggers only while guarding and not yet attacking, and only for player-owned cuts.
        if (!NTSettings.IsServer() || terrainBlock == null || !IsDefending || IsAttacking || !AIPlayerManager.IsPlayer(aiPlayerID))
        {
            return;
        }
        AIAnimalDefendCreateInfo info = GetAIInfo() ?? new AIAnimalDefendCreateInfo();
        Vector3 position = TF.GetTerrainBlockGlobalPosition(terrainBlock);
        // The guarded place is checked first; the loop below ends as soon as anything is in range,
        // and dead defenders are skipped.
        bool isInRange = TerrainBlockTarget != null && Vector3.Distance(position, TF.GetTerrainBlockGlobalPosition(TerrainBlockTarget)) <= info.TriggerRangeCutTree;
        foreach (Creature creature in Creatures)
        {
            if (isInRange)
            {
                break;
            }
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            if (statusController != null && statusController.IsAlive() && Vector3.Distance(position, creature.transform.position) <= info.TriggerRangeCutTree)
            {
                isInRange = true;
            }
        }
        if (!isInRange)
        {
            return;
        }
        // The cutting player becomes the target before the defend-attack event is requested.
        AIPlayerIDTarget = aiPlayerID;
        AIEventManager.TryAddAIEventAnimalDefendAttackServer(this, AIEventManager.ITEMID_ANIMAL_DEFEND);
    }

    /// <summary>
    /// A defender was hurt: the dealer becomes a target, and a player's attack on guarding
    /// defenders turns them on that player.
    /// </summary>
    public void TryAddDamageDealerInfo(Creature creature, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        StatusController statusController = AICAnimalNestDefendEventController.GetStatusControllerOfDamageDealer(damageDealer);
        // Damage from a source with no status controller, or one already down, is ignored.
        if (statusController == null || AIControllerAnimalAttack.IsTargetDown(statusController))
        {
            return;
        }
        Creature creatureDealer = damageDealer as Creature;
        // Hits from members of this same group are ignored.
        if (creatureDealer != null && creatureDealer.AIController == this)
        {
            return;
        }
        if (!statusControllersDamageDealer.Contains(statusController))
        {
            statusControllersDamageDealer.Add(statusController);
        }
        int ownerID = statusController.GetOwnerID();
        // Any other creature that hits a member becomes a target, but only a player's hit while
        // guarding starts the attack event.
        if (IsDefending && !IsAttacking && AIPlayerManager.IsPlayer(ownerID))
        {
            AIPlayerIDTarget = ownerID;
            AIEventManager.TryAddAIEventAnimalDefendAttackServer(this, AIEventManager.ITEMID_ANIMAL_DEFEND);
        }
    }

    // ---------------------------------------------------------------- jobs (server)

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
        AIAnimalDefendCreateInfo info = GetAIInfo() ?? new AIAnimalDefendCreateInfo();
        JOB_STATE state = AICCreatureStateController.GetState<JOB_STATE>(creature);

        if (state == JOB_STATE.LEAVEMAP)
        {
            if (AICF.AICF_TryCreateLeaveJobDefaultDirect(creature))
            {
                return;
            }
            AICF.AICF_CreateDefaultJobAuto(creature, info.JobDistanceLeaveMap, TRandom.Range(info.JobWaitTimeLeaveMap));
            return;
        }

        if (state == JOB_STATE.START || state == JOB_STATE.NULL)
        {
            // If not defending, the state stays START, so each later search repeats the start job.
            // The local state still holds the old value, so a failed start job falls through to
            // the guarding branch, not the attack branch.
            AICCreatureStateController.ChangeState(creature, IsDefending ? JOB_STATE.DEFEND : JOB_STATE.START);
            TerrainBlock terrainBlockStart = TerrainBlockStart ?? AIControllerAnimalAttack.GetCurrentTerrainBlock(creature);
            if (terrainBlockStart != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, terrainBlockStart, info.JobDistanceStart, TRandom.Range(info.JobWaitTimeStart)))
            {
                return;
            }
        }

        if (state == JOB_STATE.ATTACK)
        {
            // Damage dealers come first, then the target player's nearest colonists. Hits on those
            // colonists are recorded for the success check.
            if (TryAttackDamageDealersServer(creature) || AIControllerAnimalAttack.TryAttackPlayerServer(creature, AIPlayerIDTarget, statusControllersAttacked))
            {
                return;
            }
            Vector2 waitTimeAttack = creature.IsStatic() ? info.JobWaitTimeJobJumpAttack : info.JobWaitTimeAttack;
            int rangeAttack = creature.IsStatic() ? info.JobDistanceJumpAttack : info.JobDistanceAttack;
            // With nothing to attack, the creature watches without a block and does not walk to
            // the guarded place.
            AICF.AICF_CreateDefaultJobWatch(creature, rangeAttack, TRandom.Range(waitTimeAttack));
            return;
        }

        // Guarding (and START) members also strike back at anything that hurt them.
        if (TryAttackDamageDealersServer(creature))
        {
            return;
        }
        Vector2 waitTime = creature.IsStatic() ? info.JobWaitTimeJobJumpDefend : info.JobWaitTimeDefend;
        int range = creature.IsStatic() ? info.JobDistanceJumpDefend : info.JobDistanceDefend;
        // Guards around the cut-tree place, or around the start block if there is none.
        TerrainBlock terrainBlock = TerrainBlockTarget ?? TerrainBlockStart;
        if (terrainBlock != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, terrainBlock, range, TRandom.Range(waitTime)))
        {
            return;
        }
        AICF.AICF_CreateDefaultJobWatch(creature, range, TRandom.Range(waitTime));
    }

    private bool TryAttackDamageDealersServer(Creature creature)
    {
        // Downed dealers are removed first; the rest are tried in the order they hit.
        statusControllersDamageDealer.RemoveAll(AIControllerAnimalAttack.IsTargetDown);
        foreach (StatusController statusController in statusControllersDamageDealer)
        {
            if (AIControllerAnimalAttack.TryCreateMeleeJobServer(creature, statusController))
            {
                // Strikes against dealers count toward the attack result only while an attack
                // runs.
                if (IsAttacking && !statusControllersAttacked.Contains(statusController))
                {
                    statusControllersAttacked.Add(statusController);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Attacking defenders take on whatever of the target player they meet; guarding ones only
    /// what hurt them.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackFromMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerAnimalDefend aiController = creature == null ? null : creature.AIController as AIControllerAnimalDefend;
        if (aiController == null || statusControllerTarget == null)
        {
            return false;
        }
        JOB_STATE state = aiController.AICCreatureStateController.GetState<JOB_STATE>(creature);
        // Remembered damage dealers are targets in any state; the target player's things are
        // targets only in ATTACK.
        bool isTarget = aiController.statusControllersDamageDealer.Contains(statusControllerTarget) || (state == JOB_STATE.ATTACK && statusControllerTarget.GetOwnerID() == aiController.AIPlayerIDTarget);
        // Leaving members never take up a new fight.
        if (!isTarget || state == JOB_STATE.LEAVEMAP)
        {
            return false;
        }
        return AIControllerAnimalAttack.TryCreateMeleeJobServer(creature, statusControllerTarget);
    }
}
