using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A herd of animals of one kind (ItemAnimal), made from a herd kind of the herd file
/// (AIHerdSpawnInfoContainer and the index of its spawn info). ATTACK herds roam around their home
/// block, the first living member (the alpha) within RangeAlpha and the others within RangeBetas of
/// the alpha; NEST herds stay around their nest. An animal event switches the whole herd into a
/// mode (STATE): attacking a damage dealer (ATTACK), eating the plants of a player (ATTACK_PLANT)
/// or defending the nest (DEFEND_NEST); AICAnimalHerdAttackEventController and
/// AICAnimalNestDefendEventController judge how the mode goes. Jobs are only searched on the server.
/// </summary>
public class AIControllerAnimalHerd : AIControllerBase
{
    public enum TYPE
    {
        ATTACK,
        NEST
    }

    public enum STATE
    {
        DEFAULT,
        ATTACK,
        ATTACK_PLANT,
        DEFEND_NEST
    }

    /// <summary>
    /// Blocks around a plant target in which the plants of the target player are taken as well.
    /// </summary>
    private const float RANGE_PLANTS_SEARCH = 24f;

    /// <summary>
    /// Targets tried per job search, nearest first.
    /// </summary>
    private const int MAX_TARGETS_CHECK = 6;

    public List<Creature> Creatures = new List<Creature>();

    public AIHerdSpawnInfoContainer AIHerdSpawnInfoContainer;

    public int AIInfoIndex = -1;

    /// <summary>
    /// The kind of the herd's animals: the one given to Init, else the kind of its first member.
    /// </summary>
    public ItemAnimal ItemAnimal
    {
        get
        {
            if (itemAnimal == null && Creatures.Count > 0 && Creatures[0] != null)
            {
                return Creatures[0].ItemCreature as ItemAnimal;
            }
            return itemAnimal;
        }
        set
        {
            itemAnimal = value;
        }
    }

    private ItemAnimal itemAnimal;

    public TYPE Type;

    public STATE State;

    /// <summary>
    /// The block the herd lives around (its spawn block, or the block of its nest); without Init
    /// the block of the first member added.
    /// </summary>
    public TerrainBlock TerrainBlockHome;

    /// <summary>
    /// The event of the current mode, null in DEFAULT.
    /// </summary>
    public AIEvent AIEvent;

    public AICAnimalHerdAttackEventController AICAnimalHerdAttackEventController = new AICAnimalHerdAttackEventController();

    public AICAnimalNestDefendEventController AICAnimalNestDefendEventController = new AICAnimalNestDefendEventController();

    /// <summary>
    /// The nest build components of a NEST herd.
    /// </summary>
    public AICItemsController AICItemsController = new AICItemsController();

    private int aiPlayerIDTarget = -1;

    /// <summary>
    /// Where the plants of an ATTACK_PLANT mode are.
    /// </summary>
    private TerrainBlock terrainBlockTarget;

    private List<StatusController> statusControllersTarget = new List<StatusController>();

    private List<TerrainPlant> terrainPlantsTarget = new List<TerrainPlant>();

    private List<StatusController> targetsCheck = new List<StatusController>();

    public void Init(AIHerdSpawnInfoContainer aiHerdSpawnInfoContainer, int aiInfoIndex, ItemAnimal itemAnimal, TerrainBlock terrainBlockHome)
    {
        AIHerdSpawnInfoContainer = aiHerdSpawnInfoContainer;
        AIInfoIndex = aiInfoIndex;
        ItemAnimal = itemAnimal;
        TerrainBlockHome = terrainBlockHome;
        Type = aiHerdSpawnInfoContainer is AIHerdSpawnInfoContainerNest ? TYPE.NEST : TYPE.ATTACK;
        State = STATE.DEFAULT;

        AIHerdSpawnInfoNest infoNest = GetAIInfo() as AIHerdSpawnInfoNest;
        AICAnimalNestDefendEventController.Init(infoNest == null ? null : infoNest.AIAnimalNestDefenseEventInfo);
    }

    /// <summary>
    /// The spawn info of the herd kind, null without a kind or with an index out of range.
    /// </summary>
    public AIHerdSpawnInfo GetAIInfo()
    {
        if (AIHerdSpawnInfoContainer is AIHerdSpawnInfoContainerDefault)
        {
            List<AIHerdSpawnInfoDefault> infos = ((AIHerdSpawnInfoContainerDefault)AIHerdSpawnInfoContainer).AIHerdSpawnInfoDefaults;
            return AIInfoIndex >= 0 && AIInfoIndex < infos.Count ? infos[AIInfoIndex] : null;
        }
        if (AIHerdSpawnInfoContainer is AIHerdSpawnInfoContainerNest)
        {
            List<AIHerdSpawnInfoNest> infos = ((AIHerdSpawnInfoContainerNest)AIHerdSpawnInfoContainer).AIHerdSpawnInfoNests;
            return AIInfoIndex >= 0 && AIInfoIndex < infos.Count ? infos[AIInfoIndex] : null;
        }
        return null;
    }

    /// <summary>
    /// Nest herds have the level of their nest kind; other herds have none.
    /// </summary>
    public override int GetLevel()
    {
        AIHerdSpawnInfoNest infoNest = GetAIInfo() as AIHerdSpawnInfoNest;
        return infoNest == null ? base.GetLevel() : infoNest.Level;
    }

    public override int GetAIPlayerIDTarget()
    {
        return State == STATE.DEFAULT ? -1 : aiPlayerIDTarget;
    }

    // ---------------------------------------------------------------- members

    public override void AddMember(object referencedObject)
    {
        base.AddMember(referencedObject);
        Creature creature = referencedObject as Creature;
        if (creature != null && !Creatures.Contains(creature))
        {
            Creatures.Add(creature);
            if (TerrainBlockHome == null)
            {
                TerrainBlockHome = AIControllerAnimalAttack.GetCurrentTerrainBlock(creature);
            }
        }
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Creature creature = removeObject as Creature;
        if (creature == null)
        {
            return;
        }
        Creatures.Remove(creature);
        StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        statusControllersTarget.Remove(statusController);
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

    /// <summary>
    /// The first living member leads the herd; null when none lives.
    /// </summary>
    public Creature GetAlpha()
    {
        foreach (Creature creature in Creatures)
        {
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            if (statusController != null && statusController.IsAlive())
            {
                return creature;
            }
        }
        return null;
    }

    // ---------------------------------------------------------------- modes (every peer, from the event)

    public void SetModeAttackAllOn(AIEvent aiEvent, StatusController statusControllerDamageDealer)
    {
        StartMode(aiEvent, STATE.ATTACK);
        if (statusControllerDamageDealer != null)
        {
            statusControllersTarget.Add(statusControllerDamageDealer);
        }
        AIHerdSpawnInfo info = GetAIInfo();
        AICAnimalHerdAttackEventController.Start(info == null ? null : info.AIAnimalHerdAttackEventInfo, CountAlive(), 0, GetTimeStampStart(aiEvent));
        SearchNewJobsAllServer();
    }

    /// <summary>
    /// The herd goes for the plants of the event's player around terrainBlockTarget, until it
    /// destroyed maxPlants of them.
    /// </summary>
    public void SetModeAttackPlantsAllOn(AIEvent aiEvent, TerrainBlock terrainBlockTarget, int maxPlants)
    {
        StartMode(aiEvent, STATE.ATTACK_PLANT);
        CollectTerrainPlants(terrainBlockTarget, aiPlayerIDTarget);
        this.terrainBlockTarget = terrainBlockTarget;
        AIHerdSpawnInfo info = GetAIInfo();
        AICAnimalHerdAttackEventController.Start(info == null ? null : info.AIAnimalHerdAttackEventInfo, CountAlive(), maxPlants, GetTimeStampStart(aiEvent));
        SearchNewJobsAllServer();
    }

    public void SetModeDefendAllOn(AIEvent aiEvent, StatusController statusControllerDamageDealer)
    {
        StartMode(aiEvent, STATE.DEFEND_NEST);
        statusControllersTarget.AddRange(AICAnimalNestDefendEventController.GetDamageDealers(NTTimeManager.NTTimeGame));
        if (statusControllerDamageDealer != null && !statusControllersTarget.Contains(statusControllerDamageDealer))
        {
            statusControllersTarget.Add(statusControllerDamageDealer);
        }
        AICAnimalNestDefendEventController.Start(GetTimeStampStart(aiEvent));
        SearchNewJobsAllServer();
    }

    /// <summary>
    /// The event is over: the herd calms down and walks back to its place.
    /// </summary>
    public void SetModeAttackAllOff()
    {
        if (State == STATE.DEFEND_NEST)
        {
            AICAnimalNestDefendEventController.Stop(NTTimeManager.NTTimeGame);
        }
        State = STATE.DEFAULT;
        AIEvent = null;
        aiPlayerIDTarget = -1;
        statusControllersTarget.Clear();
        terrainPlantsTarget.Clear();
        terrainBlockTarget = null;
        foreach (Creature creature in Creatures)
        {
            creature.AICVars.IsAfterEventOver = true;
            CombatManager.SetCreatureInCombatState(creature, false);
            NpcManager.ReAssignAnimalOwner(creature, -1);
        }
        SearchNewJobsAllServer();
    }

    /// <summary>
    /// The start time of the event (the same on every peer), else now.
    /// </summary>
    private static long GetTimeStampStart(AIEvent aiEvent)
    {
        return aiEvent == null ? NTTimeManager.NTTimeGame : aiEvent.TimeStampStart;
    }

    /// <summary>
    /// The herd takes up the event's mode; its members go into combat state (they fight).
    /// </summary>
    private void StartMode(AIEvent aiEvent, STATE state)
    {
        State = state;
        AIEvent = aiEvent;
        aiPlayerIDTarget = aiEvent == null ? -1 : aiEvent.GetFirstAttachedPlayerID();
        statusControllersTarget.Clear();
        terrainPlantsTarget.Clear();
        foreach (Creature creature in Creatures)
        {
            CombatManager.SetCreatureInCombatState(creature, true);
            NpcManager.ReAssignAnimalOwner(creature, AIEventManager.AIPLAYERID_HOSTILE);
        }
    }

    /// <summary>
    /// The plants the player seeded near the target block.
    /// </summary>
    private void CollectTerrainPlants(TerrainBlock terrainBlockTarget, int ownerID)
    {
        if (terrainBlockTarget == null)
        {
            return;
        }
        Vector3 positionTarget = TF.GetTerrainBlockGlobalPosition(terrainBlockTarget);
        foreach (TerrainPlant terrainPlant in TerrainPlantManager.TerrainPlantsToUpdate)
        {
            if (terrainPlant == null || !terrainPlant.IsSeededByPlayer || terrainPlant.TerrainBlock == null || (ownerID >= 0 && terrainPlant.NTIdentity.OwnerID != ownerID) || IsTerrainPlantGone(terrainPlant))
            {
                continue;
            }
            if (Vector3.Distance(positionTarget, TF.GetTerrainBlockGlobalPosition(terrainPlant.TerrainBlock)) <= RANGE_PLANTS_SEARCH)
            {
                terrainPlantsTarget.Add(terrainPlant);
            }
        }
    }

    private int CountAlive()
    {
        int count = 0;
        foreach (Creature creature in Creatures)
        {
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            if (statusController != null && statusController.IsAlive())
            {
                count++;
            }
        }
        return count;
    }

    private static bool IsTargetDown(StatusController statusController)
    {
        return StatusController.IsSCDestroyed(statusController) || statusController.IsDead() || statusController.IsImmobilized();
    }

    // ---------------------------------------------------------------- event state

    public void CaluclateEventUpdateAttackInfo()
    {
        int down = 0;
        foreach (StatusController statusController in statusControllersTarget)
        {
            if (IsTargetDown(statusController))
            {
                down++;
            }
        }
        terrainPlantsTarget.RemoveAll(IsTerrainPlantGone);
        AICAnimalHerdAttackEventController.Update(Creatures, State == STATE.ATTACK_PLANT, statusControllersTarget.Count, down, NTTimeManager.NTTimeGame);
    }

    public void CaluclateEventDefendUpdateInfo()
    {
        bool isNestStanding = true;
        List<BuildComponent> nests = AICItemsController.GetBuildComponentsSL();
        if (nests.Count > 0)
        {
            isNestStanding = false;
            foreach (BuildComponent buildComponent in nests)
            {
                if (!IsTargetDown(buildComponent.BuildComponentStatusController))
                {
                    isNestStanding = true;
                }
            }
        }
        AICAnimalNestDefendEventController.Update(Creatures, isNestStanding, NTTimeManager.NTTimeGame);
    }

    private static bool IsTerrainPlantGone(TerrainPlant terrainPlant)
    {
        return terrainPlant == null || terrainPlant.TerrainPlantStatusController == null || IsTargetDown(terrainPlant.TerrainPlantStatusController);
    }

    public override void OnDestroyPlantAction(TerrainPlant terrainPlant, object damageDealer, long timeStamp)
    {
        if (State == STATE.ATTACK_PLANT && terrainPlantsTarget.Remove(terrainPlant))
        {
            AICAnimalHerdAttackEventController.AddPlantDestroyed();
        }
        base.OnDestroyPlantAction(terrainPlant, damageDealer, timeStamp);
    }

    // ---------------------------------------------------------------- damage (server)

    /// <summary>
    /// A member (or the nest) was hurt. A herd in a fight takes the dealer as a further target; a
    /// nest herd starts defending once enough damage came together; an attack herd fights back as
    /// a group with the fight-back chance of its kind.
    /// </summary>
    public void TryAddDamageDealerInfo(Creature creature, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        StatusController statusController = AICAnimalNestDefendEventController.GetStatusControllerOfDamageDealer(damageDealer);
        if (statusController == null || IsTargetDown(statusController))
        {
            return;
        }
        Creature creatureDealer = damageDealer as Creature;
        if (creatureDealer != null && creatureDealer.AIController == this)
        {
            return;
        }

        long timeStamp = NTTimeManager.NTTimeGame;
        if (State == STATE.ATTACK || State == STATE.DEFEND_NEST)
        {
            if (!statusControllersTarget.Contains(statusController))
            {
                statusControllersTarget.Add(statusController);
            }
            if (State == STATE.DEFEND_NEST)
            {
                AICAnimalNestDefendEventController.AddDamage(damageDealer, damage, timeStamp);
            }
            return;
        }

        if (Type == TYPE.NEST)
        {
            if (AICAnimalNestDefendEventController.AddDamage(damageDealer, damage, timeStamp))
            {
                AIEventManager.TryAddAIEventAnimalHerdServer(this, STATE.DEFEND_NEST, statusController);
            }
            return;
        }

        if (State != STATE.DEFAULT)
        {
            return;
        }
        ItemCreature itemCreature = creature != null ? creature.ItemCreature : ItemAnimal;
        if (itemCreature == null)
        {
            return;
        }
        float chance = itemCreature.PSICreatureCombatInfo.PSICreatureAIHitInfo.ChanceHCDefaultAttackBackGroup * AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FIGHTBACK_PROBABILITY;
        if (TRandom.GetRandomCheck01(chance))
        {
            AIEventManager.TryAddAIEventAnimalHerdServer(this, STATE.ATTACK, statusController);
        }
    }

    /// <summary>
    /// Damage to the nest of a nest herd counts like damage to the herd.
    /// </summary>
    public static void TryAddDamageDealerInfoBuildComponent(BuildComponent buildComponent, object damageDealer, float damage)
    {
        if (buildComponent == null)
        {
            return;
        }
        AIControllerAnimalHerd aiController = buildComponent.LinkedAIController as AIControllerAnimalHerd;
        if (aiController != null)
        {
            aiController.TryAddDamageDealerInfo(null, damageDealer, damage);
        }
    }

    /// <summary>
    /// A fighting member that meets one of the herd's targets (or anything of the target player)
    /// attacks it; a plant-eating member takes one of its plants.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackFromMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerAnimalHerd aiController = creature == null ? null : creature.AIController as AIControllerAnimalHerd;
        if (aiController == null || statusControllerTarget == null || IsTargetDown(statusControllerTarget))
        {
            return false;
        }
        bool isTarget = false;
        if (aiController.State == STATE.ATTACK || aiController.State == STATE.DEFEND_NEST)
        {
            isTarget = aiController.statusControllersTarget.Contains(statusControllerTarget) || (aiController.aiPlayerIDTarget >= 0 && statusControllerTarget.GetOwnerID() == aiController.aiPlayerIDTarget);
        }
        else if (aiController.State == STATE.ATTACK_PLANT)
        {
            TerrainPlantStatusController terrainPlantStatusController = statusControllerTarget as TerrainPlantStatusController;
            isTarget = terrainPlantStatusController != null && aiController.terrainPlantsTarget.Contains(terrainPlantStatusController.TerrainPlant);
        }
        return isTarget && TryCreateMeleeJobServer(creature, statusControllerTarget);
    }

    private static bool TryCreateMeleeJobServer(Creature creature, StatusController statusControllerTarget)
    {
        JobSelectInfo jobSelectInfo = CreatureJobCombatMelee.CreateJobSelectInfoAI(creature, statusControllerTarget);
        if (jobSelectInfo.IsInvalid())
        {
            return false;
        }
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit((NTS_CreatureJobCombatMeleeInit)jobSelectInfo.NTS);
        return true;
    }

    // ---------------------------------------------------------------- jobs (server)

    private void SearchNewJobsAllServer()
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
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
        // A hungry animal feeds on the ground near it before any other job.
        if (Creature.TryGetStatusControllerOfCreature(creature).StatusFoodController.IsHungry())
        {
            JobSelectInfo jobFood = CreatureJobConsume.SearchAnimalJobAI(creature, Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock());
            if (jobFood.IsValid)
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit((NTS_CreatureJobConsumeInit)jobFood.NTS);
                return;
            }
        }

        AIHerdSpawnInfo info = GetAIInfo();
        Vector2 waitTimeJump = info == null ? new Vector2(120f, 240f) : info.WaitTimeJobJump;
        int rangeBetas = info == null ? 3 : TRandom.Range(info.RangeBetas, true);

        if (State == STATE.ATTACK || State == STATE.DEFEND_NEST)
        {
            if (TryAttackTargetsServer(creature))
            {
                return;
            }
            Vector2 waitTime = info == null ? new Vector2(10f, 20f) : (State == STATE.ATTACK ? (creature.IsStatic() ? info.WaitTimeJobJumpAttack : info.WaitTimeJobAttack) : (creature.IsStatic() ? info.WaitTimeJobJumpDefend : info.WaitTimeJobDefend));
            if (AICF.AICF_CreateDefaultJobWatch(creature, rangeBetas, TRandom.Range(waitTime)))
            {
                return;
            }
        }
        else if (State == STATE.ATTACK_PLANT)
        {
            if (TryAttackTerrainPlantServer(creature))
            {
                return;
            }
            Vector2 waitTime = info == null ? new Vector2(30f, 40f) : (creature.IsStatic() ? info.WaitTimeJobJumpAttack : info.WaitTimeJobAttack);
            if (terrainBlockTarget != null && AICF.AICF_CreateDefaultJobAroundBlockAuto(creature, terrainBlockTarget, rangeBetas, TRandom.Range(waitTime)))
            {
                return;
            }
        }

        if (AICF.AICF_TryAfterOverEventAuto(creature, rangeBetas))
        {
            return;
        }

        float waitTimeDefault = creature.IsStatic() ? TRandom.Range(waitTimeJump) : AIHerdSpawnInfoContainer == null ? 15f : AIHerdSpawnInfoContainer.TimeCheckSpecialJob;
        if (Type == TYPE.NEST && AICF.AICF_CreateDefaultJobAroundNestAuto(AICItemsController, creature, rangeBetas, waitTimeDefault))
        {
            return;
        }
        Creature alpha = GetAlpha();
        if (alpha != null && alpha != creature)
        {
            MoveController moveControllerAlpha = Creature.TryGetMoveControllerOfCreature(alpha);
            TerrainBlock terrainBlockAlpha = moveControllerAlpha == null ? null : moveControllerAlpha.GetCurrentTerrainBlock();
            if (terrainBlockAlpha != null && AICF.AICF_CreateDefaultJobAroundBlockAuto(creature, terrainBlockAlpha, rangeBetas, waitTimeDefault))
            {
                return;
            }
        }
        int rangeAlpha = info == null ? 10 : TRandom.Range(info.RangeAlpha, true);
        if (TerrainBlockHome != null && AICF.AICF_CreateDefaultJobAroundBlockAuto(creature, TerrainBlockHome, rangeAlpha, waitTimeDefault))
        {
            return;
        }
        AICF.AICF_CreateDefaultJobAuto(creature, rangeAlpha, waitTimeDefault);
    }

    /// <summary>
    /// The nearest standing targets first.
    /// </summary>
    private bool TryAttackTargetsServer(Creature creature)
    {
        statusControllersTarget.RemoveAll(IsTargetDown);
        targetsCheck.Clear();
        targetsCheck.AddRange(statusControllersTarget);
        Vector3 position = creature.transform.position;
        targetsCheck.Sort((StatusController a, StatusController b) => Vector3.Distance(position, a.GetAimMiddlePosition()).CompareTo(Vector3.Distance(position, b.GetAimMiddlePosition())));
        for (int i = 0; i < targetsCheck.Count && i < MAX_TARGETS_CHECK; i++)
        {
            if (TryCreateMeleeJobServer(creature, targetsCheck[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The nearest plants still standing first.
    /// </summary>
    private bool TryAttackTerrainPlantServer(Creature creature)
    {
        terrainPlantsTarget.RemoveAll(IsTerrainPlantGone);
        Vector3 position = creature.transform.position;
        List<TerrainPlant> terrainPlants = new List<TerrainPlant>(terrainPlantsTarget);
        terrainPlants.Sort((TerrainPlant a, TerrainPlant b) => Vector3.Distance(position, TF.GetTerrainBlockGlobalPosition(a.TerrainBlock)).CompareTo(Vector3.Distance(position, TF.GetTerrainBlockGlobalPosition(b.TerrainBlock))));
        for (int i = 0; i < terrainPlants.Count && i < MAX_TARGETS_CHECK; i++)
        {
            if (TryCreateMeleeJobServer(creature, terrainPlants[i].TerrainPlantStatusController))
            {
                return true;
            }
        }
        return false;
    }
}
