/*
 * Finds slots of an owner's build components whose items should be cleared, packs each into an NTS
 * order, and runs an accepted order as a three-stage job. SearchServer walks every component of
 * one kind, and CreateJobSelectInfos builds one order per qualifying slot; the first valid order
 * wins. CreateFromNTS ends the colonist's current job and then calls ReInit, which locks the
 * component. Unlock releases that lock once the items are taken, or in FinishJob if the job ends
 * earlier. The server update takes and drops the items, while the client update advances the same
 * stages without moving any.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist takes items out of a build component and puts them down nearby: it walks to the
/// component, takes Count items from its item slot SlotIndex (BCI) into its hands, walks to the
/// target block and puts them down there. Used to clear leftovers of an artillery gun (anything
/// but its shells), decayed remains of a disposal, the yield of a deep drilling and the remains in
/// a grave. The component is locked for the colonist until it has taken the items.
/// </summary>
public class NpcJobTransportItemFromBuildComponent : CreatureJob
{
    /// <summary>
    /// Kind of component an order was made for. GetTypeOf maps a component to it and
    /// IsSlotToTakeOut switches on it. DEFAULT covers any other component, and every non-empty slot
    /// of such a component qualifies.
    /// </summary>
    public enum TYPE
    {
        DEFAULT,
        ARTILLERY,
        DISPOSAL,
        DEEPDRILLING,
        GRAVE
    }

    /// <summary>
    /// Stages run in declaration order. Both update methods test them one after another rather than
    /// with else, so a finished stage falls through to the next in the same update.
    /// </summary>
    public enum PROGESSSTATE
    {
        GO_TO_BUILDCOMPONENT,
        GO_TO_TARGET,
        FINISHED
    }

    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobTransportItemFromBuildComponent),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.DISPOSAL_TRANSPORTFROM
    };

    /// <summary>
    /// How far (in blocks) a free block to put the items down is looked for around the component.
    /// </summary>
    public const int DROP_SEARCH_RANGE = 50;

    public TYPE Type;
    public PROGESSSTATE ProgressState;
    public BuildComponent BuildComponent;
    public int SlotIndex;
    public int Count;
    public TerrainBlock TerrainBlockTarget;
    /// <summary>
    /// True from ReInit until Unlock. It stops the lock from being released twice, once after the
    /// take-out and again in FinishJob.
    /// </summary>
    private bool isLocked;

    protected void ReInit(Npc npc, NTS_NpcJobTransportItemFromBuildComponentInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        // The NTS carries the type as a byte, which is cast back here.
        Type = (TYPE)nts.Type;
        BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
        SlotIndex = nts.SlotIndex;
        Count = nts.Count;
        TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);

        // While this lock is held, CheckNTSValidServer and CreateJobSelectInfo reject the
        // component for any other colonist.
        BuildComponent.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        isLocked = true;
        ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
    }

    public override string GetDescriptionFromJob()
    {
        // Returns null, rather than reading the title, when the client copy is invalid or the
        // component is gone.
        if (IsClientInvalid || BuildComponent == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_transport_frombc"), BuildComponent.ItemBuildComponent.PSIItem.Title);
    }

    private void Unlock()
    {
        // Releases only a lock this job still holds. isLocked is cleared even when the component
        // or colonist is missing, so later calls do nothing.
        if (isLocked && BuildComponent != null && CurrentNpc != null)
        {
            BuildComponent.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
        }
        isLocked = false;
    }

    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT)
        {
            // Walks to the component and works there. Until the action reports ready, the method
            // returns and the next update tries again.
            if (UpdateNpcJobBuildComponentNpcJobServer(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO) != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            // Taking before unlocking keeps the component reserved until its slot has been
            // emptied.
            TakeOutServer();
            Unlock();
            // The path was built from the work block and the drop block, so from here the colonist
            // heads on to the drop block.
            NextTerrainPathTarget();
            ProgressState = PROGESSSTATE.GO_TO_TARGET;
        }
        if (ProgressState == PROGESSSTATE.GO_TO_TARGET)
        {
            if (UpdateNpcJobGoingToTerrainBlock() != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            // Puts down whatever the colonist carries, which is nothing if TakeOutServer found the
            // slot empty or out of range.
            CurrentNpc.NpcItemUseController.DropDownItemContainer();
            ProgressState = PROGESSSTATE.FINISHED;
        }
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
            // Reached in the same update as the drop, because the stage checks fall through.
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }

    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        if (CheckClientInvalid())
        {
            return;
        }
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT)
        {
            if (UpdateNpcJobBuildComponentNpcJobClient(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO) != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            // The client releases its copy of the lock at the same stage as the server, but takes
            // no items.
            Unlock();
            NextTerrainPathTarget();
            ProgressState = PROGESSSTATE.GO_TO_TARGET;
        }
        if (ProgressState == PROGESSSTATE.GO_TO_TARGET && UpdateNpcJobGoingToTerrainBlock() == STATUS_PROGRESSSTATE.IS_READY)
        {
            // The client only marks the stage; the FinishJobServer call is made by the server
            // update.
            ProgressState = PROGESSSTATE.FINISHED;
        }
    }

    /// <summary>
    /// Server: the items leave the slot and go into the colonist's hands.
    /// </summary>
    private void TakeOutServer()
    {
        // The slot is checked again because it may have changed since the order was made. If it is
        // out of range or empty, the colonist goes on to the drop block with empty hands.
        if (SlotIndex < 0 || SlotIndex >= BuildComponent.BCI.BCItemSlots.Count)
        {
            return;
        }
        ItemUnitResource inSlot = BuildComponent.BCI.BCItemSlots[SlotIndex].ItemUnit;
        if (inSlot.IsNullOrZero())
        {
            return;
        }
        ItemUnitResource itemUnit = inSlot;
        // Takes at most what the slot still holds. For example, Count 10 with 6 in the slot takes
        // 6.
        itemUnit.Count = Mathf.Min(Count, inSlot.Count);
        // Units that carry an object are removed through the special removal, which also receives
        // the current game time.
        if (inSlot.ReferencedObject != null)
        {
            BuildComponent.BCI.NTRemoveItemSpecialServer(SlotIndex, ref itemUnit, NTTimeManager.NTTimeGame);
        }
        else
        {
            BuildComponent.BCI.NTRemoveItemServer(SlotIndex, ref itemUnit);
        }
        // The removed unit, with its count reduced by the removal call, becomes what the colonist
        // carries.
        CurrentNpc.NpcItemUseController.ItemUnitTransport = itemUnit;
        CurrentNpc.NpcItemUseController.TryResetItemUnitTransport();
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        // The destroyed check applies only before the take-out. Once the colonist carries the
        // items, it still puts them down even if the component is gone.
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT && (BuildComponent == null || BuildComponent.BuildComponentStatusController == null || BuildComponent.BuildComponentStatusController.IsDestroyed))
        {
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        Unlock();
        // If the job ends on the way to the drop block, the carried items are put down where the
        // colonist is. Before that stage nothing is carried, and after it the items were already
        // dropped.
        if (CurrentNpc != null && ProgressState == PROGESSSTATE.GO_TO_TARGET)
        {
            CurrentNpc.NpcItemUseController.DropDownItemContainer();
        }
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobTransportItemFromBuildComponent CreateFromNTS(NTS_NpcJobTransportItemFromBuildComponentInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        // The previous job is ended first, with the finish reason sent in the NTS, and only then
        // is the new job built and set.
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobTransportItemFromBuildComponent job = new NpcJobTransportItemFromBuildComponent();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    /// <summary>
    /// Rechecks an order on the server before it runs. The colonist and component must be valid for
    /// the owner, and no other colonist may hold the component's lock. The slot must be in range
    /// and not empty, the drop block must be usable by the owner, and the path must be valid. Any
    /// failed check sets invalid and returns false.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobTransportItemFromBuildComponentInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
        TerrainBlock terrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        if (!JVF.CheckBuildComponentValid(npc, buildComponent, ref invalid, true))
        {
            return false;
        }
        // A lock held by this same colonist is accepted, so a colonist can be given an order on a
        // component it already holds.
        if (buildComponent.IsLocked() && buildComponent.GetLockedObject() != npc)
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (nts.SlotIndex < 0 || nts.SlotIndex >= buildComponent.BCI.BCItemSlots.Count || buildComponent.BCI.BCItemSlots[nts.SlotIndex].ItemUnit.IsNullOrZero())
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (!ItemCreator.IsTerrainBlockValidForItem(terrainBlockTarget, ownerID))
        {
            invalid = JVF.INVALID.ITEMCONTAINER_TERRAINBLOCK_INVALID;
            return false;
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    //
    // search (server)
    //

    public static JobSelectInfo CreateJobSelectInfoArtilleryServer(Npc npc)
    {
        return SearchServer(npc, TYPE.ARTILLERY);
    }

    public static JobSelectInfo SearchNpcJobDisposal(Npc npc)
    {
        return SearchServer(npc, TYPE.DISPOSAL);
    }

    public static JobSelectInfo SearchNpcJobDeepDrilling(Npc npc)
    {
        return SearchServer(npc, TYPE.DEEPDRILLING);
    }

    public static JobSelectInfo SearchNpcJobGrave(Npc npc)
    {
        return SearchServer(npc, TYPE.GRAVE);
    }

    /// <summary>
    /// Returns the first valid order of the first matching component in BuildingManager's list
    /// order, not the nearest one. Components of another owner, of another kind, or for which
    /// BCM.IsForbid() holds are skipped. If nothing is found, JobSelectInfo.Null() is returned.
    /// </summary>
    private static JobSelectInfo SearchServer(Npc npc, TYPE type)
    {
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || GetTypeOf(buildComponent) != type || buildComponent.BCM.IsForbid())
            {
                continue;
            }
            foreach (JobSelectInfo jobSelectInfo in CreateJobSelectInfos(npc, buildComponent))
            {
                if (jobSelectInfo.IsValid)
                {
                    return jobSelectInfo;
                }
            }
        }
        return JobSelectInfo.Null();
    }

    private static TYPE GetTypeOf(BuildComponent buildComponent)
    {
        // Checked in this order; a component that matches none of these is DEFAULT.
        if (buildComponent is BuildComponentArtillery) return TYPE.ARTILLERY;
        if (buildComponent is BuildComponentDisposal) return TYPE.DISPOSAL;
        if (buildComponent is BuildComponentDeepDrilling) return TYPE.DEEPDRILLING;
        if (buildComponent is BuildComponentGrave) return TYPE.GRAVE;
        return TYPE.DEFAULT;
    }

    /// <summary>
    /// Whether the slot's items are to be taken out: the gun's leftovers (not its ammo), fully
    /// decayed remains of a disposal, any yield of a drilling, and what lies in a grave but its buried
    /// colonist.
    /// </summary>
    private static bool IsSlotToTakeOut(BuildComponent buildComponent, TYPE type, int slotIndex)
    {
        ItemUnitResource itemUnit = buildComponent.BCI.BCItemSlots[slotIndex].ItemUnit;
        if (itemUnit.IsNullOrZero())
        {
            return false;
        }
        switch (type)
        {
            case TYPE.ARTILLERY:
                // A slot holds ammo when any AMMO fuel controller names its item's ID, and such
                // slots are kept.
                foreach (BCMFuelController fuelController in buildComponent.BCM.BCMFuelControllers)
                {
                    if (fuelController.Type == BCMFuelController.TYPE.AMMO && fuelController.ItemID == itemUnit.Item.PSIItem.ID)
                    {
                        return false;
                    }
                }
                return true;
            case TYPE.DISPOSAL:
                // Decay is read at the current game time, and a status at or below zero counts as
                // fully decayed.
                return ((BuildComponentDisposal)buildComponent).GetItemUnitDisposalAt(slotIndex, NTTimeManager.NTTimeGame).Status.StatusDecay <= 0f;
            case TYPE.GRAVE:
                // The buried colonist is the grave's LinkedNpc, and everything else in the grave's
                // slots is cleared.
                return itemUnit.ReferencedObject != ((BuildComponentGrave)buildComponent).LinkedNpc;
            // DEEPDRILLING and DEFAULT take any non-empty slot.
            default:
                return true;
        }
    }

    /// <summary>
    /// One order per slot whose items are to be taken out (unusable ones carry their reason).
    /// </summary>
    public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, BuildComponent buildComponent)
    {
        List<JobSelectInfo> result = new List<JobSelectInfo>();
        // A null component, another owner or a missing slot list yields an empty list.
        if (buildComponent == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponent.BCI.BCItemSlots == null)
        {
            return result;
        }
        TYPE type = GetTypeOf(buildComponent);
        for (int i = 0; i < buildComponent.BCI.BCItemSlots.Count; i++)
        {
            if (!IsSlotToTakeOut(buildComponent, type, i))
            {
                continue;
            }
            // Orders that turn out invalid are still added, so callers get their reason message;
            // SearchServer skips them.
            result.Add(CreateJobSelectInfo(npc, buildComponent, type, i));
        }
        return result;
    }

    private static JobSelectInfo CreateJobSelectInfo(Npc npc, BuildComponent buildComponent, TYPE type, int slotIndex)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        ItemUnitResource itemUnit = buildComponent.BCI.BCItemSlots[slotIndex].ItemUnit;
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_transport_frombc_command"), itemUnit.GetMsgString(), buildComponent.ItemBuildComponent.PSIItem.Title);

        if (buildComponent.IsLocked() && buildComponent.GetLockedObject() != npc)
        {
            // The message names the object that holds the lock.
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponent.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }
        float endRotation = -1f;
        // endRotation is filled by reference here and then stored with the path in the NTS.
        TerrainBlock terrainBlockWork = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
        if (terrainBlockWork == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        // The drop block is the first block within DROP_SEARCH_RANGE of the work block that is
        // reachable on the colonist's TPNL and that IsTerrainBlockValidForItem accepts for the
        // owner.
        TerrainBlock terrainBlockTarget = AIPathManager.GetFirstTerrainBlockWithValidFunction(terrainBlockWork, npc.NpcMoveController.TPNL, DROP_SEARCH_RANGE, ItemCreator.IsTerrainBlockValidForItem, npc.NTIdentity.OwnerID, false);
        if (terrainBlockTarget == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
        }
        // A unit that carries an object moves one at a time. Others move as much as a colonist can
        // carry; for example, 30 in the slot with GetNpcMaxCount 20 gives 20.
        int count = itemUnit.ReferencedObject != null ? 1 : Mathf.Min(itemUnit.Count, itemUnit.GetNpcMaxCount());

        // The path has exactly two points, the work block and then the drop block. The NTS stores
        // IDs so that CheckNTSValidServer and CreateFromNTS can look the objects up again.
        jobSelectInfo.NTS = new NTS_NpcJobTransportItemFromBuildComponentInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, new List<TerrainBlock>() { terrainBlockWork, terrainBlockTarget }, endRotation),
            Type = (byte)type,
            NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
            SlotIndex = slotIndex,
            Count = count,
            TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(terrainBlockTarget)
        };
        return jobSelectInfo.RetValidWithMsg(msg);
    }
}
