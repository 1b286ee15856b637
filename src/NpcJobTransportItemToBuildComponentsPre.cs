/*
 * Runs a colonist job that collects items from item containers and delivers them into the required
 * item slots of unfinished blueprints. CreateFromNTS clears the colonist's current job and then
 * calls ReInit, which rebuilds the collector and targets from the NTS and locks both for the
 * colonist. Server and client each step the same forward-only state machine:
 * ITEMCONTAINER_COLLECTOR until collection reports ready, then BUILDCOMPONENTPRE_TARGETS until
 * delivery reports ready, then FINISHED. Only the server turns FINISHED into a finish call. On the
 * server, SearchNpcJobServer and CreateJobSelectInfos build orders that CreateNTS packs, and
 * CheckNTSValidServer re-checks an NTS received from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist brings building material to blueprints: it collects the items of its collector,
/// then walks from blueprint to blueprint of its targets (BuildComponentsPreNpcTargets) and puts
/// the items into the required item slot (BCIB) of each. The item containers and the slots are
/// locked for the colonist while the job runs.
/// </summary>
public class NpcJobTransportItemToBuildComponentsPre : CreatureJob
{
    /// <summary>
    /// The update methods move only forward through these values: collection, then delivery, then
    /// done.
    /// </summary>
    public enum PROGESSSTATE
    {
        ITEMCONTAINER_COLLECTOR,
        BUILDCOMPONENTPRE_TARGETS,
        FINISHED
    }

    /// <summary>
    /// This one static JobInfo is passed to base.ReInit and to every JobSelectInfo built here, so
    /// all orders of this job share the builder icon.
    /// </summary>
    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobTransportItemToBuildComponentsPre),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.BUILDER
    };

    /// <summary>
    /// Server and client each advance this from their own update call. Only the server ends the job
    /// when it reaches FINISHED.
    /// </summary>
    public PROGESSSTATE ProgressState;
    public ItemContainerCollector ItemContainerCollector;
    public BuildComponentsPreNpcTargets BuildComponentsPreNpcTargets;

    /// <summary>
    /// The container count passed to the targets is where their blocks begin in the path. For
    /// example, with two containers, the first blueprint's block follows the two container points.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobTransportItemToBuildComponentPreInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
        // The path holds the containers first, then one block per blueprint target.
        BuildComponentsPreNpcTargets = new BuildComponentsPreNpcTargets(nts.NTS_BuildComponentsPreNpcTargets, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, ItemContainerCollector.ItemContainers.Count);

        // Both locks name this colonist as holder. The checks in CheckNTSValidServer and
        // CreateJobSelectInfos treat a slot held by the same colonist as free.
        ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        BuildComponentsPreNpcTargets.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);

        // Both sub-states of the base helpers are reset, so collection starts by walking to the
        // first item and delivery starts by walking to the first blueprint.
        ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
        ProgressStateBuildComponentPreNpcTargets = PROGESSSTATE_BUILDCOMPONENTPRE_NPC_TARGETS.GOING_TO_BUILDCOMPONENTPRE;
        ProgressState = PROGESSSTATE.ITEMCONTAINER_COLLECTOR;
    }

    /// <summary>
    /// Returns null once the client is invalid or before the targets exist. Otherwise the text
    /// combines the collector's message with the current target's message.
    /// </summary>
    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid || BuildComponentsPreNpcTargets == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_transport_toblueprint"), ItemContainerCollector.GetMsgStr(), BuildComponentsPreNpcTargets.GetCurrentDoingMgs());
    }

    /// <summary>
    /// The steps are separate ifs, so when collection becomes ready the delivery step runs in the
    /// same tick. An IS_INVALID result from collection ends the tick at once.
    /// </summary>
    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            STATUS_PROGRESSSTATE status = UpdateNpcJobItemContainerCollectorServer(ItemContainerCollector, false);
            if (status == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (status == STATUS_PROGRESSSTATE.IS_READY)
            {
                ProgressState = PROGESSSTATE.BUILDCOMPONENTPRE_TARGETS;
            }
        }
        // The delivery helper receives the collector as well as the targets.
        if (ProgressState == PROGESSSTATE.BUILDCOMPONENTPRE_TARGETS && UpdateNpcJobBuildComponentPreNpcTargetsServer(BuildComponentsPreNpcTargets, ItemContainerCollector) == STATUS_PROGRESSSTATE.IS_READY)
        {
            ProgressState = PROGESSSTATE.FINISHED;
        }
        // The job is finished in the same tick in which delivery reports ready.
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }

    /// <summary>
    /// Mirrors the server tick, but stops as soon as the client check fails. It never finishes the
    /// job itself: reaching FINISHED only stops further steps here.
    /// </summary>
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
                ProgressState = PROGESSSTATE.BUILDCOMPONENTPRE_TARGETS;
            }
        }
        if (ProgressState == PROGESSSTATE.BUILDCOMPONENTPRE_TARGETS && UpdateNpcJobBuildComponentPreNpcTargetsClient(BuildComponentsPreNpcTargets, ItemContainerCollector) == STATUS_PROGRESSSTATE.IS_READY)
        {
            ProgressState = PROGESSSTATE.FINISHED;
        }
    }

    /// <summary>
    /// The targets are checked first when they exist. Otherwise, or when they pass, the result
    /// comes from the base check.
    /// </summary>
    protected override bool CheckClientInvalid()
    {
        if (BuildComponentsPreNpcTargets != null && BuildComponentsPreNpcTargets.CheckClientInvalid())
        {
            return true;
        }
        return base.CheckClientInvalid();
    }

    /// <summary>
    /// Base reasons win. A destroyed target ends the job in every state, but the containers are
    /// only checked while collection is still running.
    /// </summary>
    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        if (BuildComponentsPreNpcTargets.CheckServerInvalid())
        {
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        }
        if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR && ItemContainerCollector.CheckServerAlreadyValid())
        {
            return JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
        }
        return null;
    }

    /// <summary>
    /// Frees what is still held; what the colonist still carries is put down.
    /// </summary>
    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        // Unlocking needs the colonist's owner ID, so both unlocks and the drop happen only while
        // a colonist is set.
        if (CurrentNpc != null)
        {
            ItemContainerCollector.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
            BuildComponentsPreNpcTargets.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
            CurrentNpc.NpcItemUseController.DropDownItemContainer();
        }
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    /// <summary>
    /// The colonist's current job is first replaced with none, passing the finish reason decoded
    /// from the NTS index. Only then is the new job initialised and set.
    /// </summary>
    public static NpcJobTransportItemToBuildComponentsPre CreateFromNTS(NTS_NpcJobTransportItemToBuildComponentPreInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobTransportItemToBuildComponentsPre job = new NpcJobTransportItemToBuildComponentsPre();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    /// <summary>
    /// Checks run in this order: the colonist, the containers, a non-empty and valid target list,
    /// the owner and slot index of each blueprint, the slot locks, and finally the path. The first
    /// failure sets invalid and returns false.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobTransportItemToBuildComponentPreInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, true))
        {
            return false;
        }
        // Built without path data, because it is used only for these checks.
        BuildComponentsPreNpcTargets targets = new BuildComponentsPreNpcTargets(nts.NTS_BuildComponentsPreNpcTargets);
        if (targets.BCMultiInfos.Count == 0 || targets.CheckServerInvalid())
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        foreach (BuildComponentsPreNpcTargets.BCMultiInfo bcMultiInfo in targets.BCMultiInfos)
        {
            for (int i = 0; i < bcMultiInfo.BuildComponentsPre.Count; i++)
            {
                BuildComponentPre buildComponentPre = bcMultiInfo.BuildComponentsPre[i];
                int slotIndex = bcMultiInfo.SlotIndices[i];
                // Each slot index must be below the blueprint's slot count. For example, with
                // three slots, indices 0 to 2 pass and 3 fails.
                if (buildComponentPre.NTIdentity.OwnerID != ownerID || slotIndex >= buildComponentPre.BCIB.BCIBSlots.Count)
                {
                    invalid = JVF.INVALID.UNKNOWN;
                    return false;
                }
                TProgressLock progressLock = buildComponentPre.BCIB.BCIBSlots[slotIndex].ProgressLock;
                // A slot locked by this same colonist passes, so a request from the colonist
                // already holding it is accepted.
                if (progressLock.IsLocked() && progressLock.GetReferencedObject() != npc)
                {
                    invalid = JVF.INVALID.UNKNOWN;
                    return false;
                }
            }
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Server: material for the first blueprint of the owner that still misses items.
    /// </summary>
    public static JobSelectInfo SearchNpcJobServer(Npc npc)
    {
        return SearchNpcJobServer(npc, MainManager.BuildingManager.BuildPreManager.BuildComponentsPre);
    }

    /// <summary>
    /// Blueprints are visited in list order, skipping those of other owners and those already ready
    /// for build. The first valid order is returned, invalid ones are dropped, and Null is returned
    /// when none is found.
    /// </summary>
    public static JobSelectInfo SearchNpcJobServer(Npc npc, List<BuildComponentPre> bPres)
    {
        foreach (BuildComponentPre bPre in bPres)
        {
            if (bPre.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || bPre.IsReadyForBuild())
            {
                continue;
            }
            foreach (JobSelectInfo jobSelectInfo in CreateJobSelectInfos(npc, bPre))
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
    /// One order per required item slot of the blueprint that still misses items: the items are
    /// collected (at most one load) and brought to a build block of the blueprint.
    /// </summary>
    public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, BuildComponentPre buildComponentPre)
    {
        List<JobSelectInfo> result = new List<JobSelectInfo>();
        // An empty list is returned for a null blueprint or for a blueprint of another owner.
        if (buildComponentPre == null || buildComponentPre.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return result;
        }
        List<BCIBSlot> slots = buildComponentPre.BCIB.BCIBSlots;
        for (int i = 0; i < slots.Count; i++)
        {
            // Full slots are skipped. For example, a slot that needs 10 items and holds 7 gives
            // missing 3, and the order asks for 3.
            int missing = slots[i].GetMissingCount();
            if (missing <= 0)
            {
                continue;
            }
            JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
            ItemResource item = slots[i].ItemUnitResource.Item;
            string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_transport_toblueprint_command"), item.PSIItem.Title, buildComponentPre.ItemBuildComponent.PSIItem.Title);
            // A slot held by another colonist still yields an entry, marked invalid, whose message
            // names the holder.
            if (slots[i].ProgressLock.IsLocked() && slots[i].ProgressLock.GetReferencedObject() != npc)
            {
                result.Add(jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(slots[i].ProgressLock.GetReferencedObject()), JVF.INVALID.UNKNOWN));
                continue;
            }
            // -1 is the default; the call fills in the rotation for the end of the path.
            float endRotation = -1f;
            TerrainBlock terrainBlock = buildComponentPre.GetValidTerrainBlockForNpcBuild(npc, ref endRotation);
            if (terrainBlock == null)
            {
                result.Add(jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN));
                continue;
            }
            // The search starts from the colonist's current block and asks for up to the missing
            // count. Null gives the no-item message.
            ItemContainerCollector itemContainerCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(
                npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, item, npc.NTIdentity.OwnerID, false, ItemContainerManager.ICValidFunctionAll, missing);
            if (itemContainerCollector == null)
            {
                result.Add(jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN));
                continue;
            }
            // Each order carries a single blueprint with this slot index i.
            BuildComponentsPreNpcTargets targets = new BuildComponentsPreNpcTargets();
            targets.AddBuildComponentPre(buildComponentPre, terrainBlock, i);
            jobSelectInfo.NTS = CreateNTS(npc, itemContainerCollector, targets, endRotation);
            result.Add(jobSelectInfo.RetValidWithMsg(msg));
        }
        return result;
    }

    /// <summary>
    /// The path is the container points followed by the target block, as returned by
    /// GetPathPointsWithPreTarget. endRotation is passed into the colonist init.
    /// </summary>
    public static NTS_NpcJobTransportItemToBuildComponentPreInit CreateNTS(Npc npc, ItemContainerCollector itemContainerCollector, BuildComponentsPreNpcTargets targets, float endRotation)
    {
        return new NTS_NpcJobTransportItemToBuildComponentPreInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, targets.GetPathPointsWithPreTarget(itemContainerCollector.ItemContainers), endRotation),
            NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
            NTS_BuildComponentsPreNpcTargets = targets.CreateNTS()
        };
    }
}
