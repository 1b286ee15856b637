using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI functions the creature jobs, the combat and the AI controllers share: whether a creature may
/// be talked to or attacked, what a creature does when the ground or its bed is destroyed under
/// it, guest beds for visitors, the equipment value of a player, and a colonist hurt by a colonist
/// in a break-down fighting back.
/// </summary>
public static class AIF
{
    /// <summary>
    /// Steps around a bed searched for a free block to get out on.
    /// </summary>
    public const int RANGE_AROUND_BED = 2;

    // ---------------------------------------------------------------- state

    /// <summary>
    /// Nobody can interact with a creature that is dead, gone, held, immobilized, in a break-down
    /// or fighting.
    /// </summary>
    public static bool IsCreatureInteractionBlocked(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || !statusController.IsAlive() || statusController.IsBlockedAll() || statusController.IsImmobilized() || statusController.IsInBreakDown())
        {
            return true;
        }

        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
        return combatController != null && combatController.IsAIControllerInteractionBlocked();
    }

    /// <summary>
    /// A creature in a break-down only goes for creatures that live, can be reached (not held or
    /// immobilized) and are not captives.
    /// </summary>
    public static bool IsCreateCombatAttackFromBreakDownAllowed(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || !statusController.IsAlive())
        {
            return false;
        }

        return !statusController.IsBlockedAll() && !statusController.IsImmobilized() && !statusController.IsCaptive();
    }

    /// <summary>
    /// True while the creature walks out of its egg or the ground (its unhatch job).
    /// </summary>
    public static bool IsCreatureUnHatch(Creature creature)
    {
        CreatureJobController jobController = Creature.TryGetCreatureJobController(creature);
        if (jobController == null)
        {
            return false;
        }

        CreatureJobGoToTerrainBlock job = jobController.CurrentJob as CreatureJobGoToTerrainBlock;
        return job != null && job.JobType == (byte)CreatureJobGoToTerrainBlock.JOBTYPE_ANIMAL.UNHATCH;
    }

    /// <summary>
    /// A creature may be taken from the map when it leaves it only while it lives and is free:
    /// not held, not a captive and not one of a player's colonists.
    /// </summary>
    public static bool IsLeaveMapDespawnValid(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || !statusController.IsAlive() || statusController.IsBlockedAll() || statusController.IsCaptive())
        {
            return false;
        }

        return !(creature is Npc) || !AIPlayerManager.IsPlayer(creature.NTIdentity.OwnerID);
    }

    /// <summary>
    /// An animal that is fighting or hunted keeps watch while it moves; otherwise it walks normally.
    /// </summary>
    public static CreatureJobGoToTerrainBlock.COMMAND_TYPE GetCreatureNormalCommandType(Animal animal)
    {
        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(animal);
        if (combatController != null && (combatController.IsInCombatState || combatController.IsAttackedBySomeOne()))
        {
            return CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH;
        }

        return CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL;
    }

    // ---------------------------------------------------------------- equipment

    /// <summary>
    /// The AI equipment value of the weapons and shields the player's living colonists hold.
    /// </summary>
    public static int CaluclateEquipValueOfAIPlayer(AIPlayer aiPlayer)
    {
        if (aiPlayer == null)
        {
            return 0;
        }

        int value = 0;
        foreach (Npc npc in NpcManager.GetAllAliveNpcsOfOwner(aiPlayer.OwnerID))
        {
            value += GetEquipValue(npc.NpcItemUseController.ItemUnitWeapon.Item);
            value += GetEquipValue(npc.NpcItemUseController.ItemUnitWeaponBlock.Item);
        }
        return value;
    }

    private static int GetEquipValue(ItemResource item)
    {
        ItemEquipment itemEquipment = item as ItemEquipment;
        return itemEquipment == null ? 0 : itemEquipment.PSIAIPlayerEquipment.AIEquipmentValue;
    }

    // ---------------------------------------------------------------- fight back

    /// <summary>
    /// Server: a colonist hit by a colonist of his own player who is in a break-down hits back,
    /// unless he is busy fighting or cannot.
    /// </summary>
    public static void CheckNpcBreakDownFightBackActionSEServer(object attackedObject, object damageDealer)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        Npc npcAttacked = attackedObject as Npc;
        Npc npcAttacker = damageDealer as Npc;
        if (npcAttacked == null || npcAttacker == null || npcAttacked == npcAttacker)
        {
            return;
        }

        if (npcAttacker.AIControllerMentalBreakDown == null || npcAttacked.AIControllerMentalBreakDown != null)
        {
            return;
        }

        if (npcAttacked.NTIdentity.OwnerID != npcAttacker.NTIdentity.OwnerID)
        {
            return;
        }

        if (!IsCreateCombatAttackFromBreakDownAllowed(npcAttacked) || !IsCreateCombatAttackFromBreakDownAllowed(npcAttacker))
        {
            return;
        }

        if (npcAttacked.CreatureCombatController.IsInAnyCombat())
        {
            return;
        }

        JobSelectInfo jobSelectInfo = CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(npcAttacked, npcAttacker.NpcStatusController);
        if (!jobSelectInfo.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit((NTS_CreatureJobCombatMeleeInit)jobSelectInfo.NTS);
        }
    }

    // ---------------------------------------------------------------- beds

    /// <summary>
    /// The nearest free slot of a guest bed of the visited player within distance; null when none
    /// is free.
    /// </summary>
    public static BedNpcSlot SearchFreeBedNpcSlotGuest(Npc npc, int aiPlayerIDTarget, Vector3 position, float distance)
    {
        BedNpcSlot best = null;
        float distanceBest = distance * distance;

        foreach (BuildComponentBed bed in MainManager.BuildingManager.BuildComponentsBed)
        {
            if (bed == null || bed.Type != BuildComponentBed.BED_TYPE.GUEST || bed.NTIdentity.OwnerID != aiPlayerIDTarget || bed.BuildComponentStatusController.IsDestroyed)
            {
                continue;
            }

            float distanceBed = (bed.transform.position - position).sqrMagnitude;
            if (distanceBed > distanceBest)
            {
                continue;
            }

            foreach (BedNpcSlot slot in bed.BedSlots)
            {
                if (slot.ReferencedNpc == null || slot.ReferencedNpc == npc)
                {
                    best = slot;
                    distanceBest = distanceBed;
                    break;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// A walkable block beside the bed the creature lies in (or beside the creature when it lies in
    /// none), to get out on; null when there is none.
    /// </summary>
    public static TerrainBlock GetTerrainBlockOnlyAroundBed(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        TerrainBlock terrainBlockCenter = null;

        if (statusController != null && statusController.BedNpcSlotCurrent != null && statusController.BedNpcSlotCurrent.BuildComponent != null)
        {
            terrainBlockCenter = statusController.BedNpcSlotCurrent.BuildComponent.TerrainBlock;
        }

        if (terrainBlockCenter == null)
        {
            MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
            terrainBlockCenter = moveController == null ? null : moveController.GetCurrentTerrainBlock();
        }

        if (terrainBlockCenter == null)
        {
            return null;
        }

        foreach (TerrainBlock terrainBlock in TF.GetWalkableTerrainBlockInRadius(terrainBlockCenter, RANGE_AROUND_BED))
        {
            if (terrainBlock != null && terrainBlock.IsWalkable && terrainBlock.TerrainNavLevel != null)
            {
                return terrainBlock;
            }
        }
        return null;
    }

    /// <summary>
    /// True when the colonist lies in a bed that is gone; the block to fall out on is kept in
    /// TerrainBlockAfterBedDestroyed.
    /// </summary>
    public static bool CheckFallOutBedAfterDestroy(Npc npc)
    {
        CreatureStatusController statusController = npc == null ? null : Creature.TryGetStatusControllerOfCreature(npc);
        if (statusController == null || !statusController.StatusStayController.IsInBed())
        {
            return false;
        }

        BedNpcSlot slot = statusController.BedNpcSlotCurrent;
        if (slot != null && slot.BuildComponent != null && !slot.BuildComponent.BuildComponentStatusController.IsDestroyed)
        {
            return false;
        }

        TerrainBlock terrainBlock = GetTerrainBlockOnlyAroundBed(npc);
        if (terrainBlock == null)
        {
            MoveController moveController = Creature.TryGetMoveControllerOfCreature(npc);
            terrainBlock = SearchTerrainBlockFalling(moveController == null ? null : moveController.GetCurrentTerrainBlock());
        }

        statusController.StatusStayController.TerrainBlockAfterBedDestroyed = terrainBlock;
        return terrainBlock != null;
    }

    /// <summary>
    /// Both sides: the creature leaves its (destroyed) bed and stands on the block.
    /// </summary>
    public static void ExecuteFallOutBedAfterDestroy(Creature creature, TerrainBlock terrainBlock)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null)
        {
            return;
        }

        statusController.StatusStayController.ReInitNull();
        statusController.StatusStayController.TerrainBlockAfterBedDestroyed = null;
        statusController.BedNpcSlotCurrent = null;

        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        if (moveController != null && terrainBlock != null)
        {
            moveController.SetInstantForcedAt(terrainBlock);
        }
    }

    // ---------------------------------------------------------------- falling

    /// <summary>
    /// True when the block a living creature stands on can no longer be walked (something under it
    /// was destroyed). Creatures in a bed fall out of it instead.
    /// </summary>
    public static bool CheckCreatureFallingAfterDestroy(Creature creature)
    {
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null || !statusController.IsAlive() || statusController.StatusStayController.IsInBed())
        {
            return false;
        }

        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        TerrainBlock terrainBlock = moveController == null ? null : moveController.GetCurrentTerrainBlock();
        return terrainBlock != null && !terrainBlock.IsWalkable;
    }

    /// <summary>
    /// The walkable block a falling creature lands on: the first below it, else one beside it;
    /// the block itself when there is none.
    /// </summary>
    public static TerrainBlock SearchTerrainBlockFalling(TerrainBlock terrainBlockCurrent)
    {
        if (terrainBlockCurrent == null)
        {
            return null;
        }

        TerrainBlock terrainBlock = TF.GetWalkableTerrainBlockInYMinus(terrainBlockCurrent);
        if (terrainBlock != null)
        {
            return terrainBlock;
        }

        foreach (TerrainBlock t in TF.GetWalkableTerrainBlockInRadius(terrainBlockCurrent, 1))
        {
            if (t != null && t.IsWalkable)
            {
                return t;
            }
        }
        return terrainBlockCurrent;
    }
}
