/*
 * Runs a colonist's delivery job to a build component as a state machine that the server and the
 * clients both advance: collect items through an ItemContainerCollector, walk to the component,
 * then act on it. Only the server changes the component's contents, in PutInServer; clients only
 * move their state to FINISHED. Jobs come from server searches (fuel modules, reactor rods,
 * space-program refuel slots) or from player orders. Each is built into a JobSelectInfo whose NTS
 * is checked by CheckNTSValidServer and turned into a job by CreateFromNTS. ReInit locks both the
 * collector and the target and FinishJob unlocks both, dropping what the colonist carries when the
 * job did not finish or was a rod removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist fills a build component: it collects the items of its collector, walks to the
/// component and puts them in. FUEL fills a fuel module (BCM.BCMFuelControllers[FuelIndex]) up to
/// its fill count; SPACEPROGRAM delivers thruster fuel or supplies into a refuel slot of a space
/// program (SPRefuelInfoAll.BCIB); FUELROD and FUELROD_RADIOACTIVE put a fuel rod into an empty
/// rod slot of a reactor (BCI slot FuelIndex); FUELROD_REMOVE takes a spent rod out of such a slot
/// and puts it down beside the reactor. The fuel module, refuel slot or rod slot is locked for the
/// colonist while it runs.
/// </summary>
public class NpcJobTransportFuelToBuildComponent : CreatureJob
{
    /// <summary>
    /// The value travels as a byte in the NTS (cast in CreateNTS and ReInit), so the member order
    /// is what each machine reads back.
    /// </summary>
    public enum TYPE
    {
        FUEL,
        SPACEPROGRAM,
        FUELROD,
        FUELROD_RADIOACTIVE,
        FUELROD_REMOVE
    }

    /// <summary>
    /// FUELROD_REMOVE skips ITEMCONTAINER_COLLECTOR and starts at GO_TO_BUILDCOMPONENT.
    /// </summary>
    public enum PROGESSSTATE
    {
        ITEMCONTAINER_COLLECTOR,
        GO_TO_BUILDCOMPONENT,
        FINISHED
    }

    /// <summary>
    /// JobInfo objects are created lazily by GetJobInfo, one per TYPE. Each later call with the
    /// same type returns that same object.
    /// </summary>
    private static readonly Dictionary<TYPE, JobInfo> jobInfos = new Dictionary<TYPE, JobInfo>();

    public static JobInfo GetJobInfo(TYPE type)
    {
        JobInfo jobInfo;
        if (!jobInfos.TryGetValue(type, out jobInfo))
        {
            jobInfo = new JobInfo
            {
                TypeJob = typeof(NpcJobTransportFuelToBuildComponent),
                NpcJobIconType = GetIconType(type)
            };
            jobInfos[type] = jobInfo;
        }
        return jobInfo;
    }

    /// <summary>
    /// FUEL, and any value not listed, falls to the default REFUEL icon.
    /// </summary>
    private static NpcJobManager.NPCJOB_ICONTYPE GetIconType(TYPE type)
    {
        switch (type)
        {
            case TYPE.FUELROD: return NpcJobManager.NPCJOB_ICONTYPE.FUELROD_INSTALL;
            case TYPE.FUELROD_RADIOACTIVE: return NpcJobManager.NPCJOB_ICONTYPE.FUELROD_R_INSTALL;
            case TYPE.FUELROD_REMOVE: return NpcJobManager.NPCJOB_ICONTYPE.FUELROD_REMOVE;
            case TYPE.SPACEPROGRAM: return NpcJobManager.NPCJOB_ICONTYPE.CARRIER;
            default: return NpcJobManager.NPCJOB_ICONTYPE.REFUEL;
        }
    }

    public TYPE Type;
    public PROGESSSTATE ProgressState;
    public ItemContainerCollector ItemContainerCollector;
    public BuildComponent BuildComponent;
    /// <summary>
    /// The meaning depends on Type: the index into BCM.BCMFuelControllers for FUEL, the BCIB slot
    /// for SPACEPROGRAM, and the BCI item slot for the rod types.
    /// </summary>
    public int FuelIndex;

    private static readonly List<JobSelectInfo> jobSelectInfos = new List<JobSelectInfo>();

    protected void ReInit(Npc npc, NTS_NpcJobTransportFuelToBuildComponentInit nts)
    {
        // Type is set before the base ReInit because that call needs the JobInfo for this type.
        Type = (TYPE)nts.Type;
        base.ReInit(npc, GetJobInfo(Type));
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
        FuelIndex = nts.FuelIndex;
        // For FUELROD_REMOVE, the NTS holds the collector made by the empty ItemContainerCollector
        // constructor, since nothing is collected.
        ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);

        ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        SetTargetLocked(BuildComponent, Type, FuelIndex, CurrentNpc, true);

        // The collector sub-state is reset to its first step even for rod removal, which never
        // uses it.
        ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
        ProgressState = Type == TYPE.FUELROD_REMOVE ? PROGESSSTATE.GO_TO_BUILDCOMPONENT : PROGESSSTATE.ITEMCONTAINER_COLLECTOR;
    }

    /// <summary>
    /// The refuel slot of a space program or the rod slot of a reactor is held by one colonist at a
    /// time; fuel modules are held through the component's lock.
    /// </summary>
    private static void SetTargetLocked(BuildComponent buildComponent, TYPE type, int fuelIndex, Creature creature, bool isLock)
    {
        // The null guard lets FinishJob call this even when the component could not be resolved.
        if (buildComponent == null || creature == null)
        {
            return;
        }
        int ownerID = creature.NTIdentity.OwnerID;
        BuildComponentSpaceProgram buildComponentSpaceProgram = buildComponent as BuildComponentSpaceProgram;
        // A space-program delivery locks only its own refuel slot, so several colonists can fill
        // different slots of one program. Every other type, and a program without refuel info,
        // locks the whole component.
        if (type == TYPE.SPACEPROGRAM && buildComponentSpaceProgram != null && buildComponentSpaceProgram.SPRefuelInfoAll != null)
        {
            buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.SetLockedAtSlot(fuelIndex, creature, isLock, ownerID);
            return;
        }
        buildComponent.SetLockedNT(creature, isLock, ownerID);
    }

    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid || BuildComponent == null)
        {
            return null;
        }
        // Rod removal collects nothing, so its text leaves out the collector's message.
        if (Type == TYPE.FUELROD_REMOVE)
        {
            return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_fuelrod_remove"), BuildComponent.ItemBuildComponent.PSIItem.Title);
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_refuel"), ItemContainerCollector.GetMsgStr(), BuildComponent.ItemBuildComponent.PSIItem.Title);
    }

    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            // IS_INVALID stops this update. IS_READY moves straight on, so walking starts in the
            // same update.
            STATUS_PROGRESSSTATE status = UpdateNpcJobItemContainerCollectorServer(ItemContainerCollector, false);
            if (status == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (status == STATUS_PROGRESSSTATE.IS_READY)
            {
                ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
            }
        }
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT)
        {
            // The walk-and-act step returns until it reports IS_READY. Then the put-in happens and
            // the job finishes within this same call.
            if (UpdateNpcJobBuildComponentNpcJobServer(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO) != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            PutInServer();
            ProgressState = PROGESSSTATE.FINISHED;
        }
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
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
        if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            STATUS_PROGRESSSTATE status = UpdateNpcJobItemContainerCollectorClient(ItemContainerCollector, false);
            if (status == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (status == STATUS_PROGRESSSTATE.IS_READY)
            {
                ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
            }
        }
        // On the client, reaching IS_READY only sets FINISHED; the server's FinishJobServer is
        // what ends the job.
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT && UpdateNpcJobBuildComponentNpcJobClient(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO) == STATUS_PROGRESSSTATE.IS_READY)
        {
            ProgressState = PROGESSSTATE.FINISHED;
        }
    }

    /// <summary>
    /// Server: the carried unit goes into the fuel module, the refuel slot or the rod slot; a spent
    /// rod is taken out into the colonist's hands and put down.
    /// </summary>
    private void PutInServer()
    {
        // The carried unit is read before the branch; rod removal ignores it.
        ItemUnitResource itemUnit = CurrentNpc.NpcItemUseController.ItemUnitTransport;
        if (Type == TYPE.FUELROD_REMOVE)
        {
            // When the index is out of range or the slot is empty, the colonist ends with nothing
            // new carried, and the job still finishes.
            if (FuelIndex >= 0 && FuelIndex < BuildComponent.BCI.BCItemSlots.Count && !BuildComponent.BCI.BCItemSlots[FuelIndex].ItemUnit.IsNullOrZero())
            {
                ItemUnitResource rod = BuildComponent.BCI.BCItemSlots[FuelIndex].ItemUnit;
                // The item is removed by ref, and whatever rod holds afterwards is what the
                // colonist then carries.
                BuildComponent.BCI.NTRemoveItemServer(FuelIndex, ref rod);
                // The rod goes into the colonist's hands; FinishJob puts it down beside the reactor.
                CurrentNpc.NpcItemUseController.ItemUnitTransport = rod;
            }
            return;
        }
        // With empty hands nothing is put in and Clear is not called.
        if (itemUnit.IsNullOrZero())
        {
            return;
        }
        if (Type == TYPE.FUEL)
        {
            if (FuelIndex >= 0 && FuelIndex < BuildComponent.BCM.BCMFuelControllers.Count)
            {
                BCMFuelController fuelController = BuildComponent.BCM.BCMFuelControllers[FuelIndex];
                // The count is capped at MaxCount. For example, 7.5 plus a carried 5 with a
                // MaxCount of 10 gives 10.
                fuelController.CurrentCount = Mathf.Min(fuelController.CurrentCount + itemUnit.Count, fuelController.MaxCount);
                // Notifies the component that this fuel module's count changed.
                BuildComponent.OnBCMFuelChangeAction(fuelController);
            }
        }
        else if (Type == TYPE.SPACEPROGRAM)
        {
            BuildComponentSpaceProgram buildComponentSpaceProgram = BuildComponent as BuildComponentSpaceProgram;
            if (buildComponentSpaceProgram != null)
            {
                // Adds the carried count to refuel slot FuelIndex, then recomputes the program's
                // item progress.
                buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.AddCountToBuildComponentItemUseInfo(itemUnit, FuelIndex);
                buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.RecalculateItemProgress();
            }
        }
        else
        {
            // Rod types put the carried rod into BCI item slot FuelIndex.
            BuildComponent.BCI.NTAddItemServer(FuelIndex, ref itemUnit);
        }
        // Hands are emptied after a put-in, so the finished job has nothing left for FinishJob to
        // drop.
        CurrentNpc.NpcItemUseController.Clear();
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        if (BuildComponent == null || BuildComponent.BuildComponentStatusController == null || BuildComponent.BuildComponentStatusController.IsDestroyed)
        {
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        }
        // The collector is only checked while collecting. A true result here means its containers
        // are gone, and the job ends.
        if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR && ItemContainerCollector.CheckServerAlreadyValid())
        {
            return JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        if (CurrentNpc != null)
        {
            ItemContainerCollector.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
            SetTargetLocked(BuildComponent, Type, FuelIndex, CurrentNpc, false);
            // Any early end drops the items carried so far. Rod removal drops even when finished,
            // because that is how the removed rod is put down beside the reactor.
            if (npcJobFinishReason != JOB_FINISHREASON_FINISHED || Type == TYPE.FUELROD_REMOVE)
            {
                CurrentNpc.NpcItemUseController.DropDownItemContainer();
            }
        }
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobTransportFuelToBuildComponent CreateFromNTS(NTS_NpcJobTransportFuelToBuildComponentInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        // Any current job is first ended with the finish reason carried in the NTS, and then the
        // new job is set.
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobTransportFuelToBuildComponent job = new NpcJobTransportFuelToBuildComponent();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    /// <summary>
    /// This is the server's check of received init data for an owner. The checks run in order:
    /// creature, component, target lock, collector (skipped for rod removal) and path. Only the
    /// lock failure sets invalid to UNKNOWN here; the others set it through JVF.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobTransportFuelToBuildComponentInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
        TYPE type = (TYPE)nts.Type;

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        if (!JVF.CheckBuildComponentValid(npc, buildComponent, ref invalid, true))
        {
            return false;
        }
        // The lock is checked against the index sent in the NTS, so a slot or component held by
        // another colonist is refused.
        if (!IsTargetFree(buildComponent, type, nts.FuelIndex, npc))
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (type != TYPE.FUELROD_REMOVE && !JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, true))
        {
            return false;
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// For a space program, an index outside its refuel slots counts as not free; otherwise the
    /// slot must be unlocked or held by this colonist. All other cases test the whole component's
    /// lock the same way.
    /// </summary>
    private static bool IsTargetFree(BuildComponent buildComponent, TYPE type, int fuelIndex, Npc npc)
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram = buildComponent as BuildComponentSpaceProgram;
        if (type == TYPE.SPACEPROGRAM && buildComponentSpaceProgram != null)
        {
            List<BCIBSlot> slots = buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.BCIBSlots;
            if (fuelIndex < 0 || fuelIndex >= slots.Count)
            {
                return false;
            }
            return !slots[fuelIndex].ProgressLock.IsLocked() || slots[fuelIndex].ProgressLock.GetReferencedObject() == npc;
        }
        return !buildComponent.IsLocked() || buildComponent.GetLockedObject() == npc;
    }

    //
    // search (server)
    //

    /// <summary>
    /// Refuels the first fuel module of the owner's components that is at or under its refuel
    /// limit, nearest component first.
    /// </summary>
    public static JobSelectInfo SearchNpcJobServer(Npc npc)
    {
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            // Components of other owners and those without fuel modules are skipped; the first
            // valid result in list order wins.
            if (buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponent.BCM.BCMFuelControllers.Count == 0)
            {
                continue;
            }
            // The refuel limit is honoured here, so a search only refills modules at or below
            // their limit.
            JobSelectInfo jobSelectInfo = CreateJobSelectInfoServer(npc, buildComponent, false);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
        }
        return JobSelectInfo.Null();
    }

    /// <summary>
    /// Fuel for the first fuel module of the component that needs it: below its refuel limit, or
    /// (isIgnoreRefuelLimit) not full.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoServer(Npc npc, BuildComponent buildComponent, bool isIgnoreRefuelLimit)
    {
        List<BCMFuelController> fuelControllers = buildComponent.BCM.BCMFuelControllers;
        // The first module whose result is valid wins. Modules that are forbidden, in use,
        // unreachable or lack items are passed over.
        for (int i = 0; i < fuelControllers.Count; i++)
        {
            JobSelectInfo jobSelectInfo = CreateJobSelectInfoFuel(npc, buildComponent, i, isIgnoreRefuelLimit);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
        }
        return JobSelectInfo.Null();
    }

    /// <summary>
    /// The player's refuel orders at a component: one per fuel module (unusable ones carry their
    /// reason), none for a full module.
    /// </summary>
    public static List<JobSelectInfo> CreateJobSelectInfosClient(Npc npc, BuildComponent buildComponent, bool isIgnoreRefuelLimit)
    {
        // Each module is checked with the refuel limit ignored, so every module that is not full
        // gets an entry. Only RetNull results are dropped; invalid ones stay so their reason can
        // be shown.
        List<JobSelectInfo> result = new List<JobSelectInfo>();
        for (int i = 0; i < buildComponent.BCM.BCMFuelControllers.Count; i++)
        {
            JobSelectInfo jobSelectInfo = CreateJobSelectInfoFuel(npc, buildComponent, i, true);
            if (!jobSelectInfo.IsNull)
            {
                result.Add(jobSelectInfo);
            }
        }
        return result;
    }

    private static JobSelectInfo CreateJobSelectInfoFuel(Npc npc, BuildComponent buildComponent, int fuelIndex, bool isIgnoreRefuelLimit)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(TYPE.FUEL));
        if (buildComponent == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return jobSelectInfo.RetNull();
        }
        BCMFuelController fuelController = buildComponent.BCM.BCMFuelControllers[fuelIndex];
        // Missing uses the rounded-up current count. For example, a MaxFillCount of 10 and a
        // CurrentCount of 6.2 give 10 − 7 = 3. With a RefuelLimitCount of 4, that module yields no
        // search job because 6.2 is above the limit.
        int missing = fuelController.MaxFillCount - (int)Math.Ceiling(fuelController.CurrentCount);
        if (missing <= 0 || (!isIgnoreRefuelLimit && fuelController.CurrentCount > fuelController.RefuelLimitCount))
        {
            return jobSelectInfo.RetNull();
        }
        // An unknown ID or an item that is not an ItemResource gives no order.
        ItemResource item = ItemDataBase.GetItemByID(fuelController.ItemID) as ItemResource;
        if (item == null)
        {
            return jobSelectInfo.RetNull();
        }
        // The missing amount becomes the count the collector tries to gather.
        return CreateJobSelectInfoCollect(npc, buildComponent, TYPE.FUEL, fuelIndex, item, missing, jobSelectInfo);
    }

    /// <summary>
    /// Finds the items for the target, checks the component and the way, and fills the NTS.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoCollect(Npc npc, BuildComponent buildComponent, TYPE type, int fuelIndex, ItemResource item, int count, JobSelectInfo jobSelectInfo)
    {
        // The checks run in order: forbidden, target lock, work block, then items. Each failure
        // appends its reason to the same order text.
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_refuel_command"), item.PSIItem.Title, buildComponent.ItemBuildComponent.PSIItem.Title);

        if (buildComponent.BCM.IsForbid())
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
        }
        if (!IsTargetFree(buildComponent, type, fuelIndex, npc))
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponent.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }
        // endRotation is filled by ref together with the work block, and both go into the NTS
        // path.
        float endRotation = -1f;
        TerrainBlock terrainBlockWork = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
        if (terrainBlockWork == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        // The collector is searched from the colonist's current block on its path network, for up
        // to count units of the item owned by the same owner. A null result means no items were
        // found.
        ItemContainerCollector itemContainerCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(
            npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, item, npc.NTIdentity.OwnerID, false, ItemContainerManager.ICValidFunctionAll, count);
        if (itemContainerCollector == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
        }
        // The NTS path runs through the collector's item stops and then to the work block.
        jobSelectInfo.NTS = CreateNTS(npc, type, itemContainerCollector, buildComponent, fuelIndex, terrainBlockWork, endRotation);
        return jobSelectInfo.RetValidWithMsg(msg);
    }

    /// <summary>
    /// A rod for the first enabled, empty rod slot of the owner's reactors.
    /// </summary>
    public static JobSelectInfo SearchNpcJobFuelRodServer(Npc npc)
    {
        // For each reactor, removal is tried before insertion, so a rod due out is taken first.
        // Insertion runs with isServer true, so only enabled slots are filled.
        foreach (BuildComponentReactorComponent reactor in MainManager.BuildingManager.BuildComponentsReactorComponent)
        {
            if (reactor.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
            {
                continue;
            }
            JobSelectInfo jobSelectInfo = CreateJobSelectInfoReactorRemove(npc, reactor);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
            jobSelectInfo = CreateJobSelectInfoReactor(npc, reactor, true);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
        }
        return JobSelectInfo.Null();
    }

    public static JobSelectInfo CreateJobSelectInfoReactor(Npc npc, BuildComponent buildComponent, bool isServer)
    {
        return CreateJobSelectInfoFuelRod(npc, buildComponent, TYPE.FUELROD, isServer);
    }

    public static JobSelectInfo CreateJobSelectInfoReactorRadioactive(Npc npc, BuildComponent buildComponent, bool isServer)
    {
        return CreateJobSelectInfoFuelRod(npc, buildComponent, TYPE.FUELROD_RADIOACTIVE, isServer);
    }

    /// <summary>
    /// A rod into the first enabled empty rod slot: FUELROD takes a fresh rod, FUELROD_RADIOACTIVE
    /// a rod that was used before (its fuel share Status2 below full). On the server only enabled
    /// slots count; the player may fill any empty slot.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoFuelRod(Npc npc, BuildComponent buildComponent, TYPE type, bool isServer)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(type));
        // Anything that is not a reactor, or a reactor of another owner, gives no order.
        if (!(buildComponent is BuildComponentReactorComponent) || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return jobSelectInfo.RetNull();
        }
        int slotIndex = -1;
        List<BCItemSlot> slots = buildComponent.BCI.BCItemSlots;
        for (int i = 0; i < slots.Count; i++)
        {
            // When FuelRodsEnabled is shorter than the slot list, the extra slots count as
            // disabled.
            bool isEnabled = i < buildComponent.BCM.FuelRodsEnabled.Length && buildComponent.BCM.FuelRodsEnabled[i];
            if (slots[i].ItemUnit.IsNullOrZero() && (isEnabled || !isServer))
            {
                slotIndex = i;
                break;
            }
        }
        if (slotIndex == -1)
        {
            return jobSelectInfo.RetNull();
        }
        // All resource items flagged as fuel rods are gathered, and containers holding any of them
        // are listed.
        List<Item> rods = new List<Item>();
        foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemResource)))
        {
            if (((ItemResource)item).PSIResourceSecond.IsFuelRod)
            {
                rods.Add(item);
            }
        }
        bool isRadioactive = type == TYPE.FUELROD_RADIOACTIVE;
        List<ItemContainer> itemContainers = MainManager.ItemContainerManager.CreateSortedItemContainerListOfItemsIC(
            npc.NpcMoveController.GetCurrentTerrainBlock(), rods, npc.NTIdentity.OwnerID, ItemContainerManager.ICValidFunctionAll);
        foreach (ItemContainer itemContainer in itemContainers)
        {
            // Status2 below 1 marks a rod as used. For example, a rod at 0.4 is only taken by
            // FUELROD_RADIOACTIVE, and a rod at 1 only by FUELROD. Locked containers are skipped.
            bool isUsed = itemContainer.ItemSlot.ItemUnit.Status.Status2 < 1f;
            if (isUsed != isRadioactive || itemContainer.IsLocked())
            {
                continue;
            }
            // One unit is collected from this container; the first container that gives a valid
            // order wins.
            jobSelectInfo = CreateJobSelectInfoWithContainer(npc, buildComponent, type, slotIndex, new ItemContainerCollector(itemContainer, 1), jobSelectInfo);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
        }
        // This is reached when no container fits, or when every attempt failed a component or path
        // check. In both cases it returns the no-item reason in place of any earlier one.
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_fuelrod_command"), buildComponent.ItemBuildComponent.PSIItem.Title);
        return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
    }

    /// <summary>
    /// The shared tail for rod orders. Rod types are locked through the whole component (see
    /// SetTargetLocked), so that lock is what is checked here.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoWithContainer(Npc npc, BuildComponent buildComponent, TYPE type, int slotIndex, ItemContainerCollector itemContainerCollector, JobSelectInfo jobSelectInfo)
    {
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_fuelrod_command"), buildComponent.ItemBuildComponent.PSIItem.Title);
        if (buildComponent.IsLocked() && buildComponent.GetLockedObject() != npc)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponent.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }
        float endRotation = -1f;
        TerrainBlock terrainBlockWork = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
        if (terrainBlockWork == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        jobSelectInfo.NTS = CreateNTS(npc, type, itemContainerCollector, buildComponent, slotIndex, terrainBlockWork, endRotation);
        return jobSelectInfo.RetValidWithMsg(msg);
    }

    /// <summary>
    /// Takes out the first rod that is spent (no fuel share left) or whose slot was disabled.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoReactorRemove(Npc npc, BuildComponent buildComponent)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(TYPE.FUELROD_REMOVE));
        if (!(buildComponent is BuildComponentReactorComponent) || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return jobSelectInfo.RetNull();
        }
        List<BCItemSlot> slots = buildComponent.BCI.BCItemSlots;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].ItemUnit.IsNullOrZero())
            {
                continue;
            }
            // A missing limit entry counts as 0. An enabled slot keeps its rod while Status2 is
            // above its limit; for example, with a limit of 0.1, a rod at 0.05 is taken out. A
            // disabled slot has its rod taken out whatever its Status2.
            bool isEnabled = i < buildComponent.BCM.FuelRodsEnabled.Length && buildComponent.BCM.FuelRodsEnabled[i];
            float limit = i < buildComponent.BCM.FuelRodRefuelLimits.Length ? buildComponent.BCM.FuelRodRefuelLimits[i] : 0f;
            if (isEnabled && slots[i].ItemUnit.Status.Status2 > limit)
            {
                continue;
            }
            // Rod removal collects nothing, so an empty collector is passed along with slot i.
            return CreateJobSelectInfoWithContainer(npc, buildComponent, TYPE.FUELROD_REMOVE, i, new ItemContainerCollector(), jobSelectInfo);
        }
        return jobSelectInfo.RetNull();
    }

    //
    // space program
    //

    /// <summary>
    /// Thruster fuel and supplies for the first refuel slot still missing items of the owner's
    /// space programs.
    /// </summary>
    public static JobSelectInfo SearchNpcJobSpaceProgramServer(Npc npc)
    {
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (!(buildComponent is BuildComponentSpaceProgram) || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
            {
                continue;
            }
            // Every slot entry of every program is tried, and the first valid one is returned.
            foreach (JobSelectInfo jobSelectInfo in CreateJobSelectInfosSpaceProgram(npc, buildComponent))
            {
                if (jobSelectInfo.IsValid)
                {
                    return jobSelectInfo;
                }
            }
        }
        return JobSelectInfo.Null();
    }

    /// <summary>
    /// One order per refuel slot of a space program that still misses items and is not taken.
    /// </summary>
    public static List<JobSelectInfo> CreateJobSelectInfosSpaceProgram(Npc npc, BuildComponent buildComponent)
    {
        List<JobSelectInfo> result = new List<JobSelectInfo>();
        BuildComponentSpaceProgram buildComponentSpaceProgram = buildComponent as BuildComponentSpaceProgram;
        // Returns an empty list for a component that is not a space program, has no refuel info,
        // or belongs to another owner.
        if (buildComponentSpaceProgram == null || buildComponentSpaceProgram.SPRefuelInfoAll == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return result;
        }
        List<BCIBSlot> slots = buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.BCIBSlots;
        for (int i = 0; i < slots.Count; i++)
        {
            // Slots missing nothing give no entry. Every other slot gets one, valid or invalid
            // with its reason.
            int missing = slots[i].GetMissingCount();
            if (missing <= 0)
            {
                continue;
            }
            JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(TYPE.SPACEPROGRAM));
            // The slot's own item is requested, with the missing count as the amount to collect.
            result.Add(CreateJobSelectInfoCollect(npc, buildComponent, TYPE.SPACEPROGRAM, i, slots[i].ItemUnitResource.Item, missing, jobSelectInfo));
        }
        return result;
    }

    /// <summary>
    /// This packs everything a machine needs to rebuild the job: the path through the items to the
    /// work block with its end rotation, the type as a byte, the collector, the component's network
    /// ID and the target index.
    /// </summary>
    public static NTS_NpcJobTransportFuelToBuildComponentInit CreateNTS(Npc npc, TYPE type, ItemContainerCollector itemContainerCollector, BuildComponent buildComponent, int fuelIndex, TerrainBlock terrainBlockWork, float endRotation)
    {
        return new NTS_NpcJobTransportFuelToBuildComponentInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, itemContainerCollector.GetPathPointsWithTarget(terrainBlockWork), endRotation),
            Type = (byte)type,
            NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
            NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
            FuelIndex = fuelIndex
        };
    }
}
