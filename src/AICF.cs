/*
 * AICF is a static entry point that other game systems call when damage, kills, looting, plant
 * destruction, tree cutting, quests, hatching, map leaving, repair and idle movement happen, and
 * it routes each event to the AI controller types that handle it. Most attack-search and wake-up
 * methods return false unless NTSettings.IsServer() is true and the creature passes
 * AIFC_IsAttackSearchValid. They then delegate to AIAT, or try a fixed chain of controller static
 * hooks and stop at the first success. Job methods build a JobSelectInfo through a job class
 * factory and, only if it is valid, send its NTS payload through NetworkNpcJobManager. Static
 * creatures are instead moved by jumps. State touched here includes creature.AIController,
 * creature.AICVars.IsAfterEventOver, AI event timers and group combat search timers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public static class AICF 
{
    /// <summary>
    /// Forwards the AI player id to every NPC group controller listed in
    /// AINpcManager.aiControllersGroup. What gets reset is decided inside
    /// AIControllerNpcGroup.TryResetTerrainBlocksGatheringPoint.
    /// </summary>
    public static void TryResetTerrainBlocksGatheringPoint(int aiPlayerIDTarget)
    {
        foreach (AIControllerNpcGroup aic in AINpcManager.aiControllersGroup)
        {
            aic.TryResetTerrainBlocksGatheringPoint(aiPlayerIDTarget);
        }
    }

    /// <summary>
    /// Lengthens the minimum timer of the creature's group AI event so it runs past an accepted
    /// quest's time. Null creatures, creatures without a group controller, and controllers whose
    /// EventID finds no event are left unchanged.
    /// </summary>
    public static void AICF_TryChangeAIControllerTimeFromQuestAccept(Creature creature, long timeStamp, long questTime)
    {
        if (creature == null)
        {
            return;
        }
        if (creature.AIController is AIControllerNpcGroup)
        {
            AIControllerNpcGroup aic = creature.AIController as AIControllerNpcGroup;
            AIEvent aiEvent = AIEventManager.GetAIEventByID(aic.EventID);
            if (aiEvent != null)
            {
                // Remaining time is measured at the caller's timeStamp, so it is compared against
                // questTime on the same clock.
                long timeRemainEvent = aiEvent.NTTimerMinTime.GetTimeLeftAtTimeStamp(timeStamp);
                // If the event already outlasts the quest, the timer is not touched. A tie
                // (remaining == questTime) still falls through and gets extended.
                if (timeRemainEvent > questTime)
                {
                    return;
                }
                // Adds a margin of 120000 (two minutes if the timer counts milliseconds). For
                // example, questTime 600000 gives newTime 720000.
                long newTime = questTime + 2 * 60 * 1000L;
                // The timer is re-initialised from the same timeStamp used for the remaining-time
                // check, so the new length is counted from that moment.
                aiEvent.NTTimerMinTime.ReInit(timeStamp, newTime);
            }
        }
    }

    /// <summary>
    /// Damage to a build component goes to the static hooks of the nest, herd and quest animal
    /// controllers. No controller lookup happens here, so any matching of component to controller
    /// happens inside those hooks.
    /// </summary>
    public static void AICF_BuildComponentDamageActionServer(BuildComponent buildComponent, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        AIControllerAnimalNest.TryAddDamageDealerInfoBuildComponent(buildComponent, damageDealer, damage);
        AIControllerAnimalHerd.TryAddDamageDealerInfoBuildComponent(buildComponent, damageDealer, damage);
        AIControllerAnimalQuest.TryAddDamageDealerInfoBuildComponent(buildComponent, damageDealer, damage);
    }

    /// <summary>
    /// Records damage dealt to an AI-controlled creature in the controller that owns it. Non-server
    /// calls, non-creature targets, null dealers and creatures without a controller are ignored.
    /// </summary>
    public static void AICF_StatusControllerDamageActionServer(object attackedObject, object damageDealer, float damage)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        if (!(attackedObject is Creature) || damageDealer == null)
        {
            return;
        }
        Creature creature = (Creature)attackedObject;
        if (creature.AIController == null)
        {
            return;
        }
        // Dead or fully blocked creatures collect no damage records.
        if (Creature.TryGetStatusControllerOfCreature(creature).IsDead() ||
            Creature.TryGetStatusControllerOfCreature(creature).IsBlockedAll())
        {
            return;
        }

        // The dealer is reduced to an owner id. A result of -2 ends processing, while any other
        // id, including other negative values, continues.
        int ownerID = NTIdentityManager.GetOwnerIDOfObject(damageDealer);
        if (ownerID == -2)
        {
            return;
        }
        // These are independent if checks, not else-if, so a controller is offered to every branch
        // whose type it matches. The group and attack controllers receive only the owner id. The
        // animal controllers receive the creature and the raw damageDealer object.
        if (creature.AIController is AIControllerNpcGroup)
        {
            AIControllerNpcGroup aiControllerNpcGroup = (AIControllerNpcGroup)creature.AIController;
            aiControllerNpcGroup.AddDamageDealerInfoCreatue(attackedObject, ownerID, damage);
        }
        if (creature.AIController is AIControllerNpcAttack)
        {
            AIControllerNpcAttack aiControllerNpcAttack = (AIControllerNpcAttack)creature.AIController;
            aiControllerNpcAttack.AICEventTriggerController.AddDamageDealerInfo(ownerID, damage);
        }

        if (creature.AIController is AIControllerAnimalNest)
        {
            AIControllerAnimalNest aiControllerAnimalNest = (AIControllerAnimalNest)creature.AIController;
            aiControllerAnimalNest.TryAddDamageDealerInfo(creature, damageDealer, damage);
        }

        if (creature.AIController is AIControllerAnimalHerd)
        {
            AIControllerAnimalHerd aiControllerAnimalHerd = (AIControllerAnimalHerd)creature.AIController;
            aiControllerAnimalHerd.TryAddDamageDealerInfo(creature, damageDealer, damage);
        }

        if (creature.AIController is AIControllerAnimalDefend)
        {
            AIControllerAnimalDefend aiControllerAnimalDefend = (AIControllerAnimalDefend)creature.AIController;
            aiControllerAnimalDefend.TryAddDamageDealerInfo(creature, damageDealer, damage);
        }

        if (creature.AIController is AIControllerAnimalQuest)
        {
            AIControllerAnimalQuest aiControllerAnimalQuest = (AIControllerAnimalQuest)creature.AIController;
            aiControllerAnimalQuest.TryAddDamageDealerInfo(creature, damageDealer, damage);
        }
    }
    /// <summary>
    /// Tells the controller linked to a build component that looting has started, passing the
    /// current game time. Components with no linked controller are ignored. This method does not
    /// check NTSettings.IsServer().
    /// </summary>
    public static void AICF_BuildComponentStartLootServer(BuildComponent buildComponent, object damageDealer)
    {
        if (buildComponent.LinkedAIController == null)
        {
            return;
        }
        buildComponent.LinkedAIController.OnStartLootServer(damageDealer, NTTimeManager.NTTimeGame);
    }
    /// <summary>
    /// Minimal gate for attack and wake-up searches. It fails only when the creature has no status
    /// controller or is in an active jump. Unlike AICF_IsJobSearchValid, it does not reject
    /// immobilized, dead or blocked creatures.
    /// </summary>
    public static bool AIFC_IsAttackSearchValid(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || statusController.IsInActiveJump())
        {
            return false;
        }
        return true;
    }

    /**
     * Direct melee aoe attack from range attack
     * */
    public static bool AICF_TrySearchMeleeAOEFromRangeAttackServer(Creature creature)
    {
        // Server-only. Asks AIAT for a direct melee AOE job and returns exactly that result.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        if (AIAT.TrySearchMeleeAttackDirectAOEJobServer(creature))
        {
            return true;
        }
        return false;
    }

    /**
     * Direct range attack - no search melee from watch
     * */
    public static bool AICF_TrySearchRangeFromMeleeAttackServer(Creature creature, StatusController statusControllerTarget)
    {
        // Server-only range search triggered from melee. The real decision is in the private
        // default method below.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        return AICF_TrySearchRangeFromMeleeAttackServerDefault(creature, statusControllerTarget);
    }
    /// <summary>
    /// Needs an AI controller. Only creature targets lead to the watch-based range search, so any
    /// other StatusController type returns false.
    /// </summary>
    private static bool AICF_TrySearchRangeFromMeleeAttackServerDefault(Creature creature, StatusController statusControllerTarget)
    {
        if (creature.AIController == null)
        {
            return false;
        }
        if (statusControllerTarget is CreatureStatusController)
        {
            return AIAT.TrySearchRangeJobFromWatchServer(creature);
        }
        return false;
    }


    /**
     * Search job from walking
     * */
    public static bool AICF_TrySearchAttackJobWalkingServer(Creature creature)
    {
        // Server-only. A creature that fails AIFC_IsAttackSearchValid gets false without a search.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (AIFC_IsAttackSearchValid(creature))
        {
            return AICF_TrySearchAttackJobWalkingServerDefault(creature);
        }
        return false;
    }
    /// <summary>
    /// Walking creatures use the normal attack job search. The code does not split melee from range
    /// here.
    /// </summary>
    private static bool AICF_TrySearchAttackJobWalkingServerDefault(Creature creature)
    {
        if (creature.AIController == null)
        {
            return false;
        }
        //from walk - all melee
        return AIAT.TrySearchAttackJobNormalServer(creature);
    }


    /**
     * Search job from standing
     * */
    public static bool AICF_TrySearchAttackJobStandingServer(Creature creature)
    {
        // Server-only standing search with separate rules for NPCs and animals. Creatures that are
        // neither get false.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        // Player-owned NPCs and NPCs without a controller only try the range search from watch,
        // and return its result directly. AI-owned NPCs with a controller try the normal search.
        // If that fails, execution falls through to the Animal check below rather than returning.
        if (creature is Npc)
        {
            if (creature.AIController != null)
            {
                if (AIPlayerManager.IsPlayer(creature.NTIdentity.OwnerID))
                {
                    return AIAT.TrySearchRangeJobFromWatchServer(creature);
                }
                else
                {
                    if (AICF_TrySearchAttackJobStandingServerDefault(creature))
                    {
                        return true;
                    }
                }
            }
            else
            {
                return AIAT.TrySearchRangeJobFromWatchServer(creature);
            }
        }
        // Animals try the normal search first, then melee from watch, so the normal search takes
        // priority.
        if (creature is Animal)
        {
            if (AICF_TrySearchAttackJobStandingServerDefault(creature))
            {
                return true;
            }
            if (AIAT.TrySearchMeleeJobFromWatchServer(creature))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Needs a controller, then uses the same normal search as walking.
    /// </summary>
    private static bool AICF_TrySearchAttackJobStandingServerDefault(Creature creature)
    {
        if (creature.AIController == null)
        {
            return false;
        }
        //DEFAULT SAME AS WALKING
        return AIAT.TrySearchAttackJobNormalServer(creature);
    }

    /**
     * Search job from stay
     * */
    public static bool AICF_TrySearchAttackJobStayServer(Creature creature)
    {
        // Server-only. Only creatures whose controller is an AIControllerAnimalNest run the stay
        // search. All others return false.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        if (!(creature.AIController is AIControllerAnimalNest))
        {
            return false;
        }
        return AICF_TrySearchAttackJobStayServerDefault(creature);
    }
    /// <summary>
    /// Same normal search as walking and standing, reached only for nest-controlled creatures.
    /// </summary>
    private static bool AICF_TrySearchAttackJobStayServerDefault(Creature creature)
    {
        if (creature.AIController == null)
        {
            return false;
        }
        //DEFAULT SAME AS WALKING
        return AIAT.TrySearchAttackJobNormalServer(creature);
    }

    /**
     * INTERACT - MELEE
     * */
    public static bool AICF_TrySearchAttackJobMeleeAttackFromBuildComponentServer(Creature creature, StatusController statusControllerTarget)
    {
        // Server-only melee search when a creature interacts with a build component. The
        // controller hooks are called in a fixed order whatever the creature's controller type,
        // and the first one returning true ends the chain. If more than one could accept, the
        // order decides which wins.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        if (AIControllerNpcAttack.TrySearchAttackJobMeleeAttackBuildComponentServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalNest.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalHerd.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalDefend.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalQuest.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalAttack.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same server check, status gate and ordered hook chain as the build component variant above,
    /// used when the target is an item container.
    /// </summary>
    public static bool AICF_TrySearchAttackJobMeleeAttackFromItemContainerServer(Creature creature, StatusController statusControllerTarget)
    {
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        if (AIControllerNpcAttack.TrySearchAttackJobMeleeAttackBuildComponentServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalNest.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalHerd.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalDefend.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalQuest.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        if (AIControllerAnimalAttack.TrySearchAttackJobMeleeAttackFromMeleeJobServer(creature, statusControllerTarget))
        {
            return true;
        }
        return false;
    }


    #region RANGE
    /**
     * INTERACT - RANGE
     * */
    public static bool AICF_TrySearchAttackJobRangeAttackBuildComponentServer(Creature creature, StatusController statusControllerTarget)
    {
        // Server-only range search when a build component is the target. The decision is in the
        // private default method.
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        return AICF_TrySearchAttackJobRangeAttackBuildComponentDefault(creature, statusControllerTarget);
    }
    /// <summary>
    /// Needs a controller. Build component targets run the normal attack search unless the
    /// referenced object is a BuildComponentTurret, which always gives false. Non-building targets
    /// also give false.
    /// </summary>
    private static bool AICF_TrySearchAttackJobRangeAttackBuildComponentDefault(Creature creature, StatusController statusControllerTarget)
    {
        if (creature.AIController == null)
        {
            return false;
        }
        if (statusControllerTarget is BuildComponentStatusController)
        {
            if (((BuildComponentStatusController)statusControllerTarget).ReferencedObject is BuildComponentTurret)
            {
                return false;
            }
            return AIAT.TrySearchAttackJobNormalServer(creature);
        }
        return false;
    }
    #endregion

    #region UNINSPAWN HATCH
    /// <summary>
    /// Stricter gate than AIFC_IsJobSearchValid. It also rejects immobilized, dead and fully
    /// blocked creatures, as well as a missing status controller or an active jump.
    /// </summary>
    public static bool AICF_IsJobSearchValid(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || statusController.IsImmobilized() || statusController.IsDead() || statusController.IsBlockedAll() || statusController.IsInActiveJump())
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Hands the unhatch event to the creature's controller. Without a controller it logs a warning
    /// and returns false.
    /// </summary>
    public static bool AICF_OnUnHatchServer(Creature creature)
    {
        if (creature.AIController == null)
        {
            Log.Writeln(Log.WARN, "AICF_OnUnHatchServer: AIController null");
            return false;
        }
        creature.AIController.OnUnHatchServerZ(creature);
        return true;
    }

    /// <summary>
    /// Moves a creature to terrainBlockTarget for unhatching. It returns true once a jump is
    /// started or a go-to job is sent.
    /// </summary>
    public static bool AICF_TryCreateUnhatchJob(Creature creature, TerrainBlock terrainBlockTarget)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        CreatureStaticPositionController staticPositionController = Creature.TryGetStaticPositionControllerOfCreature(creature);

        // Creatures that are not alive get no job.
        if (!statusController.IsAlive())
        {
            return false;
        }
        // Static spawn/despawn creatures jump straight to the target instead of walking. True is
        // returned without checking the jump's outcome.
        if (staticPositionController != null && staticPositionController.IsStaticSpawnDespawn())
        {
            staticPositionController.NTJumpToPositionDespawnServer(terrainBlockTarget);
            return true;
        }
        // Builds an animal-target go-to job with NORMAL command type. It is sent over the network
        // only if the factory returns a valid JobSelectInfo.
        JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoAnimalTarget(creature, terrainBlockTarget, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, 102, 1.0f, null);
        if (!jobSelectInfo.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends an equip job so a melee NPC can pick up its own dropped weapon item. At most one job
    /// is sent per call.
    /// </summary>
    public static bool AICF_TryEquipLostWeapon(Npc npc)
    {
        // NPCs currently in range-attack mode are skipped.
        if (npc.CreatureCombatController.IsRangeAttack())
        {
            return false;
        }
        // The search only runs when the weapon slot or the block slot is empty. With both slots
        // filled, nothing is missing.
        if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull() && !npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
        {
            return false;
        }
        // Scans every related item container, keeping only items whose status marks controller
        // type 1 and whose controller type id equals this NPC's identity id. If an item's job is
        // invalid, the loop moves on to the next container. The first valid job is sent.
        foreach (ItemContainer itemContainer in MainManager.ItemContainerManager.ItemContainersRelated)
        {
            if (itemContainer.ItemSlot.ItemUnit.Status.RelatedControllerType != 1)
            {
                continue;
            }
            if (itemContainer.ItemSlot.ItemUnit.Status.RelatedControllerTypeID != npc.NTIdentity.ID)
            {
                continue;
            }

            JobSelectInfo jobSelectInfo = NpcJobEquip.CreateJobSelectInfoAI(npc, itemContainer);
            if (!jobSelectInfo.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobEquip((NTS_NpcJobEquipInit)jobSelectInfo.NTS);
                return true;
            }
        }

        return false;
    }
    #endregion

    #region DESPAWN LEAVE MAP
    /// <summary>
    /// Hands the leave-map event to the creature's controller. Without a controller it logs a
    /// warning and returns false.
    /// </summary>
    public static bool AICF_OnLeaveMapServer(Creature creature)
    {
        if (creature.AIController == null)
        {
            Log.Writeln(Log.WARN, "AICF_OnLeaveMapServer: AIController null");
            return false;
        }
        creature.AIController.OnLeaveMapServerZ(creature);
        return true;
    }

    /// <summary>
    /// Returns true only when leave-map despawn is allowed for the creature and it already stands
    /// on terrainBlockTarget. A disallowed despawn is logged as a warning.
    /// </summary>
    public static bool AICF_TryCheckDespawnCreatureDefault(Creature creature, TerrainBlock terrainBlockTarget)
    {
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        if (!AIF.IsLeaveMapDespawnValid(creature))
        {
            Log.Writeln(Log.WARN, "Cannot despawn leave map: " + creature.CreatureControlInfo.GetFullName());
            return false;
        }
        if (Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock() == terrainBlockTarget)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Keeps the current leave block while a terrain path to it is still valid, and returns false
    /// in that case. Otherwise it picks a new leave block and returns true.
    /// </summary>
    public static bool AICF_TryResetTerrainBlockLeaveDefault(Creature creature, AICCreatureStateController aic, TerrainBlock terrainBlockLeave)
    {
        if (TerrainPathManager.IsTerrainPathValidOnly(Creature.TryGetMoveControllerOfCreature(creature), terrainBlockLeave))
        {
            return false;
        }
        TerrainBlock newTerrainBlockLeave = AIMF.GetTerrainBlockLeaveMapCreature(creature);
        if (newTerrainBlockLeave == null)
        {
            Log.Writeln(Log.ATTSTS, "TerrainBlockTarget = null | cannot set new leave block");
            return false;
        }

        // The new block is written as target, check and leave block together, so all three stay
        // the same block.
        aic.SetTerrainBlockTarget(creature, newTerrainBlockLeave);
        aic.SetTerrainBlockCheck(creature, newTerrainBlockLeave);
        aic.SetTerrainBlockLeave(creature, newTerrainBlockLeave);
        return true;
    }
    /// <summary>
    /// Picks a leave block itself and then uses the normal leave job path. It returns false, with a
    /// log entry, when no leave block exists.
    /// </summary>
    public static bool AICF_TryCreateLeaveJobDefaultDirect(Creature creature)
    {
        TerrainBlock newTerrainBlockLeave = AIMF.GetTerrainBlockLeaveMapCreature(creature);
        if (newTerrainBlockLeave == null)
        {
            Log.Writeln(Log.ATTSTS, "TerrainBlockTarget = null | cannot set new leave block");
            return false;
        }
        return AICF_TryCreateLeaveJobDefault(creature, newTerrainBlockLeave);
    }
    /// <summary>
    /// Sends the creature toward the leave block. It follows the same alive check and static-jump
    /// shortcut as the unhatch job.
    /// </summary>
    public static bool AICF_TryCreateLeaveJobDefault(Creature creature, TerrainBlock terrainBlockTarget)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        CreatureStaticPositionController staticPositionController = Creature.TryGetStaticPositionControllerOfCreature(creature);

        if (!statusController.IsAlive())
        {
            return false;
        }
        if (staticPositionController != null && staticPositionController.IsStaticSpawnDespawn())
        {
            staticPositionController.NTJumpToPositionDespawnServer(terrainBlockTarget);
            return true;
        }
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        // NPCs and non-NPCs use the same NPC-target factory and differ only in the byte argument:
        // 3 for NPCs, 101 for all others.
        if (creature is Npc)
        {
            jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(creature, terrainBlockTarget, (byte)3, 1.0f, null);
        }
        else
        {
            jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(creature, terrainBlockTarget, (byte)101, 1.0f, null);
        }
        if (!jobSelectInfo.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
            return true;
        }
        return false;
    }
    #endregion

    #region WAKEUP
    /// <summary>
    /// Server-only wake-up. Nest, defend and quest controllers always try AIC_GENERAL_TryWakeUp.
    /// Herd controllers try it only when the creature is static. Any other controller, or none,
    /// gives false.
    /// </summary>
    public static bool AICF_TryWakeUpCreature(Creature creature)
    {
        if (!NTSettings.IsServer())
        {
            return false;
        }
        if (!AIFC_IsAttackSearchValid(creature))
        {
            return false;
        }
        if (creature.AIController is AIControllerAnimalNest)
        {
            return AIAT.AIC_GENERAL_TryWakeUp(creature.AIController, creature);
        }
        if (creature.AIController is AIControllerAnimalDefend)
        {
            return AIAT.AIC_GENERAL_TryWakeUp(creature.AIController, creature);
        }
        if (creature.AIController is AIControllerAnimalQuest)
        {
            return AIAT.AIC_GENERAL_TryWakeUp(creature.AIController, creature);
        }
        if (creature.AIController is AIControllerAnimalHerd && creature.IsStatic())
        {
            return AIAT.AIC_GENERAL_TryWakeUp(creature.AIController, creature);
        }
        return false;
    }
    /// <summary>
    /// Nest-only wake-up attempt that skips the server check and status gate used by
    /// AICF_TryWakeUpCreature. Any other controller gives false.
    /// </summary>
    public static bool TrySearchWakeUpUpdateServer(Creature creature)
    {
        AIControllerAnimalNest aic = creature.AIController as AIControllerAnimalNest;
        if (aic == null)
        {
            return false;
        }
        return AIAT.AIC_GENERAL_TryWakeUp(aic, creature);
    }
    #endregion

    #region REPAIR
    /// <summary>
    /// Tries the creatures in list order and stops at the first one given a repair job, so at most
    /// one job is sent per call. An empty list or a null component gives false.
    /// </summary>
    public static bool AICF_TryRepairNestDefault(List<Creature> creatures, BuildComponent buildComponentToRepair)
    {
        if (buildComponentToRepair == null)
        {
            return false;
        }
        foreach (Creature creature in creatures)
        {            
            if (AICF_TryRepairNestDefault(creature, buildComponentToRepair))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Static and unhatched creatures are never sent to repair. Otherwise a repair job is sent if
    /// the factory builds a valid one.
    /// </summary>
    public static bool AICF_TryRepairNestDefault(Creature creature, BuildComponent buildComponentToRepair)
    {
        if (buildComponentToRepair == null)
        {
            return false;
        }
        if (creature.IsStatic() || AIF.IsCreatureUnHatch(creature))
        {
            return false;
        }
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        jobSelectInfo = NpcJobBuildComponentAction.CreateJobSelectInfoRepairAI(creature, buildComponentToRepair);
        if (!jobSelectInfo.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
            return true;
        }
        return false;
    }
    #endregion

    #region AROUND NEST
    /// <summary>
    /// The Watch, Normal and Auto wrappers fix the command type. Auto reads it from
    /// Creature.GetCommandType.
    /// </summary>
    public static bool AICF_TryAfterOverEventWatch(Creature creature, int range)
    {
        return AICF_TryAfterOverEvent(creature, range, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
    }
    public static bool AICF_TryAfterOverEventNormal(Creature creature, int range)
    {
        return AICF_TryAfterOverEvent(creature, range, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL);
    }
    public static bool AICF_TryAfterOverEventAuto(Creature creature, int range)
    {
        return AICF_TryAfterOverEvent(creature, range, Creature.GetCommandType(creature));
    }

    /// <summary>
    /// Acts only when IsAfterEventOver is set on a static spawn/despawn creature that is not
    /// currently static. The flag is cleared before the job is tried, so a failed attempt is not
    /// repeated on the next call. A fixed time of 5.0 is passed on.
    /// </summary>
    public static bool AICF_TryAfterOverEvent(Creature creature, int range, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
    {
        if (creature.AICVars.IsAfterEventOver && creature.IsStaticSpawnDespawn() && !creature.IsStatic())
        {
            creature.AICVars.IsAfterEventOver = false;
            if (AICF_CreateDefaultJob(creature, range, 5.0f, commandType))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Wrappers that fix the command type for the nest-area job. Auto reads it from
    /// Creature.GetCommandType.
    /// </summary>
    public static bool AICF_CreateDefaultJobAroundNestWatch(AICItemsController aic, Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJobAroundNest(aic, creature, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
    }
    public static bool AICF_CreateDefaultJobAroundNestNormal(AICItemsController aic, Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJobAroundNest(aic, creature, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL);
    }
    public static bool AICF_CreateDefaultJobAroundNestAuto(AICItemsController aic, Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJobAroundNest(aic, creature, range, time, Creature.GetCommandType(creature));
    }

    /// <summary>
    /// Walks the controller's build components in list order and uses the first one with a valid
    /// action terrain block for this creature. A false return means no component gave a block, or
    /// none of their jobs could be created. The dif output from the block lookup is not used.
    /// </summary>
    public static bool AICF_CreateDefaultJobAroundNest(AICItemsController aic, Creature creature, int range, float time, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
    {
        //job
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        List<BuildComponent> buildComponents = aic.GetBuildComponentsSL();

        foreach (BuildComponent buildComponent in buildComponents)
        {
            float dif = 0f;
            TerrainBlock terrainTarget = buildComponent.GetValidTerrainBlockForNpcJobActionDo(Creature.TryGetMoveControllerOfCreature(creature), ref dif);
            if (terrainTarget != null)
            {
                if (AICF_CreateDefaultJobAroundBlock(creature, terrainTarget, range, time, commandType))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Wrappers that fix the command type for a job around a given block.
    /// </summary>
    public static bool AICF_CreateDefaultJobAroundBlockWatch(Creature creature, TerrainBlock terrainBlock, int range, float time)
    {
        return AICF_CreateDefaultJobAroundBlock(creature, terrainBlock, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
    }
    public static bool AICF_CreateDefaultJobAroundBlockNormal(Creature creature, TerrainBlock terrainBlock, int range, float time)
    {
        return AICF_CreateDefaultJobAroundBlock(creature, terrainBlock, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL);
    }
    public static bool AICF_CreateDefaultJobAroundBlockAuto(Creature creature, TerrainBlock terrainBlock, int range, float time)
    {
        return AICF_CreateDefaultJobAroundBlock(creature, terrainBlock, range, time, Creature.GetCommandType(creature));
    }

    /// <summary>
    /// Static creatures jump near the block, with range used for both range arguments and 25 as the
    /// last argument. They return false if the jump call fails.
    /// </summary>
    public static bool AICF_CreateDefaultJobAroundBlock(Creature creature, TerrainBlock terrainBlock, int range, float time, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
    {
        //job
        if (creature.IsStatic())
        {
            //static jump
            if (AIAT.AIC_GENERAL_SPM_JumpToTarget(terrainBlock, creature, range, range, time, 25))
            {
                return true;
            }
        }
        else
        {
            // Non-static creatures get a go-to job around the block. Its byte argument is 0 for
            // NPCs, and for animals comes from
            // AIAnimalManager.GetAnimationGoingAroundCombatOfAnimal.
            JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
            if (creature is Npc)
            {
                jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(creature, terrainBlock, commandType, (byte)0, time, range, null);
            }
            else
            {
                jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(creature, terrainBlock, commandType, AIAnimalManager.GetAnimationGoingAroundCombatOfAnimal(creature), time, range, null);
            }
            if (!jobSelectInfo.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Wrappers that fix the command type for a job around the creature's own position.
    /// </summary>
    public static bool AICF_CreateDefaultJobWatch(Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJob(creature, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH);
    }
    public static bool AICF_CreateDefaultJobNormal(Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJob(creature, range, time, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL);
    }
    public static bool AICF_CreateDefaultJobAuto(Creature creature, int range, float time)
    {
        return AICF_CreateDefaultJob(creature, range, time, Creature.GetCommandType(creature));
    }
    /// <summary>
    /// Same as the block variant, but static creatures jump around the block they currently stand
    /// on. Non-static creatures use the factory overload that takes no terrain block.
    /// </summary>
    public static bool AICF_CreateDefaultJob(Creature creature, int range, float time, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType)
    {
        if (creature.IsStatic())
        {
            //static jump
            if (AIAT.AIC_GENERAL_SPM_JumpToTarget(Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), creature, range, range, time, 25))
            {
                return true;
            }
        }
        else
        {
            JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
            if (creature is Npc)
            {
                jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(creature, commandType, (byte)0, time, range, null);
            }
            else
            {
                jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(creature, commandType, AIAnimalManager.GetAnimationGoingAroundCombatOfAnimal(creature), time, range, null);
            }
            if (!jobSelectInfo.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
                return true;
            }
        }
        return false;
    }
    #endregion

    #region GUEST BED
    /// <summary>
    /// Server-only. Returns the group controller's guest bed search result, so null means either a
    /// client call or no bed found.
    /// </summary>
    public static BedNpcSlot AICF_TrySearchGuestBedServer(Creature creature, float distance)
    {
        if (!NTSettings.IsServer())
        {
            return null;
        }
        BedNpcSlot bedNpcSlot = AIControllerNpcGroup.TrySearchGuestBedServer(creature, distance);
        if (bedNpcSlot != null)
        {
            return bedNpcSlot;
        }
        return null;
    }
    #endregion

    #region KILL ACTION
    /// <summary>
    /// Records a kill only in AIControllerNpcGroup controllers. It uses the same server, creature,
    /// dealer, controller and -2 owner id filters as the damage path, but skips the dead/blocked
    /// check.
    /// </summary>
    public static void AICF_StatusControllerKillActionServer(object killObject, object damageDealer)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }
        if (!(killObject is Creature) || damageDealer == null)
        {
            return;
        }

        Creature creature = (Creature)killObject;
        if (creature.AIController == null)
        {
            return;
        }

        int ownerID = NTIdentityManager.GetOwnerIDOfObject(damageDealer);
        if (ownerID == -2)
        {
            return;
        }

        if (creature.AIController is AIControllerNpcGroup)
        {
            AIControllerNpcGroup aiControllerNpcGroup = (AIControllerNpcGroup)creature.AIController;
            aiControllerNpcGroup.AddKillInfoCreatue(killObject, ownerID);
        }
    }

    /// <summary>
    /// Reports plant destruction only when the destroyer is a creature controlled by
    /// AIControllerAnimalHerd. There is no server check here.
    /// </summary>
    public static void AICF_DestroyTerrainPlantActionServer(TerrainPlant terrainPlant, object damageDealer, long timeStamp)
    {
        if (damageDealer == null || !(damageDealer is Creature))
        {
            return;
        }
        Creature creature = (Creature)damageDealer;
        if (creature.AIController == null || !(creature.AIController is AIControllerAnimalHerd))
        {
            return;
        }
        creature.AIController.OnDestroyPlantAction(terrainPlant, damageDealer, timeStamp);
    }


    /// <summary>
    /// Busy status is decided only by AIControllerNpcGroup.IsNpcBusy.
    /// </summary>
    public static bool AICF_IsCreatureBusy(Creature creature)
    {
        if (AIControllerNpcGroup.IsNpcBusy(creature))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every animal defend controller in AIAnimalManager gets the cut tree block and AI player id
    /// to check whether an attack should trigger.
    /// </summary>
    public static void AICF_CutTreeServer(TerrainBlock t, int aiPlayerID)
    {
        foreach (AIControllerAnimalDefend aic in AIAnimalManager.aiControllersAnimalDefend)
        {
            aic.CheckTriggerAttack(t, aiPlayerID);
        }
    }

    /// <summary>
    /// Runs a throttled combat check for an NPC group and must be called repeatedly. Each call
    /// advances a cooldown timer, and the scan runs only on calls where CheckWithResetNoOverFlow
    /// returns true. AttackType 0 uses the default timer, and any other value uses the defend
    /// timer.
    /// </summary>
    public static void UpdateCombatSearch(AIControllerNpcGroup aiController)
    {
        if (aiController.AttackType == 0)
        {
            aiController.AICCombatSearchController.ntTimerCDDefault.Update();
            if (!aiController.AICCombatSearchController.ntTimerCDDefault.CheckWithResetNoOverFlow())
            {
                return;
            }            
            // Refreshes each NPC's view targets until one sees a live target, then switches the
            // group to defend. NPCs after it in the list are not refreshed on that tick.
            foreach (Npc npc in aiController.Npcs)
            {
                npc.CreatureCombatController.CombatViewController.UpdateViewControllerTargets();
                if (npc.CreatureCombatController.CombatViewController.IsAnyTargetAlive())
                {
                    aiController.STATESET_Defend(true);
                    break;
                }
            }
        }
        else
        {
            aiController.AICCombatSearchController.ntTimerCDDefend.Update();
            if (!aiController.AICCombatSearchController.ntTimerCDDefend.CheckWithResetNoOverFlow())
            {
                return;
            }
            bool ok = false;
            // Same scan, but a live target just ends it. Only when no NPC sees one is defend
            // switched off.
            foreach (Npc npc in aiController.Npcs)
            {
                npc.CreatureCombatController.CombatViewController.UpdateViewControllerTargets();
                if (npc.CreatureCombatController.CombatViewController.IsAnyTargetAlive())
                {
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                aiController.STATESET_Defend(false);
            }
        }
    }
    #endregion
}
