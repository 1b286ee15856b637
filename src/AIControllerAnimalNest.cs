/*
 * Runs a nest of animals whose spawning, raids and defence are all driven from its members' job
 * searches on the server. Each time a member needs a job, SeachNewJobForServer first calls
 * UpdateModesServer, which spawns missing units, ends a finished defence or attack and starts a
 * due attack; the member's JOB_STATE in AICCreatureStateController then picks its job. Damage
 * arrives through TryAddDamageDealerInfo, directly or through a linked build component, and can
 * start a defence at once. TrySearchAttackJobMeleeAttackFromMeleeJobServer decides, per state,
 * whether a target a member meets may be attacked. AddMember and RemoveSomething keep Creatures
 * and the state entries in step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A nest of animals near a player's colony (AIPlayerIDTarget), made from an animal nest kind
/// (AIAnimalNestCreateInfoContainer and the index of its create info). The nest build components
/// (AICItemsController, linked back through LinkedAIController) are the home of the animals, who
/// stay around them (NEST). Damage to the nest or its animals fills the defence trigger of
/// AICAnimalNestDefendEventController; past it all but StayUnitsFactor of the animals go for the
/// damage dealers (DEFEND). Every TimeRespawn the nest sends AttackUnitsFactor of its animals
/// against the colony (ATTACK) once it has RequiredUnitsFactor of its units. The modes are checked
/// whenever a member needs a new job; jobs are only searched on the server. The nest is gone
/// (IsDestoyed) once no nest component stands.
/// </summary>
public class AIControllerAnimalNest : AIControllerBase
{
    /// <summary>
    /// The state of each member. AddMember gives START; both START and NULL are switched to NEST at
    /// the member's next job search.
    /// </summary>
    public enum JOB_STATE
    {
        NULL,
        START,
        NEST,
        ATTACK,
        DEFEND
    }

    public List<Creature> Creatures = new List<Creature>();

    public AIAnimalNestCreateInfoContainer AIAnimalNestCreateInfoContainer;

    public int AIInfoIndex = -1;

    /// <summary>
    /// The player whose belongings attacking members go for; an attack only starts while
    /// AIPlayerManager.IsPlayer accepts this ID.
    /// </summary>
    public int AIPlayerIDTarget = -1;

    public TerrainBlock TerrainBlockNest;

    public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

    public AICItemsController AICItemsController = new AICItemsController();

    public AICAnimalNestDefendEventController AICAnimalNestDefendEventController = new AICAnimalNestDefendEventController();

    /// <summary>
    /// An attack starts only when neither flag is set, but a defence can start while an attack
    /// runs.
    /// </summary>
    public bool IsAttacking;

    public bool IsDefending;

    /// <summary>
    /// Game time in ms; it stays -1 when Init found no create info, and then no attack is ever
    /// started.
    /// </summary>
    public long TimeStampNextAttack = -1;

    /// <summary>
    /// Game time in ms; set from the event duration when an attack starts.
    /// </summary>
    public long TimeStampAttackEnd = -1;

    /// <summary>
    /// Once set, IsDestoyed judges the nest by its components instead of its members.
    /// </summary>
    private bool isNestLinked;

    /// <summary>
    /// Game time (ms) at which each unit slot of the nest kind spawns its next unit.
    /// </summary>
    private List<long> timeStampsSpawn = new List<long>();

    public void Init(AIAnimalNestCreateInfoContainer container, int aiInfoIndex, int aiPlayerIDTarget, TerrainBlock terrainBlockNest, long timeStamp)
    {
        AIAnimalNestCreateInfoContainer = container;
        AIInfoIndex = aiInfoIndex;
        AIPlayerIDTarget = aiPlayerIDTarget;
        TerrainBlockNest = terrainBlockNest;
        AIAnimalNestCreateInfo info = GetAIInfo();
        AICAnimalNestDefendEventController.Init(info == null ? null : info.AIAnimalNestDefenseEventInfo);
        if (info != null)
        {
            // The first attack waits a drawn TimeRespawn scaled by FirstRespawnFactor, in ms; e.g.
            // a draw of 600 s with factor 0.5 gives timeStamp + 300000.
            TimeStampNextAttack = timeStamp + (long)(TRandom.Range(info.AIAnimalNestAttackEventInfo.TimeRespawn) * info.AIAnimalNestAttackEventInfo.FirstRespawnFactor * 1000f);
        }
    }

    public AIAnimalNestCreateInfo GetAIInfo()
    {
        // Null for a missing container or an index out of range; callers fall back to defaults.
        if (AIAnimalNestCreateInfoContainer == null || AIInfoIndex < 0 || AIInfoIndex >= AIAnimalNestCreateInfoContainer.AINpcGroupCreateInfos.Count)
        {
            return null;
        }
        return AIAnimalNestCreateInfoContainer.AINpcGroupCreateInfos[AIInfoIndex];
    }

    public override int GetLevel()
    {
        AIAnimalNestCreateInfo info = GetAIInfo();
        return info == null ? base.GetLevel() : info.Level;
    }

    public override int GetAIPlayerIDTarget()
    {
        return AIPlayerIDTarget;
    }

    /// <summary>
    /// Links a nest build component to this nest.
    /// </summary>
    public void AddNestBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent == null)
        {
            return;
        }
        // The back link lets TryAddDamageDealerInfoBuildComponent find this nest from a damaged
        // component.
        buildComponent.LinkedAIController = this;
        AICItemsController.AddBuildComponent(buildComponent);
        isNestLinked = true;
    }

    public bool IsNestStanding()
    {
        foreach (BuildComponent buildComponent in AICItemsController.BuildComponents)
        {
            // Null components are skipped; with no components at all the nest counts as not
            // standing.
            if (buildComponent != null && !AIControllerAnimalAttack.IsTargetDown(buildComponent.BuildComponentStatusController))
            {
                return true;
            }
        }
        return false;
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
        // A new member starts in START with the nest block as its target block.
        AICCreatureStateController.AddEntry(creature, JOB_STATE.START);
        AICCreatureStateController.SetTerrainBlockTarget(creature, TerrainBlockNest);
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Creature creature = removeObject as Creature;
        // A creature that is not a member returns here, so the state controller is left untouched.
        if (creature == null || !Creatures.Remove(creature))
        {
            return;
        }
        AICCreatureStateController.RemoveEntry(creature);
    }

    /// <summary>
    /// Gone once its nest was linked and no nest component stands any more.
    /// </summary>
    public override bool IsDestoyed()
    {
        // After linking, members no longer matter: a nest whose components are all down is gone
        // even with living animals.
        return isNestLinked ? !IsNestStanding() : Creatures.Count == 0;
    }

    public override bool IsNTInitServer()
    {
        // An empty herd counts as initialised.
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
        // The same shared list is cleared and refilled on each call, so callers get one reused
        // instance.
        creatureSpawnIdsDontForgetClearAtBegin.Clear();
        foreach (Creature creature in Creatures)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(creature.NTIdentity.ID);
        }
        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    private List<Creature> GetCreaturesAlive()
    {
        List<Creature> creatures = new List<Creature>();
        foreach (Creature creature in Creatures)
        {
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            if (statusController != null && statusController.IsAlive())
            {
                creatures.Add(creature);
            }
        }
        return creatures;
    }

    /// <summary>
    /// Units the nest can hold: the sum of MaxUnitsAllowed of its unit slots.
    /// </summary>
    private int GetMaxUnits(AIAnimalNestCreateInfo info)
    {
        int max = 0;
        foreach (AIAnimalNestUnitSlot slot in info.AIAnimalNestUnitSlots)
        {
            // A negative MaxUnitsAllowed counts as zero.
            max += Mathf.Max(slot.MaxUnitsAllowed, 0);
        }
        return max;
    }

    private static int CeilToInt(float value)
    {
        // Rounds up, e.g. 2.1 gives 3, so a small factor still asks for a whole unit.
        return (int)System.Math.Ceiling(value);
    }

    // ---------------------------------------------------------------- modes (server)

    /// <summary>
    /// Ends a defence whose quit timer ran out or an attack whose time is over, and starts the
    /// next attack when it is due.
    /// </summary>
    private void UpdateModesServer()
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        // Spawning runs first so new units count toward the attack check below.
        TrySpawnUnitsServer(timeStamp);
        if (IsDefending)
        {
            AICAnimalNestDefendEventController.Update(Creatures, IsNestStanding(), timeStamp);
            // The defence ends when its quit timer runs out or the controller marks the event
            // failed.
            if (AICAnimalNestDefendEventController.NTTimerQuitEvent.Check() || AICAnimalNestDefendEventController.IsEventFailed)
            {
                StopDefendServer(timeStamp);
            }
        }
        if (IsAttacking && timeStamp >= TimeStampAttackEnd)
        {
            StopAttackServer();
        }
        // Runs after both stop checks, so an attack can begin in the same call that ended a
        // defence.
        if (!IsAttacking && !IsDefending && TimeStampNextAttack >= 0 && timeStamp >= TimeStampNextAttack)
        {
            TryStartAttackServer(timeStamp);
        }
    }

    /// <summary>
    /// A unit slot with fewer living units than its MaxUnitsAllowed gets one more at the nest block
    /// every TimeSpawn seconds; a full slot starts its TimeSpawn again.
    /// </summary>
    private void TrySpawnUnitsServer(long timeStamp)
    {
        AIAnimalNestCreateInfo info = GetAIInfo();
        if (info == null)
        {
            return;
        }
        List<Creature> alive = GetCreaturesAlive();
        for (int i = 0; i < info.AIAnimalNestUnitSlots.Count; i++)
        {
            AIAnimalNestUnitSlot slot = info.AIAnimalNestUnitSlots[i];
            // The time a slot's timer gets when it restarts now; e.g. TimeSpawn 30 gives timeStamp
            // + 30000.
            long next = timeStamp + (long)(slot.TimeSpawn * 1000f);
            // Slot timers are created in slot order on first sight, so a slot's first spawn waits
            // a full TimeSpawn.
            if (timeStampsSpawn.Count <= i)
            {
                timeStampsSpawn.Add(next);
            }
            // Living members are matched to the slot by item ID; a full slot keeps pushing its
            // timer, so after a loss it still waits a full TimeSpawn.
            if (alive.FindAll(c => c.ItemCreature.PSIItem.ID == slot.ItemCreatureID).Count >= slot.MaxUnitsAllowed)
            {
                timeStampsSpawn[i] = next;
            }
            else if (timeStamp >= timeStampsSpawn[i])
            {
                timeStampsSpawn[i] = next;
                // At most one unit per slot per call; it spawns at the nest block and joins as a
                // member in START.
                AddMember(MainManager.NpcManager.CreateAnimal(ItemDataBase.GetItemByID<ItemCreature>(slot.ItemCreatureID), TerrainBlockNest, timeStamp));
            }
        }
    }

    private void TryStartAttackServer(long timeStamp)
    {
        AIAnimalNestCreateInfo info = GetAIInfo();
        if (info == null)
        {
            return;
        }
        AIAnimalNestAttackEventInfo attackInfo = info.AIAnimalNestAttackEventInfo;
        // The next attack is scheduled before the checks, so a skipped attack also waits a full
        // TimeRespawn.
        TimeStampNextAttack = timeStamp + (long)(TRandom.Range(attackInfo.TimeRespawn) * 1000f);

        List<Creature> alive = GetCreaturesAlive();
        // E.g. slots of 4 and 4 give 8 units; factor 0.5 needs 4 alive, and MinUnits 3 changes
        // nothing.
        int required = Mathf.Max(attackInfo.MinUnits, CeilToInt(GetMaxUnits(info) * attackInfo.RequiredUnitsFactor));
        if (alive.Count < required || !AIPlayerManager.IsPlayer(AIPlayerIDTarget))
        {
            return;
        }
        // ceil(alive times AttackUnitsFactor), kept between min(MinUnits, alive) and alive; e.g. 5
        // alive, factor 0.5 gives 3, and MinUnits 4 raises it to 4.
        int count = Mathf.Clamp(CeilToInt(alive.Count * attackInfo.AttackUnitsFactor), Mathf.Min(attackInfo.MinUnits, alive.Count), alive.Count);
        // Shuffling picks the attackers at random from the living members.
        TRandom.ShuffleListRandom(alive);

        ItemAIEvent itemAIEvent = AIEventManager.GetItemAIEventByID(AIEventManager.ITEMID_ANIMAL_NEST);
        // The attack lasts the event item's MinTime, or 300 s without that item.
        float time = itemAIEvent == null ? 300f : itemAIEvent.MinTime;
        IsAttacking = true;
        TimeStampAttackEnd = timeStamp + (long)(time * 1000f);
        for (int i = 0; i < count; i++)
        {
            AICCreatureStateController.ChangeState(alive[i], JOB_STATE.ATTACK);
        }
        AIEventManager.TryAddAIEventAnimalNestServer(this, AIEventAnimalNest.TYPE.ATTACK, time);
        // Only the attackers are sent on new jobs now; the others keep theirs.
        SearchNewJobsServer(JOB_STATE.ATTACK);
    }

    private void StopAttackServer()
    {
        IsAttacking = false;
        foreach (Creature creature in Creatures)
        {
            // Only attackers go back to NEST, flagged as after an event for their next job search.
            if (AICCreatureStateController.GetState<JOB_STATE>(creature) == JOB_STATE.ATTACK)
            {
                AICCreatureStateController.ChangeState(creature, JOB_STATE.NEST);
                creature.AICVars.IsAfterEventOver = true;
            }
        }
    }

    private void StartDefendServer(long timeStamp)
    {
        AIAnimalNestDefenseEventInfo defenseInfo = AICAnimalNestDefendEventController.AIAnimalNestDefenseEventInfo;
        List<Creature> alive = GetCreaturesAlive();
        // Floor of alive times StayUnitsFactor stay, but at least min(MinUnits, alive) must go;
        // e.g. 6 alive, factor 0.5 keeps 3, and MinUnits 4 lowers that to 2.
        int stay = Mathf.FloorToInt(alive.Count * defenseInfo.StayUnitsFactor);
        if (alive.Count - stay < Mathf.Min(defenseInfo.MinUnits, alive.Count))
        {
            stay = alive.Count - Mathf.Min(defenseInfo.MinUnits, alive.Count);
        }
        // With nobody to send the defence does not start and IsDefending stays false, so later
        // damage can try again.
        if (alive.Count - stay <= 0)
        {
            return;
        }
        IsDefending = true;
        AICAnimalNestDefendEventController.Start(timeStamp);
        // The list keeps Creatures order, so the first members stay; later ones defend unless they
        // are already attacking.
        for (int i = stay; i < alive.Count; i++)
        {
            if (AICCreatureStateController.GetState<JOB_STATE>(alive[i]) != JOB_STATE.ATTACK)
            {
                AICCreatureStateController.ChangeState(alive[i], JOB_STATE.DEFEND);
            }
        }
        // The event lasts TimeQuitEvent.
        AIEventManager.TryAddAIEventAnimalNestServer(this, AIEventAnimalNest.TYPE.DEFEND, defenseInfo.TimeQuitEvent);
        SearchNewJobsServer(JOB_STATE.DEFEND);
    }

    private void StopDefendServer(long timeStamp)
    {
        IsDefending = false;
        AICAnimalNestDefendEventController.Stop(timeStamp);
        foreach (Creature creature in Creatures)
        {
            if (AICCreatureStateController.GetState<JOB_STATE>(creature) == JOB_STATE.DEFEND)
            {
                AICCreatureStateController.ChangeState(creature, JOB_STATE.NEST);
                creature.AICVars.IsAfterEventOver = true;
            }
        }
    }

    private void SearchNewJobsServer(JOB_STATE state)
    {
        // A copy is walked because each search runs UpdateModesServer, which can spawn and add
        // members during the loop.
        foreach (Creature creature in new List<Creature>(Creatures))
        {
            if (AICCreatureStateController.GetState<JOB_STATE>(creature) == state)
            {
                SeachNewJobForServer(creature);
            }
        }
    }

    // ---------------------------------------------------------------- damage (server)

    /// <summary>
    /// A member or the nest was hurt: the damage fills the defence trigger, and a running defence
    /// takes the dealer as a further target.
    /// </summary>
    public void TryAddDamageDealerInfo(Creature creature, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        Creature creatureDealer = damageDealer as Creature;
        // Damage from the nest's own members is ignored.
        if (creatureDealer != null && creatureDealer.AIController == this)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        // AddDamage runs even during a defence, so the damage is always recorded; its true result
        // starts a defence only when none runs.
        if (AICAnimalNestDefendEventController.AddDamage(damageDealer, damage, timeStamp) && !IsDefending)
        {
            StartDefendServer(timeStamp);
        }
    }

    public static void TryAddDamageDealerInfoBuildComponent(BuildComponent buildComponent, object damageDealer, float damage)
    {
        if (buildComponent == null)
        {
            return;
        }
        AIControllerAnimalNest aiController = buildComponent.LinkedAIController as AIControllerAnimalNest;
        if (aiController != null)
        {
            // No creature is passed, which TryAddDamageDealerInfo does not use.
            aiController.TryAddDamageDealerInfo(null, damageDealer, damage);
        }
    }

    /// <summary>
    /// Attacking members take on whatever of the target player they meet; defending ones what hurt
    /// the nest; staying ones only what stands within the nest's InfluenceRange.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackFromMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerAnimalNest aiController = creature == null ? null : creature.AIController as AIControllerAnimalNest;
        if (aiController == null || statusControllerTarget == null || AIControllerAnimalAttack.IsTargetDown(statusControllerTarget))
        {
            return false;
        }
        JOB_STATE state = aiController.AICCreatureStateController.GetState<JOB_STATE>(creature);
        bool isTarget;
        if (state == JOB_STATE.ATTACK)
        {
            // Attackers take on anything owned by the target player.
            isTarget = statusControllerTarget.GetOwnerID() == aiController.AIPlayerIDTarget;
        }
        else if (state == JOB_STATE.DEFEND)
        {
            // Defenders take on only the damage dealers the controller holds at this moment.
            isTarget = aiController.AICAnimalNestDefendEventController.GetDamageDealers(NTTimeManager.NTTimeGame).Contains(statusControllerTarget);
        }
        else
        {
            // Other members take on only player-owned targets within InfluenceRange of the nest
            // block.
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
        // Modes update before the state is read, so the state may have changed in this very call.
        UpdateModesServer();
        // Without create info, an empty one supplies the default distances and wait times.
        AIAnimalNestCreateInfo info = GetAIInfo() ?? new AIAnimalNestCreateInfo();
        JOB_STATE state = AICCreatureStateController.GetState<JOB_STATE>(creature);

        if (state == JOB_STATE.START || state == JOB_STATE.NULL)
        {
            // The state is set before the job, so a failed job here falls through to the nest
            // chain below.
            AICCreatureStateController.ChangeState(creature, JOB_STATE.NEST);
            if (AICF.AICF_CreateDefaultJobAroundNestAuto(AICItemsController, creature, info.JobDistanceStart, TRandom.Range(info.JobWaitTimeStart)))
            {
                return;
            }
        }
        else if (state == JOB_STATE.ATTACK)
        {
            if (AIControllerAnimalAttack.TryAttackPlayerServer(creature, AIPlayerIDTarget, null))
            {
                return;
            }
            // An attacker never falls through to the nest jobs; it watches near where it is if no
            // attack job was made.
            AICF.AICF_CreateDefaultJobWatch(creature, info.JobDistanceAttack, TRandom.Range(info.JobWaitTimeAttack));
            return;
        }
        else if (state == JOB_STATE.DEFEND)
        {
            // Damage dealers are tried in the controller's order; the first one a melee job can be
            // built for wins.
            foreach (StatusController statusController in AICAnimalNestDefendEventController.GetDamageDealers(NTTimeManager.NTTimeGame))
            {
                if (AIControllerAnimalAttack.TryCreateMeleeJobServer(creature, statusController))
                {
                    return;
                }
            }
            if (AICF.AICF_CreateDefaultJobAroundNestWatch(AICItemsController, creature, info.JobDistanceDefend, TRandom.Range(info.JobWaitTimeDefend)))
            {
                return;
            }
        }

        // The fallbacks run in order: the after-event job, around the nest components, around the
        // nest block, then anywhere within JobDistanceNest.
        if (AICF.AICF_TryAfterOverEventAuto(creature, info.JobDistanceNest))
        {
            return;
        }
        float waitTime = TRandom.Range(info.JobWaitTimeNest);
        if (AICF.AICF_CreateDefaultJobAroundNestAuto(AICItemsController, creature, info.JobDistanceNest, waitTime))
        {
            return;
        }
        if (TerrainBlockNest != null && AICF.AICF_CreateDefaultJobAroundBlockAuto(creature, TerrainBlockNest, info.JobDistanceNest, waitTime))
        {
            return;
        }
        AICF.AICF_CreateDefaultJobAuto(creature, info.JobDistanceNest, waitTime);
    }
}
