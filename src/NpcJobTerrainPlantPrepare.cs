/*
 * Runs a colonist's plant-preparation job as a three-step state machine that the server and each
 * client advance with the same UpdateJob. A job starts from a JobSelectInfo built either by
 * SearchNpcJob (automatic search) or by the block overload of CreateJobSelectInfo (player order),
 * and either one fills an NTS_NpcJobTerrainPlantPrepareInit. CheckNTSValidServer checks such data
 * on the server, and CreateFromNTS turns it into a running job. ReInit locks the slot and
 * FinishJob unlocks it, so the slot is held by the colonist for the whole life of the job. Only
 * the server ends the job, through FinishJobServer when it reaches FINISHED or when
 * CheckIfJobAlreadyValidServer reports that the slot can no longer be prepared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist prepares an empty slot of a plant zone: it walks to the slot's block, takes the slot
/// for itself, works the ground for the crop's TimePrepare and then seeds the zone's allowed crop
/// there (the plant starts growing, seeded by the player). The job ends early when the slot is
/// gone, gets a plant, or the zone has no crop chosen any more.
/// </summary>
public class NpcJobTerrainPlantPrepare : CreatureJob
{
    /// <summary>
    /// The states only move forward, in the order listed; UpdateJob never steps back.
    /// </summary>
    public enum PROGESSSTATE
    {
        GO_TO_TERRAINBLOCK,
        WORK,
        FINISHED
    }

    /// <summary>
    /// One shared JobInfo for every instance of this job. It is passed to the base ReInit and to
    /// each JobSelectInfo, and it gives the job the PLANTER icon.
    /// </summary>
    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobTerrainPlantPrepare),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.PLANTER
    };

    public PROGESSSTATE ProgressState;
    public TerrainBlock TerrainBlockTarget;
    /// <summary>
    /// This is the slot on TerrainBlockTarget. It is not sent in the NTS; ReInit looks it up again
    /// from the block.
    /// </summary>
    public TerrainZonePlantSlot TerrainZonePlantSlot;

    /// <summary>
    /// Game time (ms) at which the work on the ground is done.
    /// </summary>
    public long TimeStampWorkEnd;

    /// <summary>
    /// Order matters here: the base ReInit and the path come from the NTS first, then the block is
    /// resolved and its slot is looked up. The slot is locked with the colonist and its owner ID,
    /// so other colonists' searches and orders see it as used (MSG_USED) until FinishJob unlocks
    /// it.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobTerrainPlantPrepareInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);
        TerrainZonePlantSlot = MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(TerrainBlockTarget);
        TerrainZonePlantSlot.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        ProgressState = PROGESSSTATE.GO_TO_TERRAINBLOCK;
    }

    public override string GetDescriptionFromJob()
    {
        // Returns null instead of a text when the client copy is invalid or the zone no longer has
        // a crop chosen.
        if (IsClientInvalid || TerrainZonePlantSlot == null || TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_plant_prepare"), TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed.PSIItem.Title);
    }

    public override void UpdateJobServer()
    {
        // Only the server reports the end. A client reaches FINISHED in UpdateJob and waits for
        // the server to finish the job.
        base.UpdateJobServer();
        UpdateJob();
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }

    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        // Once the client copy is invalid, it stops stepping entirely.
        if (CheckClientInvalid())
        {
            return;
        }
        UpdateJob();
    }

    /// <summary>
    /// Walk, work the ground for the crop's prepare time, then seed the crop on the block (on every
    /// machine, as the slot and the crop are known everywhere).
    /// </summary>
    private void UpdateJob()
    {
        if (ProgressState == PROGESSSTATE.GO_TO_TERRAINBLOCK)
        {
            // While walking, this returns on every update until the walk reports IS_READY.
            if (UpdateNpcJobGoingToTerrainBlock() != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            ProgressState = PROGESSSTATE.WORK;
            // TimePrepare is scaled by 1000 to milliseconds. For example, a TimePrepare of 2.5
            // sets the end 2500 ms of game time after arrival.
            TimeStampWorkEnd = NTTimeManager.NTTimeGame + (long)(TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed.PSITerrainPlant.TimePrepare * 1000f);
            CurrentNpc.NpcEffectController.Play(NpcEffectController.TYPE.PLANT_SEED);
        }
        // This is a separate if rather than an else, so on the update of arrival a TimePrepare of
        // zero or less finishes the work at once.
        if (ProgressState == PROGESSSTATE.WORK && NTTimeManager.NTTimeGame >= TimeStampWorkEnd)
        {
            CurrentNpc.NpcEffectController.Stop();
            // The slot is checked again here because it may have gained a plant or lost its crop
            // during the work. If it is no longer valid, nothing is seeded, but the job still ends
            // as FINISHED.
            if (TerrainZonePlantSlot.IsPrepareValid())
            {
                MainManager.TerrainManager.TerrainPlantManager.SpawnTerrainPlant(TerrainBlockTarget, TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed, true, NTTimeManager.NTTimeGame);
                AIStatisticsManager.AddAIPlayerStatisticPlantFromObject(CurrentNpc, TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed.PSIItem.ID, 0, 1);
            }
            // Both outcomes reach FINISHED, so the server ends the job with the FINISHED reason
            // whether or not a plant was spawned.
            ProgressState = PROGESSSTATE.FINISHED;
        }
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        // Either target check returning true means the slot or its crop is gone, and the job then
        // ends with OBJECTNULL.
        PlantTerrainZoneTarget target = new PlantTerrainZoneTarget(TerrainZonePlantSlot);
        if (target.NPC_CheckAlreadyValidServer() || target.NPC_CheckAlreadyValidItemNullServer())
        {
            return JOB_FINISHREASON_OBJECTNULL;
        }
        // Once FINISHED, the slot may already hold the plant spawned by UpdateJob. Skipping the
        // check then lets the job end as finished rather than as OBJECTNULL.
        if (ProgressState != PROGESSSTATE.FINISHED && !TerrainZonePlantSlot.IsPrepareValid())
        {
            return JOB_FINISHREASON_OBJECTNULL;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        if (CurrentNpc != null)
        {
            // The effect is only played on entering WORK and stopped on leaving it, so only a job
            // cut off mid-work still has it running.
            if (ProgressState == PROGESSSTATE.WORK)
            {
                CurrentNpc.NpcEffectController.Stop();
            }
            if (TerrainZonePlantSlot != null)
            {
                // This runs for every finish reason, so the slot lock taken in ReInit is always
                // released.
                TerrainZonePlantSlot.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
            }
        }
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobTerrainPlantPrepare CreateFromNTS(NTS_NpcJobTerrainPlantPrepareInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        // Any current job is first ended with the finish reason carried in the NTS, so the
        // previous job ends with that same reason on this machine before the new one is set.
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobTerrainPlantPrepare job = new NpcJobTerrainPlantPrepare();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    /// <summary>
    /// This is the server's check of init data received for an owner. The creature and path
    /// failures set invalid through JVF; the slot and lock failures set it to UNKNOWN.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobTerrainPlantPrepareInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        TerrainBlock terrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        TerrainZonePlantSlot slot = terrainBlock == null ? null : MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(terrainBlock);
        // The slot must exist, not be destroyed, belong to the owner, have a crop chosen and still
        // be preparable.
        if (slot == null || slot.IsDestroyed || !slot.CheckOwnerIDValid(ownerID) || slot.TerrainZonePlants.ItemTerrainPlantAllowed == null || !slot.IsPrepareValid())
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        // A slot that is already locked by this same colonist passes, so an order can be reissued
        // to the colonist holding it.
        if (slot.IsLocked() && slot.GetLockedObject() != npc)
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Server: the first empty, free, reachable slot of the zone.
    /// </summary>
    public static JobSelectInfo SearchNpcJob(Npc npc, TerrainZonePlants terrainZonePlants)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        // The search starts from the colonist's current block and uses its path network and owner
        // ID; a null result means no job is offered.
        TerrainZonePlantSlot slot = terrainZonePlants.TryGetTerrainZonePlantSlotToPrepare(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, npc.NTIdentity.OwnerID);
        if (slot == null)
        {
            return jobSelectInfo.RetNull();
        }
        return CreateJobSelectInfo(npc, slot, jobSelectInfo);
    }

    /// <summary>
    /// The player's order at a block: null unless the block is an empty slot of a plant zone of the
    /// colonist's owner with a crop chosen.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, TerrainBlock terrainBlock)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        TerrainZonePlantSlot slot = terrainBlock == null ? null : MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(terrainBlock);
        // RetNull means no order is offered at all. This differs from the invalid results of the
        // private overload, which are shown with a reason.
        if (slot == null || !slot.CheckOwnerIDValid(npc.NTIdentity.OwnerID) || slot.TerrainZonePlants == null || slot.TerrainZonePlants.ItemTerrainPlantAllowed == null || !slot.IsPrepareValid())
        {
            return jobSelectInfo.RetNull();
        }
        return CreateJobSelectInfo(npc, slot, jobSelectInfo);
    }

    /// <summary>
    /// This is the shared tail of both entry points. It builds the order text, rejects a slot
    /// locked by another colonist or one with no valid path, and otherwise fills the NTS.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfo(Npc npc, TerrainZonePlantSlot slot, JobSelectInfo jobSelectInfo)
    {
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_plant_prepare_command"), slot.TerrainZonePlants.ItemTerrainPlantAllowed.PSIItem.Title);
        if (slot.IsLocked() && slot.GetLockedObject() != npc)
        {
            // The reason text names the holder of the lock through MSG_USED.
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(slot.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }
        if (!TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, slot.TerrainBlock))
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        // The NTS carries the path init toward the slot's block and that block's network ID; the
        // receiver finds the slot again from the block.
        jobSelectInfo.NTS = new NTS_NpcJobTerrainPlantPrepareInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, slot.TerrainBlock),
            TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(slot.TerrainBlock)
        };
        return jobSelectInfo.RetValidWithMsg(msg);
    }
}
