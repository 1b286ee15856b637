using System.Collections.Generic;

/// <summary>
/// A raid of an AI player (AIPlayerThis) on a player (AIPlayerTarget). The raiders first gather
/// at their block (PREPARE, or a siege position for SIEGE) while the preparation event runs; an
/// attack on them triggers the raid early. Then they attack: the chosen build components
/// (BUILDCOMPONENTS) or whatever of the target they find, until enough has been destroyed
/// (objective destruction points) or they lost too much, and then they leave the map.
/// </summary>
public class AIControllerNpcAttack : AIControllerBase
{
    public enum PREPARE_TYPE
    {
        DEFAULT,
        SIEGE
    }

    public enum ATTACK_TYPE
    {
        DEFAULT,
        ATTACK,
        BUILDCOMPONENTS
    }

    /// <summary>
    /// What the raiders do with downed enemies.
    /// </summary>
    public enum ATTACK_IMMO_TYPE
    {
        DEFAULT,
        EXECUTE,
        IGNORE
    }

    public enum JOB_STATE
    {
        NULL,
        PREPARE,
        ATTACK,
        LEAVEMAP
    }

    /// <summary>
    /// Range and wait time of the idle jobs while gathering.
    /// </summary>
    private const int PREPARE_RANGE = 4;
    private const float PREPARE_WAITTIME = 5f;

    public AIPlayer AIPlayerThis;

    public AIPlayer AIPlayerTarget;

    public List<Npc> Npcs = new List<Npc>();

    public ItemCreature ItemNpc;

    public AINpcGroupCreateInfoContainer AINpcGroupCreateInfoContainer;

    public int AIInfoIndex = -1;

    public PREPARE_TYPE PrepareType;

    public ATTACK_TYPE AttackType;

    public ATTACK_IMMO_TYPE AttackImmoType;

    public AICEventTriggerController AICEventTriggerController = new AICEventTriggerController();

    public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

    public AICAttackTargetsController AICAttackTargetsController = new AICAttackTargetsController();

    /// <summary>
    /// Where the raiders gather (their spawn block, or the siege position).
    /// </summary>
    public TerrainBlock TerrainBlockTarget;

    public float ObjectiveDestructionMaxPoints;

    public float ObjectiveDestructionPoints;

    public bool IsAttacking;

    public bool IsLeaving;

    /// <summary>
    /// Someone attacked the raiders while they prepared, so the raid starts now.
    /// </summary>
    public bool IsEventTriggered;

    /// <summary>
    /// The raid collapsed: nobody of the raiders can fight any more.
    /// </summary>
    public bool IsEventOverFailed;

    /// <summary>
    /// The raiders destroyed enough and went home.
    /// </summary>
    public bool IsEventOverSuccess;

    public void Init(AIPlayer aiPlayerThis, AIPlayer aiPlayerTarget, AINpcGroupCreateInfoContainer aiInfo, int aiInfoIndex, PREPARE_TYPE prepareType, ATTACK_TYPE attackType, ATTACK_IMMO_TYPE attackImmoType, ItemCreature itemNpc)
    {
        AIPlayerThis = aiPlayerThis;
        AIPlayerTarget = aiPlayerTarget;
        AINpcGroupCreateInfoContainer = aiInfo;
        AIInfoIndex = aiInfoIndex;
        PrepareType = prepareType;
        AttackType = attackType;
        AttackImmoType = attackImmoType;
        ItemNpc = itemNpc;

        AINpcGroupCreateInfo info = GetAIGroupCreateInfo();
        if (info != null)
        {
            AICEventTriggerController.Init(info.AINpcGroupStatusInfo);
        }
    }

    public override AINpcGroupCreateInfo GetAIGroupCreateInfo()
    {
        if (AINpcGroupCreateInfoContainer == null || AIInfoIndex < 0 || AIInfoIndex >= AINpcGroupCreateInfoContainer.AINpcGroupCreateInfos.Count)
        {
            return null;
        }

        return AINpcGroupCreateInfoContainer.AINpcGroupCreateInfos[AIInfoIndex];
    }

    public override int GetAIPlayerIDTarget()
    {
        return AIPlayerTarget == null ? -1 : AIPlayerTarget.OwnerID;
    }

    /// <summary>
    /// The gathering block and how much the raiders have to destroy before they leave; 0 points
    /// means they fight until they are beaten.
    /// </summary>
    public void StartFromEventDestruction(TerrainBlock terrainBlockTarget, float objectiveDestructionMaxPoints)
    {
        TerrainBlockTarget = terrainBlockTarget;
        ObjectiveDestructionMaxPoints = objectiveDestructionMaxPoints;
        ObjectiveDestructionPoints = 0f;

        foreach (Npc npc in Npcs)
        {
            AICCreatureStateController.SetTerrainBlockTarget(npc, terrainBlockTarget);
            AICCreatureStateController.SetTerrainBlockCheck(npc, terrainBlockTarget);
            AICCreatureStateController.ChangeState(npc, JOB_STATE.PREPARE);
        }
    }

    /// <summary>
    /// The preparation is over: every raider turns to the attack.
    /// </summary>
    public void StartAttackServer()
    {
        if (IsAttacking || IsLeaving)
        {
            return;
        }

        IsAttacking = true;
        foreach (Npc npc in new List<Npc>(Npcs))
        {
            AICCreatureStateController.ChangeState(npc, JOB_STATE.ATTACK);
            npc.CreatureCombatController.SetCombatState(true);
            SeachNewJobForServer(npc);
        }
    }

    /// <summary>
    /// The raid ends: every raider heads for the map border.
    /// </summary>
    public void StartLeaveMapServer()
    {
        if (IsLeaving)
        {
            return;
        }

        IsLeaving = true;
        IsAttacking = false;
        foreach (Npc npc in new List<Npc>(Npcs))
        {
            AICCreatureStateController.ChangeState(npc, JOB_STATE.LEAVEMAP);
            SeachNewJobForServer(npc);
        }

        NpcJobManager.CheckAllJobsAfterNpcAttackOver(this);
    }

    public override void AddMember(object referencedObject)
    {
        base.AddMember(referencedObject);

        Npc npc = (Npc)referencedObject;
        Npcs.Add(npc);

        JOB_STATE state = IsLeaving ? JOB_STATE.LEAVEMAP : (IsAttacking ? JOB_STATE.ATTACK : JOB_STATE.PREPARE);
        AICCreatureStateController.AddEntry(npc, state);
        if (TerrainBlockTarget != null)
        {
            AICCreatureStateController.SetTerrainBlockTarget(npc, TerrainBlockTarget);
        }

        AICEventTriggerController.AddMaxHealth(npc.NpcStatusController.MaxHealth);
    }

    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Npc npc = removeObject as Npc;
        if (npc == null || !Npcs.Remove(npc))
        {
            return;
        }

        AICEventTriggerController.AddDeadDamage(npc.NpcStatusController.MaxHealth);
        AICCreatureStateController.RemoveEntry(npc);
    }

    public override bool IsDestoyed()
    {
        return Npcs.Count == 0;
    }

    public override bool IsNTInitServer()
    {
        foreach (Npc npc in Npcs)
        {
            if (!npc.IsNTInitServer())
            {
                return false;
            }
        }

        return true;
    }

    public override List<int> GetCreatureInitIDList()
    {
        creatureSpawnIdsDontForgetClearAtBegin.Clear();

        foreach (Npc npc in Npcs)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(npc.NTIdentity.ID);
        }

        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    public override void AddDamageDealerInfoCreatue(object attackObject, int aiPlayerIDDamageDealer, float damage)
    {
        AICEventTriggerController.AddDamageDealerInfo(aiPlayerIDDamageDealer, damage);
    }

    public override void AddKillInfoCreatue(object attackObject, int aiPlayerIDDamageDealer)
    {
        AICEventTriggerController.AddKillInfo(aiPlayerIDDamageDealer);
    }

    // ---------------------------------------------------------------- jobs

    /// <summary>
    /// Gathering raiders idle around their block, attacking ones go for their targets, leaving ones
    /// walk to the map border.
    /// </summary>
    public override void SeachNewJobForServer(object referencedObject)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        Npc npc = referencedObject as Npc;
        if (npc == null || npc.NpcStatusController.IsDead() || npc.NpcStatusController.IsImmobilized())
        {
            return;
        }

        JOB_STATE state = AICCreatureStateController.GetState<JOB_STATE>(npc);

        if (state == JOB_STATE.LEAVEMAP)
        {
            if (AICF.AICF_TryCreateLeaveJobDefaultDirect(npc))
            {
                return;
            }

            AICF.AICF_CreateDefaultJob(npc, PREPARE_RANGE, PREPARE_WAITTIME, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL);
            return;
        }

        if (state == JOB_STATE.ATTACK)
        {
            if (TryCreateAttackJobServer(npc))
            {
                return;
            }

            // With no building to attack, the raider walks on the target player's colonists as the
            // group's attack walks on its target (AIControllerNpcGroup, LEAVEMAP): watching, so that
            // its walk's attack search (AICF_TrySearchAttackJobWalkingServer) fights those in range.
            if (AIPlayerTarget != null)
            {
                foreach (Npc colonist in NpcManager.GetAllAliveNpcsOfOwner(AIPlayerTarget.OwnerID))
                {
                    JobSelectInfo job = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(npc, colonist.NpcMoveController.GetCurrentTerrainBlock(), CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH,
                        (byte)CreatureJobGoToTerrainBlock.TigerShotType.ATTACK, CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);
                    if (!job.IsInvalid())
                    {
                        MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job.NTS);
                        return;
                    }
                }
            }

            AICF.AICF_CreateDefaultJob(npc, PREPARE_RANGE, PREPARE_WAITTIME, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
            return;
        }

        TerrainBlock terrainBlock = AICCreatureStateController.GetTerrainBlockTarget(npc) ?? TerrainBlockTarget;
        if (terrainBlock != null && AICF.AICF_CreateDefaultJobAroundBlockWatch(npc, terrainBlock, PREPARE_RANGE, PREPARE_WAITTIME))
        {
            return;
        }

        AICF.AICF_CreateDefaultJob(npc, PREPARE_RANGE, PREPARE_WAITTIME, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
    }

    /// <summary>
    /// Targeted raids take the nearest of their components that can be reached; the others look for
    /// any component of the target player.
    /// </summary>
    private bool TryCreateAttackJobServer(Npc npc)
    {
        if (AttackType == ATTACK_TYPE.BUILDCOMPONENTS)
        {
            foreach (BuildComponent buildComponent in AICAttackTargetsController.GetBuildComponents())
            {
                if (TryCreateMeleeJobServer(npc, buildComponent.BuildComponentStatusController))
                {
                    return true;
                }
            }
        }

        List<int> targets = new List<int>();
        if (AIPlayerTarget != null)
        {
            targets.Add(AIPlayerTarget.OwnerID);
        }

        return AIAT.AIC_All_GetBuildComponentToAttack(npc, targets);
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

    // ---------------------------------------------------------------- update

    /// <summary>
    /// Checks how the raid goes: an attack on the gathering raiders starts the raid, a collapse
    /// ends it as failed, enough destruction or a fired retreat trigger sends the raiders home.
    /// </summary>
    public void UpdateServer()
    {
        if (Npcs.Count == 0)
        {
            IsEventOverFailed = true;
            return;
        }

        bool anyFighting = false;
        foreach (Npc npc in Npcs)
        {
            if (!npc.NpcStatusController.IsDead() && !npc.NpcStatusController.IsImmobilized())
            {
                anyFighting = true;
                break;
            }
        }

        if (!anyFighting)
        {
            IsEventOverFailed = true;
            return;
        }

        if (!IsAttacking && !IsLeaving && AICEventTriggerController.GetDamageTaken() > 0f)
        {
            IsEventTriggered = true;
        }

        if (IsLeaving)
        {
            return;
        }

        List<AICEventTriggerController.AICEventTriggerInfo> triggered = AICEventTriggerController.UpdateServer();
        if (triggered.Count > 0 && IsAttacking)
        {
            StartLeaveMapServer();
        }
    }

    /// <summary>
    /// Clients only drop members whose objects are gone.
    /// </summary>
    public void UpdateClient()
    {
        Npcs.RemoveAll(npc => npc == null);
    }

    private void AddObjectiveDestructionServer(float damage)
    {
        if (ObjectiveDestructionMaxPoints <= 0f || IsLeaving)
        {
            return;
        }

        ObjectiveDestructionPoints += damage;
        if (ObjectiveDestructionPoints >= ObjectiveDestructionMaxPoints)
        {
            IsEventOverSuccess = true;
            StartLeaveMapServer();
        }
    }

    // ---------------------------------------------------------------- static

    private static AIControllerNpcAttack GetControllerOf(object creature)
    {
        Creature c = creature as Creature;
        return c == null ? null : c.AIController as AIControllerNpcAttack;
    }

    /// <summary>
    /// Leaving raiders are no targets any more.
    /// </summary>
    public static bool IsNpcLeavingMap(Npc npc)
    {
        AIControllerNpcAttack aiController = GetControllerOf(npc);
        return aiController != null && aiController.AICCreatureStateController.GetState<JOB_STATE>(npc) == JOB_STATE.LEAVEMAP;
    }

    /// <summary>
    /// An attacking raider that meets a build component of his target (or one of his chosen
    /// targets) attacks it. False when the creature is no attacking raider or the target does not
    /// qualify.
    /// </summary>
    public static bool TrySearchAttackJobMeleeAttackBuildComponentServer(Creature creature, StatusController statusControllerTarget)
    {
        AIControllerNpcAttack aiController = GetControllerOf(creature);
        // The component the raider already attacks gives no new job: remade at each check, the
        // job's walk started over from the raider's block and never reached it.
        if (aiController == null || !aiController.IsAttacking || statusControllerTarget == null || Creature.TryGetCombatControllerOfCreature(creature).StatusControllerTarget == statusControllerTarget)
        {
            return false;
        }

        BuildComponent buildComponent = statusControllerTarget.ReferencedObject as BuildComponent;
        if (buildComponent == null)
        {
            return false;
        }

        bool isTarget = aiController.AttackType == ATTACK_TYPE.BUILDCOMPONENTS
            ? aiController.AICAttackTargetsController.Contains(buildComponent)
            : buildComponent.NTIdentity.OwnerID == aiController.GetAIPlayerIDTarget();
        if (!isTarget)
        {
            return false;
        }

        return TryCreateMeleeJobServer(creature, statusControllerTarget);
    }

    /// <summary>
    /// Damage a raider did to a component of his target counts toward the raid's objective.
    /// </summary>
    public static void TryUpdateObjectiveDestructionServer(BuildComponent buildComponent, object damageDealer, float damage)
    {
        if (buildComponent == null || damage <= 0f || !NTSettings.IsServer())
        {
            return;
        }

        AIControllerNpcAttack aiController = GetControllerOf(damageDealer);
        if (aiController == null || buildComponent.NTIdentity.OwnerID != aiController.GetAIPlayerIDTarget())
        {
            return;
        }

        aiController.AddObjectiveDestructionServer(damage);
    }

    // ---------------------------------------------------------------- save

    /// <summary>
    /// Missing players are saved as -2, a missing container as "null".
    /// </summary>
    public SaveAIControllerNpcAttack Save()
    {
        SaveAIControllerNpcAttack save = new SaveAIControllerNpcAttack
        {
            AIPlayerThisID = AIPlayerThis == null ? -2 : AIPlayerThis.OwnerID,
            AIPlayerTargetID = AIPlayerTarget == null ? -2 : AIPlayerTarget.OwnerID,
            AINpcGroupCreateInfoContainer = AINpcGroupCreateInfoContainer == null ? "null" : AINpcGroupCreateInfoContainer.KeyThis,
            AIInfoIndex = AIInfoIndex,
            ItemIDNpc = ItemNpc == null ? -1 : ItemNpc.PSIItem.ID,
            PrepareType = PrepareType,
            AttackType = AttackType,
            AttackImmoType = AttackImmoType,
            NTIdentityIdsCreatures = new int[Npcs.Count],
            TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockTarget),
            ObjectiveDestructionMaxPoints = ObjectiveDestructionMaxPoints,
            ObjectiveDestructionPoints = ObjectiveDestructionPoints,
            IsAttacking = IsAttacking,
            IsLeaving = IsLeaving,
            IsEventTriggered = IsEventTriggered,
            IsEventOverFailed = IsEventOverFailed,
            IsEventOverSuccess = IsEventOverSuccess,
            AICEventTriggerController = AICEventTriggerController.Save(),
            AICCreatureStateController = AICCreatureStateController.Save()
        };

        for (int i = 0; i < Npcs.Count; i++)
        {
            save.NTIdentityIdsCreatures[i] = Npcs[i].NTIdentity.ID;
        }

        foreach (BuildComponent buildComponent in AICAttackTargetsController.GetBuildComponents())
        {
            save.NTIdentityIdsBuildComponentsTarget.Add(buildComponent.NTIdentity.ID);
        }

        Save(save);

        return save;
    }

    /// <summary>
    /// Owner IDs are mapped to this session's IDs; every saved npc is given back this controller.
    /// </summary>
    public void Load(SaveAIControllerNpcAttack save)
    {
        base.Load(save);

        AIPlayerThis = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.AIPlayerThisID));
        AIPlayerTarget = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.AIPlayerTargetID));
        AINpcGroupCreateInfoContainer = save.AINpcGroupCreateInfoContainer == "null" ? null : AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(save.AINpcGroupCreateInfoContainer);
        AIInfoIndex = save.AIInfoIndex;
        ItemNpc = save.ItemIDNpc == -1 ? null : ItemDataBase.GetItemByID<ItemCreature>(save.ItemIDNpc);
        PrepareType = save.PrepareType;
        AttackType = save.AttackType;
        AttackImmoType = save.AttackImmoType;
        TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockTarget);
        ObjectiveDestructionMaxPoints = save.ObjectiveDestructionMaxPoints;
        ObjectiveDestructionPoints = save.ObjectiveDestructionPoints;
        IsAttacking = save.IsAttacking;
        IsLeaving = save.IsLeaving;
        IsEventTriggered = save.IsEventTriggered;
        IsEventOverFailed = save.IsEventOverFailed;
        IsEventOverSuccess = save.IsEventOverSuccess;

        AICEventTriggerController.Load(save.AICEventTriggerController);
        AICCreatureStateController.Load(save.AICCreatureStateController);

        Npcs.Clear();
        foreach (int id in save.NTIdentityIdsCreatures)
        {
            Npc npc = NTIdentityManager.GetObjectAs<Npc>(id);
            if (npc != null)
            {
                npc.AIController = this;
                Npcs.Add(npc);
            }
        }

        AICAttackTargetsController.Clear();
        foreach (int id in save.NTIdentityIdsBuildComponentsTarget)
        {
            AICAttackTargetsController.AddBuildComponent(NTIdentityManager.GetObjectAs<BuildComponent>(id));
        }
    }
}
