/*
 * Runs a colonist's plant harvest on host and clients. A JobSelectInfo is built by the player's
 * order at a block, by the host's direct-job search (cut orders, then foreign plants in zones) or
 * by a zone's harvest search. Its NTS carries the target block; CheckNTSValidServer re-checks it
 * on the host, and CreateFromNTS replaces the colonist's job and locks the plant. Each update
 * walks, then waits out the harvest time. When the harvest is done, the host spawns the yield,
 * records statistics and skill and ends the job, while a client only removes the plant. The lock
 * sits on the zone slot if the plant has one, else on the plant. RemovePlant releases it, or
 * FinishJob does if the plant still exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist harvests a plant: it walks to the plant's block, takes the plant for itself, works
/// for the crop's TimeHarvest, then the plant's yield (PSITerrainPlant.ItemUnitsSpawn) is put down
/// on the block and the plant is removed (a wild plant may grow again there). The plant stands in
/// a slot of a plant zone (zone job, the slot is locked) or anywhere on the terrain when the player
/// orders it directly (IsDirectJob, the plant's own slot request lock is used).
/// </summary>
public class NpcJobTerrainPlantHarvest : CreatureJob
{
    public enum PROGESSSTATE
    {
        GO_TO_TERRAINBLOCK,
        WORK,
        FINISHED
    }

    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobTerrainPlantHarvest),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.PLANTER
    };

    public PROGESSSTATE ProgressState;
    /// <summary>
    /// The block the colonist walks to and where the yield is spawned; the validity check compares
    /// the plant standing on it with TerrainPlant.
    /// </summary>
    public TerrainBlock TerrainBlockTarget;
    public TerrainPlant TerrainPlant;
    /// <summary>
    /// Taken from the plant at ReInit and never cleared, so RemovePlant can still tell a zone plant
    /// from one outside any zone after the plant is gone.
    /// </summary>
    public TerrainZonePlantSlot TerrainZonePlantSlot;
    /// <summary>
    /// Copied from the NTS: true for a cut order and for a block order on a plant outside any zone
    /// slot.
    /// </summary>
    public bool IsDirectJob;

    /// <summary>
    /// Game time (ms) at which the harvest is done.
    /// </summary>
    public long TimeStampWorkEnd;

    protected void ReInit(Npc npc, NTS_NpcJobTerrainPlantHarvestInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        IsDirectJob = nts.IsDirectJob;
        // The plant is looked up afresh on the block from its network id, and the slot is
        // whichever one that plant belongs to now.
        TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);
        TerrainPlant = GetTerrainPlant(TerrainBlockTarget);
        TerrainZonePlantSlot = TerrainPlant.TerrainZonePlantSlot;
        // The lock is taken at job start, before walking, so IsLockedByOther rejects this plant
        // for other colonists while this one is on its way.
        SetLocked(true);
        ProgressState = PROGESSSTATE.GO_TO_TERRAINBLOCK;
    }

    private static TerrainPlant GetTerrainPlant(TerrainBlock terrainBlock)
    {
        // Null when there is no block or the block is not in a chunk; otherwise the chunk answers
        // which plant, if any, stands on the block.
        if (terrainBlock == null || terrainBlock.TerrainChunk3Y == null)
        {
            return null;
        }
        return terrainBlock.TerrainChunk3Y.GetTerrainPlantAtTerrainBlock(terrainBlock);
    }

    private void SetLocked(bool isLock)
    {
        // A zone plant is locked through its slot, any other plant through its own slot request
        // lock; IsLockedByOther reads the same lock, so both agree.
        if (TerrainZonePlantSlot != null)
        {
            TerrainZonePlantSlot.SetLockedNT(CurrentNpc, isLock, CurrentNpc.NTIdentity.OwnerID);
        }
        else if (TerrainPlant != null)
        {
            TerrainPlant.ProgressLockTerrainZoneSlotRequest.SetLockedNT(CurrentNpc, isLock, CurrentNpc.NTIdentity.OwnerID);
        }
    }

    private static bool IsLockedByOther(TerrainPlant terrainPlant, Npc npc)
    {
        if (terrainPlant.TerrainZonePlantSlot != null)
        {
            return terrainPlant.TerrainZonePlantSlot.IsLocked() && terrainPlant.TerrainZonePlantSlot.GetLockedObject() != npc;
        }
        return terrainPlant.IsLockedTerrainZoneSlotRequest() && terrainPlant.GetLockObjectTerrainZoneSlotRequest() != npc;
    }

    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid || TerrainPlant == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_plant_harvest"), TerrainPlant.ItemTerrainPlant.PSIItem.Title);
    }

    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        if (UpdateJob())
        {
            // Only entries naming a resource item with a positive count are spawned; for example,
            // a yield of 3 of one resource and 0 of another spawns just the 3.
            List<ItemUnitResource> itemUnits = new List<ItemUnitResource>();
            foreach (PSIItemUnit psiItemUnit in TerrainPlant.ItemTerrainPlant.PSITerrainPlant.ItemUnitsSpawn)
            {
                ItemResource item = ItemDataBase.GetItemByID(psiItemUnit.IDItem) as ItemResource;
                if (item != null && psiItemUnit.Count > 0)
                {
                    itemUnits.Add(ItemUnitResource.NewItemUnitResource(item, psiItemUnit.Count));
                }
            }
            ItemCreator.TrySpawnItemUnitServer(itemUnits, TerrainBlockTarget, CurrentNpc.NTIdentity.OwnerID);
            AIStatisticsManager.AddAIPlayerStatisticPlantFromObject(CurrentNpc, TerrainPlant.ItemTerrainPlant.PSIItem.ID, 1, 0);
            NpcAttributeManager.ASV_Farmer(CurrentNpc, NpcAttributeManager.SKILL_VALUE_TERRAIN_WORK);
            // RemovePlant comes last because the lines above still read TerrainPlant, which it
            // sets to null.
            RemovePlant();
        }
        // UpdateJob sets FINISHED in the same update in which it returns true, so the job ends
        // right after the harvest.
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
        // Clients remove the plant as well but spawn nothing; the yield, statistics and skill come
        // only from the host.
        if (UpdateJob())
        {
            RemovePlant();
        }
    }

    /// <summary>
    /// Walk, then harvest for the crop's harvest time. True in the update in which the harvest is
    /// done.
    /// </summary>
    private bool UpdateJob()
    {
        if (ProgressState == PROGESSSTATE.GO_TO_TERRAINBLOCK)
        {
            if (UpdateNpcJobGoingToTerrainBlock() != STATUS_PROGRESSSTATE.IS_READY)
            {
                return false;
            }
            ProgressState = PROGESSSTATE.WORK;
            // TimeHarvest is in seconds and game time in ms: a TimeHarvest of 2.5 at game time
            // 10000 ends the work at 12500.
            TimeStampWorkEnd = NTTimeManager.NTTimeGame + (long)(TerrainPlant.ItemTerrainPlant.PSITerrainPlant.TimeHarvest * 1000f);
            CurrentNpc.NpcEffectController.Play(NpcEffectController.TYPE.PLANT_HARVEST);
        }
        // There is no return after switching to WORK, so a TimeHarvest of 0 finishes in the same
        // update in which the colonist arrives.
        if (ProgressState == PROGESSSTATE.WORK && NTTimeManager.NTTimeGame >= TimeStampWorkEnd)
        {
            CurrentNpc.NpcEffectController.Stop();
            ProgressState = PROGESSSTATE.FINISHED;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The lock is let go first, as the plant (and its link to the slot) goes away. A wild plant
    /// may grow again.
    /// </summary>
    private void RemovePlant()
    {
        // Setting TerrainPlant to null afterwards also keeps FinishJob from unlocking a second
        // time.
        SetLocked(false);
        // The flag passed here is true only for a plant that had no zone slot.
        TerrainPlantManager.DestroyTerrainPlant(TerrainPlant, TerrainZonePlantSlot == null);
        TerrainPlant = null;
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        // After the harvest TerrainPlant is null, so the plant checks below would fail; a finished
        // job is left to end by itself.
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
            return null;
        }
        // Fails when the plant was removed or the block now holds a different plant.
        if (TerrainPlant == null || GetTerrainPlant(TerrainBlockTarget) != TerrainPlant)
        {
            return JOB_FINISHREASON_OBJECTNULL;
        }
        if (TerrainZonePlantSlot != null && new PlantTerrainZoneTarget(TerrainZonePlantSlot).NPC_CheckAlreadyValidServer())
        {
            return JOB_FINISHREASON_OBJECTNULL;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        if (CurrentNpc != null)
        {
            if (ProgressState == PROGESSSTATE.WORK)
            {
                CurrentNpc.NpcEffectController.Stop();
            }
            // After a harvest, RemovePlant has already unlocked and cleared TerrainPlant, so this
            // unlocks only a job that ended early.
            if (TerrainPlant != null)
            {
                SetLocked(false);
            }
        }
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobTerrainPlantHarvest CreateFromNTS(NTS_NpcJobTerrainPlantHarvestInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        // The current job is ended with the sent finish reason before the new job is built; only
        // then does ReInit lock the new plant.
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobTerrainPlantHarvest job = new NpcJobTerrainPlantHarvest();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    public static bool CheckNTSValidServer(ref NTS_NpcJobTerrainPlantHarvestInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        TerrainPlant terrainPlant = GetTerrainPlant(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget));

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        // Each failed check sets invalid and stops, so the later checks can rely on a plant that
        // exists and is not burned.
        if (terrainPlant == null || terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned)
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        // A zone plant must be in a slot the owner may use; a plant outside zones gets no owner
        // check here.
        if (terrainPlant.TerrainZonePlantSlot != null && !terrainPlant.TerrainZonePlantSlot.CheckOwnerIDValid(ownerID))
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (IsLockedByOther(terrainPlant, npc))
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
    /// Server, before any zone: cuts the plants the owner marked to be cut
    /// (TerrainJobManager.TerrainJobsCutPlant), then clears plants that stand in the owner's zones
    /// but are not the zone's crop, as they keep the slot from being seeded.
    /// </summary>
    public static JobSelectInfo SearchNpcJobDirectJob(Npc npc)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        foreach (TerrainJobCutPlant terrainJob in TerrainJobManager.TerrainJobsCutPlant.Values)
        {
            // The same jobSelectInfo is passed to every try, so an invalid result is overwritten
            // by the next one; the first valid cut order of the owner wins.
            if (terrainJob.NTIdentity.OwnerID == npc.NTIdentity.OwnerID && terrainJob.TerrainPlant != null && CreateJobSelectInfo(npc, terrainJob.TerrainPlant, true, jobSelectInfo).IsValid)
            {
                return jobSelectInfo;
            }
        }
        TerrainZonePlantSlot slot = ItemContainerManager.TryCreateValidTerrainPlantSlotTargetHarvest(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, npc.NTIdentity.OwnerID);
        // A slot holding the zone's own crop is left out here; only a slot holding some other
        // plant is cleared.
        if (slot == null || slot.TerrainPlant == null || slot.TerrainPlant.ItemTerrainPlant == slot.TerrainZonePlants.ItemTerrainPlantAllowed)
        {
            return jobSelectInfo.RetNull();
        }
        // The plant stands in a zone slot, so this is not a direct job and the slot is locked.
        return CreateJobSelectInfo(npc, slot.TerrainPlant, false, jobSelectInfo);
    }

    /// <summary>
    /// Server: the first ripe (or foreign) free plant of the zone.
    /// </summary>
    public static JobSelectInfo SearchNpcJob(Npc npc, TerrainZonePlants terrainZonePlants)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        TerrainZonePlantSlot slot = terrainZonePlants.TryGetTerrainZonePlantSlotToHarvest(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, npc.NTIdentity.OwnerID);
        if (slot == null || slot.TerrainPlant == null)
        {
            return jobSelectInfo.RetNull();
        }
        return CreateJobSelectInfo(npc, slot.TerrainPlant, false, jobSelectInfo);
    }

    /// <summary>
    /// The player's order at a block: null without a plant there; a plant outside the owner's zones
    /// is a direct job. An unripe crop of a zone is invalid.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, TerrainBlock terrainBlock)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        TerrainPlant terrainPlant = GetTerrainPlant(terrainBlock);
        if (terrainPlant == null || terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned)
        {
            return jobSelectInfo.RetNull();
        }
        // A plant in another owner's zone gives null rather than an invalid entry, so it is not
        // offered at all.
        if (terrainPlant.TerrainZonePlantSlot != null && !terrainPlant.TerrainZonePlantSlot.CheckOwnerIDValid(npc.NTIdentity.OwnerID))
        {
            return jobSelectInfo.RetNull();
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_plant_harvest_command"), terrainPlant.ItemTerrainPlant.PSIItem.Title);
        // This blocks only the zone's own crop while IsToHarvest is false; a foreign plant in a
        // zone, or any plant outside zones, can be harvested at any time.
        if (!terrainPlant.IsToHarvest && terrainPlant.TerrainZonePlantSlot != null && terrainPlant.ItemTerrainPlant == terrainPlant.TerrainZonePlantSlot.TerrainZonePlants.ItemTerrainPlantAllowed)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
        }
        // With no zone slot the order becomes a direct job, and the plant's own lock is used.
        return CreateJobSelectInfo(npc, terrainPlant, terrainPlant.TerrainZonePlantSlot == null, jobSelectInfo);
    }

    private static JobSelectInfo CreateJobSelectInfo(Npc npc, TerrainPlant terrainPlant, bool isDirectJob, JobSelectInfo jobSelectInfo)
    {
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_plant_harvest_command"), terrainPlant.ItemTerrainPlant.PSIItem.Title);
        if (IsLockedByOther(terrainPlant, npc))
        {
            // Names the holder of whichever lock IsLockedByOther checked, for the "used by"
            // message.
            object user = terrainPlant.TerrainZonePlantSlot != null ? terrainPlant.TerrainZonePlantSlot.GetLockedObject() : terrainPlant.GetLockObjectTerrainZoneSlotRequest();
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(user), JVF.INVALID.UNKNOWN);
        }
        // Only checks that a path to the plant's block exists; no work block or end rotation is
        // chosen.
        if (!TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, terrainPlant.TerrainBlock))
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        // The block goes into the NTS by its network id, and CreateFromNTS and CheckNTSValidServer
        // look the plant up from it again.
        jobSelectInfo.NTS = new NTS_NpcJobTerrainPlantHarvestInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainPlant.TerrainBlock),
            TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(terrainPlant.TerrainBlock),
            IsDirectJob = isDirectJob
        };
        return jobSelectInfo.RetValidWithMsg(msg);
    }
}
