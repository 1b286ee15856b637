/*
 * Runs one group of quest animals: Init binds the create info by index and sets up the nest
 * defence controller, and AddMember and AddNestBuildComponent link creatures and nest parts back
 * to this controller. Each member has its own JOB_STATE in AICCreatureStateController. Damage
 * reaches TryAddDamageDealerInfo either from a member or from a nest part through the static
 * build-component entry. While IsDefending is set, SeachNewJobForServer first checks whether
 * defence has ended, then picks a job from the member's state, falling back to defend-range jobs
 * around the nest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animals guarding the items of a quest (AIQuestControllerID) at their nest, made from an animal
/// quest kind (AIAnimalQuestCreateInfoContainer and the index of its create info). They stay
/// around the nest (GUARD) and go for any player's creature within the InfluenceRange of their
/// AIAnimalNestDefenseEventInfo; damage to them or their nest fills its defence trigger, and past
/// it they all go for the damage dealers (DEFEND) until its quit timer runs out. The modes are
/// checked whenever a member needs a new job; jobs are only searched on the server.
/// </summary>
public class AIControllerAnimalQuest : AIControllerBase
{
    /// <summary>
    /// START and NULL become GUARD on a member's first job search; DEFEND and the return to GUARD
    /// are set for all members at once by SetStateAll.
    /// </summary>
    public enum JOB_STATE
    {
        NULL,
        START,
        GUARD,
        DEFEND
    }

    /// <summary>
    /// Holds no duplicates, because AddMember checks first; once it is empty, IsDestoyed reports
    /// the controller as used up.
    /// </summary>
    public List<Creature> Creatures = new List<Creature>();

    public AIAnimalQuestCreateInfoContainer AIAnimalQuestCreateInfoContainer;

    /// <summary>
    /// -1 until Init; any index outside the container's list makes GetAIInfo return null.
    /// </summary>
    public int AIInfoIndex = -1;

    public int AIQuestControllerID = -1;

    public int AIPlayerIDTarget = -1;

    public TerrainBlock TerrainBlockNest;

    public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

    public AICItemsController AICItemsController = new AICItemsController();

    public AICAnimalNestDefendEventController AICAnimalNestDefendEventController = new AICAnimalNestDefendEventController();

    /// <summary>
    /// Set when the damage trigger fires and cleared when the quit timer runs out in
    /// UpdateDefendServer; while set, new members join straight in DEFEND.
    /// </summary>
    public bool IsDefending;

    /// <summary>
    /// The fields must be stored before GetAIInfo runs, since it reads the container and index; an
    /// invalid index passes null event info to the defence controller.
    /// </summary>
    public void Init(AIAnimalQuestCreateInfoContainer container, int aiInfoIndex, int aiQuestControllerID, int aiPlayerIDTarget, TerrainBlock terrainBlockNest)
    {
        AIAnimalQuestCreateInfoContainer = container;
        AIInfoIndex = aiInfoIndex;
        AIQuestControllerID = aiQuestControllerID;
        AIPlayerIDTarget = aiPlayerIDTarget;
        TerrainBlockNest = terrainBlockNest;
        AIAnimalQuestCreateInfo info = GetAIInfo();
        AICAnimalNestDefendEventController.Init(info == null ? null : info.AIAnimalNestDefenseEventInfo);
    }

    public AIAnimalQuestCreateInfo GetAIInfo()
    {
        // Example: with 3 create infos, index 3 or -1 gives null instead of an out-of-range
        // exception.
        if (AIAnimalQuestCreateInfoContainer == null || AIInfoIndex < 0 || AIInfoIndex >= AIAnimalQuestCreateInfoContainer.AIAnimalQuestCreateInfos.Count)
        {
            return null;
        }
        return AIAnimalQuestCreateInfoContainer.AIAnimalQuestCreateInfos[AIInfoIndex];
    }

    public override int GetLevel()
    {
        AIAnimalQuestCreateInfo info = GetAIInfo();
        // Without create info this falls back to the base value -1, meaning no level.
        return info == null ? base.GetLevel() : info.Level;
    }

    public override int GetAIPlayerIDTarget()
    {
        return AIPlayerIDTarget;
    }

    /// <summary>
    /// Links the nest build component that holds the quest items.
    /// </summary>
    public void AddNestBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent == null)
        {
            return;
        }
        // The back link lets TryAddDamageDealerInfoBuildComponent find this controller when the
        // nest is hit.
        buildComponent.LinkedAIController = this;
        AICItemsController.AddBuildComponent(buildComponent);
    }

    // ---------------------------------------------------------------- members

    public override void AddMember(object referencedObject)
    {
        // The base sets creature.AIController to this controller before the duplicate check, so a
        // repeated add only re-links it.
        base.AddMember(referencedObject);
        Creature creature = referencedObject as Creature;
        if (creature == null || Creatures.Contains(creature))
        {
            return;
        }
        Creatures.Add(creature);
        // A member joining during an active defence takes part in it at once.
        AICCreatureStateController.AddEntry(creature, IsDefending ? JOB_STATE.DEFEND : JOB_STATE.START);
        // Members are tied to the nest block.
        AICCreatureStateController.SetTerrainBlockTarget(creature, TerrainBlockNest);
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Creature creature = removeObject as Creature;
        // Remove returns false for non-members, so their state entries are never touched.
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
        // Shared static buffer, so it is cleared before refilling.
        creatureSpawnIdsDontForgetClearAtBegin.Clear();
        foreach (Creature creature in Creatures)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(creature.NTIdentity.ID);
        }
        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    /// <summary>
    /// Having no nest parts counts as standing; otherwise the nest stands while any one part is not
    /// down. Example: two parts with one down gives true.
    /// </summary>
    private bool IsNestStanding()
    {
        List<BuildComponent> nests = AICItemsController.GetBuildComponentsSL();
        if (nests.Count == 0)
        {
            return true;
        }
        foreach (BuildComponent buildComponent in nests)
        {
            if (!AIControllerAnimalAttack.IsTargetDown(buildComponent.BuildComponentStatusController))
            {
                return true;
            }
        }
        return false;
    }

    // ---------------------------------------------------------------- defence (server)

    private void SetStateAll(JOB_STATE state)
    {
        foreach (Creature creature in Creatures)
        {
            AICCreatureStateController.ChangeState(creature, state);
            if (state == JOB_STATE.GUARD)
            {
                // Marks each member as coming out of an event when it returns to guarding.
                creature.AICVars.IsAfterEventOver = true;
            }
        }
    }

    private void UpdateDefendServer()
    {
        // This runs only from SeachNewJobForServer, so the quit timer is checked only when some
        // member looks for a job.
        if (!IsDefending)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        AICAnimalNestDefendEventController.Update(Creatures, IsNestStanding(), timeStamp);
        // When the quit timer fires, the defence stops and every member returns to GUARD.
        if (AICAnimalNestDefendEventController.NTTimerQuitEvent.Check())
        {
            IsDefending = false;
            AICAnimalNestDefendEventController.Stop(timeStamp);
            SetStateAll(JOB_STATE.GUARD);
        }
    }

    /// <summary>
    /// A member or the nest was hurt: the damage fills the defence trigger; past it all members go
    /// for the damage dealers.
    /// </summary>
    public void TryAddDamageDealerInfo(Creature creature, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        Creature creatureDealer = damageDealer as Creature;
        // Damage from this controller's own members is ignored.
        if (creatureDealer != null && creatureDealer.AIController == this)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        // Damage is booked even while defending, but only a true result from AddDamage with no
        // defence running starts a new one.
        if (!AICAnimalNestDefendEventController.AddDamage(damageDealer, damage, timeStamp) || IsDefending)
        {
            return;
        }
        IsDefending = true;
        AICAnimalNestDefendEventController.Start(timeStamp);
        SetStateAll(JOB_STATE.DEFEND);
        // Iterates over a copy, so changes to Creatures during the job searches cannot break the
        // loop.
        foreach (Creature member in new List<Creature>(Creatures))
        {
            SeachNewJobForServer(member);
        }
    }

    public static void TryAddDamageDealerInfoBuildComponent(BuildComponent buildComponent, object damageDealer, float damage)
    {
        if (buildComponent == null)
        {
            return;
        }
        AIControllerAnimalQuest aiController = buildComponent.LinkedAIController as AIControllerAnimalQuest;
        if (aiController != null)
        {
            // No victim creature is passed because the nest part took the hit.
            aiController.TryAddDamageDealerInfo(null, damageDealer, damage);
        }
    }

    /// <summary>
    /// Defending members take on what hurt them; guarding ones any player's thing within the
    /// InfluenceRange of their nest.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackFromMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerAnimalQuest aiController = creature == null ? null : creature.AIController as AIControllerAnimalQuest;
        // A dead or downed target, or a creature of another controller, never gets a job here.
        if (aiController == null || statusControllerTarget == null || AIControllerAnimalAttack.IsTargetDown(statusControllerTarget))
        {
            return false;
        }
        bool isTarget;
        if (aiController.AICCreatureStateController.GetState<JOB_STATE>(creature) == JOB_STATE.DEFEND)
        {
            // Defenders only attack current damage dealers.
            isTarget = aiController.AICAnimalNestDefendEventController.GetDamageDealers(NTTimeManager.NTTimeGame).Contains(statusControllerTarget);
        }
        else
        {
            // Guards attack only player-owned targets whose aim middle lies within InfluenceRange
            // of the nest block; with a range of 10, a target 12 away is skipped, and without a
            // nest nothing qualifies.
            isTarget = aiController.TerrainBlockNest != null && AIPlayerManager.IsPlayer(statusControllerTarget.GetOwnerID())
                && Vector3.Distance(statusControllerTarget.GetAimMiddlePosition(), TF.GetTerrainBlockGlobalPosition(aiController.TerrainBlockNest)) <= aiController.AICAnimalNestDefendEventController.AIAnimalNestDefenseEventInfo.InfluenceRange;
        }
        return isTarget && AIControllerAnimalAttack.TryCreateMeleeJobServer(creature, statusControllerTarget);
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
        // Defence is updated first so that a finished defence has already put the members back to
        // GUARD before the state is read.
        UpdateDefendServer();
        // A default info keeps the field reads below from failing when no create info is bound.
        AIAnimalQuestCreateInfo info = GetAIInfo() ?? new AIAnimalQuestCreateInfo();
        JOB_STATE state = AICCreatureStateController.GetState<JOB_STATE>(creature);
        // Without a nest, the member's current block is used.
        TerrainBlock terrainBlock = TerrainBlockNest ?? AIControllerAnimalAttack.GetCurrentTerrainBlock(creature);

        if (state == JOB_STATE.START || state == JOB_STATE.NULL)
        {
            AICCreatureStateController.ChangeState(creature, JOB_STATE.GUARD);
            // If this start watch job cannot be made, the search falls through to the general
            // defend-range jobs below.
            if (terrainBlock != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, terrainBlock, info.JobDistanceStart, TRandom.Range(info.JobWaitTimeStart)))
            {
                return;
            }
        }
        else if (state == JOB_STATE.DEFEND)
        {
            foreach (StatusController statusController in AICAnimalNestDefendEventController.GetDamageDealers(NTTimeManager.NTTimeGame))
            {
                // Takes the first damage dealer for which a melee job can be created.
                if (AIControllerAnimalAttack.TryCreateMeleeJobServer(creature, statusController))
                {
                    return;
                }
            }
            // Static creatures use the jump timings and distances.
            Vector2 waitTimeAttack = creature.IsStatic() ? info.JobWaitTimeJobJumpAttack : info.JobWaitTimeAttack;
            int rangeAttack = creature.IsStatic() ? info.JobDistanceJumpAttack : info.JobDistanceAttack;
            if (terrainBlock != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(creature, terrainBlock, rangeAttack, TRandom.Range(waitTimeAttack)))
            {
                return;
            }
        }

        // GUARD members and every failed branch above reach this general path: after-event job,
        // then a job around the block, then a plain job.
        if (AICF.AICF_TryAfterOverEventAuto(creature, info.JobDistanceDefend))
        {
            return;
        }
        Vector2 waitTime = creature.IsStatic() ? info.JobWaitTimeJobJumpDefend : info.JobWaitTimeDefend;
        int range = creature.IsStatic() ? info.JobDistanceJumpDefend : info.JobDistanceDefend;
        if (terrainBlock != null && AICF.AICF_CreateDefaultJobAroundBlockAuto(creature, terrainBlock, range, TRandom.Range(waitTime)))
        {
            return;
        }
        // Last resort, used when there is no block or the block job fails.
        AICF.AICF_CreateDefaultJobAuto(creature, range, TRandom.Range(waitTime));
    }
}
