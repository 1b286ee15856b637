using System;
using UnityEngine;

/// <summary>
/// Job validation functions. The server runs a job request (an NTS_*Init sent by a client or made
/// by the AI) through these checks before it starts the job; the first failing check names the
/// reason in INVALID, which goes back to the client with NTS_NpcJobInvalid. Job selection on the
/// client uses some of them too, passing DEAD_INVALID when it does not care for the reason.
/// </summary>
public static class JVF
{
    public enum INVALID
    {
        NULL,
        UNKNOWN,
        CREATURE_NULL,
        WRONG_OWNER,
        NOT_NT_INIT,
        STATUSCONTROLLER_NULL,
        CREATURE_DEAD,
        CREATURE_BLOCKED,
        CREATURE_IMMOBILIZED,
        CREATURE_STATIC,
        IN_BREAKDOWN,
        IN_COMBAT_STATE,
        TARGET_ISDEAD,
        TARGET_SELF,
        INTERACTION_ACTIVE,
        INTERACT_TARGET_NULL,
        INTERACT_BLOCKED,
        INTERACT_NOT_ALLOWED,
        RELATIONSHIP_INVALID,
        PATH_INVALID,
        PATH_TPNL_INVALID,
        ITEMCONTAINER_NULL,
        ITEMCONTAINER_WRONG_ITEM,
        ITEMCONTAINER_COUNT,
        ITEMCONTAINER_FORBIDDEN,
        ITEMCONTAINER_ROTTEN,
        ITEMCONTAINER_TERRAINBLOCK_INVALID,
        BUILDCOMPONENT_NULL,
        WRONG_BUILDCOMPONENT,
        SLOT_INVALID,
        NO_TRADER,
        LOCKED,
        WRONG_JOB,
        NO_RANGE_WEAPON_EQUIPED,
        NO_AMMO,
        NOT_VISIBLE,
        NOT_IN_RANGE,
        EQUIP_AMMO_WRONG_WEAPON,
        EQUIP_AMMO_AMMO_INVALID,
        AMMO_FULL,
    }

    /// <summary>
    /// Sink for callers that pass a reason by ref but do not read it.
    /// </summary>
    public static INVALID DEAD_INVALID = INVALID.NULL;

    /// <summary>
    /// Set by the breakdown AI (and forced melee) while it picks a job for an npc in breakdown, so
    /// the breakdown itself does not make that job invalid.
    /// </summary>
    public static bool IS_IGNORE_BREAKDOWN_SERVER = false;

    /// <summary>
    /// Set while creatures made at the start of an AI group get their first jobs, before their
    /// network init count is complete.
    /// </summary>
    public static bool IS_IGNORE_NT_INIT = false;

    #region Creature

    /// <summary>
    /// The creature exists, belongs to ownerID, is initialised, alive, not blocked, not
    /// immobilized and not in breakdown; in player combat state (drafted) only jobs of a combat
    /// or move request (ntsType) are allowed. isHunt marks a job that chases its target, which a
    /// creature bound to its place cannot do.
    /// </summary>
    public static bool CheckCreatureGeneralValid(Creature creature, int ownerID, Type ntsType, ref INVALID invalid, bool isHunt = false)
    {
        if (!CheckCreatureGeneralValidIgnoreCombat(creature, ownerID, ntsType, ref invalid, isHunt))
        {
            return false;
        }
        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
        if (combatController != null && combatController.IsInCombatState && !IsJobAllowedInCombatState(ntsType))
        {
            invalid = INVALID.IN_COMBAT_STATE;
            return false;
        }
        return true;
    }

    /// <summary>
    /// CheckCreatureGeneralValid without the combat state check (for forced and automatic jobs).
    /// </summary>
    public static bool CheckCreatureGeneralValidIgnoreCombat(Creature creature, int ownerID, Type ntsType, ref INVALID invalid, bool isHunt = false)
    {
        if ((UnityEngine.Object)creature == (UnityEngine.Object)null)
        {
            invalid = INVALID.CREATURE_NULL;
            return false;
        }
        if (creature.NTIdentity.OwnerID != ownerID)
        {
            invalid = INVALID.WRONG_OWNER;
            return false;
        }
        if (!IS_IGNORE_NT_INIT && !creature.IsNTInitServer())
        {
            invalid = INVALID.NOT_NT_INIT;
            return false;
        }
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        if (statusController == null)
        {
            invalid = INVALID.STATUSCONTROLLER_NULL;
            return false;
        }
        if (statusController.IsDead())
        {
            invalid = INVALID.CREATURE_DEAD;
            return false;
        }
        if (statusController.IsBlockedAll())
        {
            invalid = INVALID.CREATURE_BLOCKED;
            return false;
        }
        if (statusController.IsImmobilized())
        {
            invalid = INVALID.CREATURE_IMMOBILIZED;
            return false;
        }
        if (!IS_IGNORE_BREAKDOWN_SERVER && statusController.IsInBreakDown())
        {
            invalid = INVALID.IN_BREAKDOWN;
            return false;
        }
        if (isHunt && creature.IsStatic())
        {
            invalid = INVALID.CREATURE_STATIC;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Jobs a drafted creature may still take: moving, fighting and reloading.
    /// </summary>
    private static bool IsJobAllowedInCombatState(Type ntsType)
    {
        return ntsType == typeof(NTS_CreatureJobGoToTerrainBlockInit)
            || ntsType == typeof(NTS_CreatureJobCombatMeleeInit)
            || ntsType == typeof(NTS_NpcJobCombatRangeInit)
            || ntsType == typeof(NTS_NpcJobEquipInit);
    }

    /// <summary>
    /// The target exists, is alive and is not the creature itself.
    /// </summary>
    public static bool CheckStatusControllerValid(Creature creature, StatusController statusControllerTarget, ref INVALID invalid)
    {
        if (StatusController.IsSCDestroyed(statusControllerTarget))
        {
            invalid = INVALID.STATUSCONTROLLER_NULL;
            return false;
        }
        if (statusControllerTarget.IsDead())
        {
            invalid = INVALID.TARGET_ISDEAD;
            return false;
        }
        if (statusControllerTarget == Creature.TryGetStatusControllerOfCreature(creature))
        {
            invalid = INVALID.TARGET_SELF;
            return false;
        }
        return true;
    }

    /// <summary>
    /// A weapon may not be turned on an npc that is in an interaction (talk, trade) - neither by
    /// the one it interacts with nor by anyone else - nor may a creature in an interaction attack.
    /// True when the attack is allowed.
    /// </summary>
    public static bool CheckNpcInteractionWeaponInvalid(Creature creature, StatusController statusControllerTarget, ref INVALID invalid)
    {
        if (statusControllerTarget == null)
        {
            return true;
        }
        Npc npcTarget = statusControllerTarget.ReferencedObject as Npc;
        if ((UnityEngine.Object)npcTarget != (UnityEngine.Object)null && npcTarget.NpcInteractController.IsLocked())
        {
            invalid = INVALID.INTERACTION_ACTIVE;
            return false;
        }
        Npc npc = creature as Npc;
        if ((UnityEngine.Object)npc != (UnityEngine.Object)null && npc.NpcInteractController.IsLocked())
        {
            invalid = INVALID.INTERACTION_ACTIVE;
            return false;
        }
        return true;
    }

    #endregion Creature

    #region Path

    /// <summary>
    /// The path's start and every target block exist, are part of the navigation grid and may be
    /// entered with the mover's path layers (tpnl).
    /// </summary>
    public static bool CheckNTSPathNavigatorInitValid(NTS_PathNavigatorInit nts, uint tpnl, ref INVALID invalid)
    {
        TerrainBlock terrainBlockStart = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockStart);
        if (terrainBlockStart == null)
        {
            invalid = INVALID.PATH_INVALID;
            return false;
        }
        if (nts.TerrainBlocksEnd == null || nts.TerrainBlocksEnd.Length == 0 || nts.TargetsReached > nts.TerrainBlocksEnd.Length)
        {
            invalid = INVALID.PATH_INVALID;
            return false;
        }
        for (int i = 0; i < nts.TerrainBlocksEnd.Length; i++)
        {
            TerrainBlock terrainBlockEnd = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlocksEnd[i]);
            if (terrainBlockEnd == null || terrainBlockEnd.TerrainNavLevel == null)
            {
                invalid = INVALID.PATH_INVALID;
                return false;
            }
            if ((terrainBlockEnd.TerrainNavLevel.TPNL & tpnl) == 0)
            {
                invalid = INVALID.PATH_TPNL_INVALID;
                return false;
            }
        }
        return true;
    }

    #endregion Path

    #region Items

    /// <summary>
    /// The item container belongs to the creature's owner.
    /// </summary>
    public static bool CheckOwner(Creature creature, ItemContainer itemContainer, ref INVALID invalid)
    {
        if ((UnityEngine.Object)itemContainer == (UnityEngine.Object)null)
        {
            invalid = INVALID.ITEMCONTAINER_NULL;
            return false;
        }
        if (itemContainer.NTIdentity.OwnerID != creature.NTIdentity.OwnerID)
        {
            invalid = INVALID.WRONG_OWNER;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Every listed item container exists and holds the requested item, none is locked by someone
    /// else or forbidden (unless the request ignores that), together they hold RemoveCount, and -
    /// if isCheckOwner - they belong to the creature's owner.
    /// </summary>
    public static bool CheckNTSItemContainerCollectorValid(Creature creature, NTS_ItemContainerCollector nts, ref INVALID invalid, bool isCheckOwner)
    {
        if (nts.NTIdentidyIDs == null || nts.NTIdentidyIDs.Length == 0)
        {
            invalid = INVALID.ITEMCONTAINER_NULL;
            return false;
        }
        int count = 0;
        for (int i = 0; i < nts.NTIdentidyIDs.Length; i++)
        {
            ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyIDs[i]);
            if ((UnityEngine.Object)itemContainer == (UnityEngine.Object)null || itemContainer.ItemSlot == null || itemContainer.ItemSlot.ItemUnit.IsNull())
            {
                invalid = INVALID.ITEMCONTAINER_NULL;
                return false;
            }
            if (itemContainer.ItemSlot.ItemUnit.Item.PSIItem.ID != nts.ItemID)
            {
                invalid = INVALID.ITEMCONTAINER_WRONG_ITEM;
                return false;
            }
            if (isCheckOwner && !CheckOwner(creature, itemContainer, ref invalid))
            {
                return false;
            }
            if (itemContainer.IsLocked() && itemContainer.GetLockedObject() != (object)creature)
            {
                invalid = INVALID.LOCKED;
                return false;
            }
            if (!nts.IsIgnoreForbid && itemContainer.IsNotTransportableForbidden())
            {
                invalid = INVALID.ITEMCONTAINER_FORBIDDEN;
                return false;
            }
            count += itemContainer.ItemSlot.ItemUnit.Count;
        }
        if (count < nts.RemoveCount)
        {
            invalid = INVALID.ITEMCONTAINER_COUNT;
            return false;
        }
        return true;
    }

    /// <summary>
    /// CheckNTSItemContainerCollectorValid with owner check, and no container may be rotting.
    /// </summary>
    public static bool CheckNTSItemContainerCollectorValidConsumable(Creature creature, NTS_ItemContainerCollector nts, ref INVALID invalid)
    {
        if (!CheckNTSItemContainerCollectorValid(creature, nts, ref invalid, true))
        {
            return false;
        }
        for (int i = 0; i < nts.NTIdentidyIDs.Length; i++)
        {
            ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyIDs[i]);
            if (itemContainer.IsDecomposing())
            {
                invalid = INVALID.ITEMCONTAINER_ROTTEN;
                return false;
            }
        }
        return true;
    }

    #endregion Items

    #region BuildComponents

    /// <summary>
    /// The build component exists and - if isCheckOwner - belongs to the creature's owner.
    /// </summary>
    public static bool CheckBuildComponentValid(Creature creature, BuildComponentBase buildComponent, ref INVALID invalid, bool isCheckOwner)
    {
        if ((UnityEngine.Object)buildComponent == (UnityEngine.Object)null || BMF.IsBCDestroyed(buildComponent))
        {
            invalid = INVALID.BUILDCOMPONENT_NULL;
            return false;
        }
        if (isCheckOwner && buildComponent.NTIdentity.OwnerID != creature.NTIdentity.OwnerID)
        {
            invalid = INVALID.WRONG_OWNER;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The table exists, belongs to the creature's owner, has the seat slotIndex and the seat is
    /// free or already the creature's.
    /// </summary>
    public static bool CheckBuildComponentTableValid(Creature creature, BuildComponent buildComponent, int slotIndex, ref INVALID invalid)
    {
        if (!CheckBuildComponentValid(creature, buildComponent, ref invalid, true))
        {
            return false;
        }
        // Only a table has seats.
        BuildComponentTable buildComponentTable = buildComponent as BuildComponentTable;
        if (buildComponentTable == null || buildComponentTable.TableSlotController == null)
        {
            invalid = INVALID.WRONG_BUILDCOMPONENT;
            return false;
        }
        if (slotIndex < 0 || slotIndex >= buildComponentTable.TableSlotController.TableNpcSlots.Count)
        {
            invalid = INVALID.SLOT_INVALID;
            return false;
        }
        TProgressLock seatLock = buildComponentTable.TableSlotController.TableNpcSlots[slotIndex].ProgressLockInNpcProgress;
        if (seatLock.IsLocked() && seatLock.GetReferencedObject() != (object)creature)
        {
            invalid = INVALID.LOCKED;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The market table exists and - if isCheckLock - no other trader stands at it.
    /// </summary>
    public static bool CheckBuildComponentInteractionMarketTableTraderValid(Npc npc, BuildComponent buildComponent, ref INVALID invalid, bool isCheckLock)
    {
        BuildComponentInteraction table = GetMarketTable(buildComponent, ref invalid);
        if (table == null)
        {
            return false;
        }
        if (isCheckLock && table.TProgressLockInteractionTrader.IsLocked() && table.TProgressLockInteractionTrader.GetReferencedObject() != (object)npc)
        {
            invalid = INVALID.LOCKED;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The market table exists, a trader stands at it, and - if isCheckLock - no other visitor
    /// is trading there.
    /// </summary>
    public static bool CheckBuildComponentInteractionMarketTableYouValid(Npc npc, BuildComponent buildComponent, ref INVALID invalid, bool isCheckLock)
    {
        BuildComponentInteraction table = GetMarketTable(buildComponent, ref invalid);
        if (table == null)
        {
            return false;
        }
        if (!table.TProgressLockInteractionTrader.IsLocked())
        {
            invalid = INVALID.NO_TRADER;
            return false;
        }
        if (isCheckLock && table.TProgressLockInteractionYou.IsLocked() && table.TProgressLockInteractionYou.GetReferencedObject() != (object)npc)
        {
            invalid = INVALID.LOCKED;
            return false;
        }
        return true;
    }

    private static BuildComponentInteraction GetMarketTable(BuildComponent buildComponent, ref INVALID invalid)
    {
        if ((UnityEngine.Object)buildComponent == (UnityEngine.Object)null || BMF.IsBCDestroyed(buildComponent))
        {
            invalid = INVALID.BUILDCOMPONENT_NULL;
            return null;
        }
        BuildComponentInteraction table = buildComponent as BuildComponentInteraction;
        if ((UnityEngine.Object)table == (UnityEngine.Object)null)
        {
            invalid = INVALID.WRONG_BUILDCOMPONENT;
            return null;
        }
        return table;
    }

    #endregion BuildComponents

    #region Interaction

    /// <summary>
    /// Both npcs can interact, the target allows the npc's owner (unless forced), is alive, and
    /// no one else holds the target's interaction.
    /// </summary>
    public static bool CheckNpcInteractValid(Npc npcInteract, Npc npc, bool isInteract, bool isInteractor, bool isForced, ref INVALID invalid)
    {
        if ((UnityEngine.Object)npcInteract == (UnityEngine.Object)null)
        {
            invalid = INVALID.INTERACT_TARGET_NULL;
            return false;
        }
        if (npc.IsInteractionBlocked() || npcInteract.IsInteractionBlocked())
        {
            invalid = INVALID.INTERACT_BLOCKED;
            return false;
        }
        if (!isForced && isInteractor && !npcInteract.NpcInteractController.IsInteractionAllowed(npc.NTIdentity.OwnerID))
        {
            invalid = INVALID.INTERACT_NOT_ALLOWED;
            return false;
        }
        CreatureStatusController statusControllerInteract = Creature.TryGetStatusControllerOfCreature(npcInteract);
        if (statusControllerInteract == null || statusControllerInteract.IsDead() || statusControllerInteract.IsBlockedAll())
        {
            invalid = INVALID.TARGET_ISDEAD;
            return false;
        }
        // Once the interaction runs (isInteract) the target is locked by this npc itself.
        if (npcInteract.NpcInteractController.IsLocked() && npcInteract.NpcInteractController.GetLockObject() != (object)npc)
        {
            invalid = INVALID.LOCKED;
            return false;
        }
        return true;
    }

    /// <summary>
    /// CheckNpcInteractValid, and for a relationship request that is not forced: the partnership
    /// is allowed and neither npc is in a break-up.
    /// </summary>
    public static bool CheckNpcInteractRelationShipValid(Npc npcInteract, Npc npc, bool isInteract, bool isInteractor, bool isForced, CreatureJobInteract.SUB_TYPE subType, ref INVALID invalid)
    {
        if (!CheckNpcInteractValid(npcInteract, npc, isInteract, isInteractor, isForced, ref invalid))
        {
            return false;
        }
        if (isForced)
        {
            return true;
        }
        if (subType == CreatureJobInteract.SUB_TYPE.RS_PARTNER && !AIRelationShipManager.IsReleationShipPartnerAllowed(npc, npcInteract))
        {
            invalid = INVALID.RELATIONSHIP_INVALID;
            return false;
        }
        if (subType != CreatureJobInteract.SUB_TYPE.RS_BREAKUP && (AIRelationShipManager.IsNpcInBreakUp(npc) || AIRelationShipManager.IsNpcInBreakUp(npcInteract)))
        {
            invalid = INVALID.RELATIONSHIP_INVALID;
            return false;
        }
        return true;
    }

    #endregion Interaction
}
