/*
 * Runs a colonist job at an artillery gun in one of two modes, which share a walk to the gun's
 * work block. USE then mans the gun; RELOAD moves shells from the gun's item slots into its ammo
 * module. CreateJobSelectInfoUse, CreateJobSelectInfoReload and SearchJobSelectInfoReload build
 * orders through CreateJobSelectInfoTarget, which packs the mode byte and the gun ID into the NTS.
 * CheckNTSValidServer re-checks such an NTS, and CreateFromNTS builds the job through ReInit,
 * which locks the gun. GetReloadCount is shared by the order search, the check and ReloadServer,
 * so all of them agree on how many shells fit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist at an artillery gun. USE: it walks to the gun and mans it (the gun is marked in use
/// by a colonist, which lets it aim and fire) until the job is replaced or the gun is gone.
/// RELOAD: it walks to the gun and loads shells stored in the gun's item slots into its ammo
/// module (the BCM fuel module of type AMMO) up to the gun's MaxAmmoCount, then the job ends.
/// </summary>
public class NpcJobUseArtillery : CreatureJob
{
    /// <summary>
    /// Travels in the NTS as a byte and is cast back in ReInit and CheckNTSValidServer.
    /// </summary>
    public enum TYPE
    {
        USE,
        RELOAD
    }

    /// <summary>
    /// Only USE reaches WORK. RELOAD goes straight from arrival to FINISHED.
    /// </summary>
    public enum PROGESSSTATE
    {
        GO_TO_BUILDCOMPONENT,
        WORK,
        FINISHED
    }

    /// <summary>
    /// Both JobInfos describe this same class and differ only in icon. ReInit picks one by Type.
    /// </summary>
    public static JobInfo NpcJobInfoUse = new JobInfo()
    {
        TypeJob = typeof(NpcJobUseArtillery),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ATTACK_RANGE
    };

    public static JobInfo NpcJobInfoReload = new JobInfo()
    {
        TypeJob = typeof(NpcJobUseArtillery),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ARTILLERY_RELOAD
    };

    public TYPE Type;
    public PROGESSSTATE ProgressState;
    /// <summary>
    /// Looked up by network ID in ReInit and locked for the colonist until FinishJob.
    /// </summary>
    public BuildComponentArtillery BuildComponentArtillery;

    /// <summary>
    /// Type is read first because it selects which JobInfo base.ReInit receives.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobUseArtilleryInit nts)
    {
        Type = (TYPE)nts.Type;
        base.ReInit(npc, Type == TYPE.USE ? NpcJobInfoUse : NpcJobInfoReload);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        BuildComponentArtillery = NTIdentityManager.GetObjectAs<BuildComponentArtillery>(nts.NTIdentityIDBuildComponent);
        BuildComponentArtillery.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
    }

    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid || BuildComponentArtillery == null)
        {
            return null;
        }
        string key = Type == TYPE.USE ? "colonist_doing_artillery_use" : "colonist_doing_artillery_reload";
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry(key), BuildComponentArtillery.ItemBuildComponent.PSIItem.Title);
    }

    /// <summary>
    /// On arrival, RELOAD moves the shells and finishes in the same tick. USE switches to WORK,
    /// after which later ticks run only the base update.
    /// </summary>
    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT)
        {
            if (UpdateNpcJobBuildComponentNpcJobServer(BuildComponentArtillery, BUILDCOMPONENT_ACTION_TYPE.DO) != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            if (Type == TYPE.RELOAD)
            {
                // The count is worked out again on arrival, so the shells moved match the gun's
                // state at that moment. If nothing fits, ReloadServer returns and the job still
                // finishes.
                ReloadServer(BuildComponentArtillery);
                ProgressState = PROGESSSTATE.FINISHED;
            }
            else
            {
                StartUse();
            }
        }
        if (ProgressState == PROGESSSTATE.FINISHED)
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }

    /// <summary>
    /// The client starts the same local use state for USE. For RELOAD it only marks FINISHED,
    /// because shells are moved only by ReloadServer on the server.
    /// </summary>
    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        if (CheckClientInvalid())
        {
            return;
        }
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT && UpdateNpcJobBuildComponentNpcJobClient(BuildComponentArtillery, BUILDCOMPONENT_ACTION_TYPE.DO) == STATUS_PROGRESSSTATE.IS_READY)
        {
            if (Type == TYPE.USE)
            {
                StartUse();
            }
            else
            {
                ProgressState = PROGESSSTATE.FINISHED;
            }
        }
    }

    /// <summary>
    /// WORK is set here so that FinishJob knows to stop the effect and clear the in-use mark.
    /// </summary>
    private void StartUse()
    {
        ProgressState = PROGESSSTATE.WORK;
        BuildComponentArtillery.SetInUseColonist(true, NTTimeManager.NTTimeGame);
        CurrentNpc.NpcEffectController.Play(BuildComponentArtillery);
    }

    /// <summary>
    /// The gun's ammo module, or null when it has none.
    /// </summary>
    public static BCMFuelController GetAmmoController(BuildComponent buildComponent)
    {
        // Returns the first fuel controller of type AMMO.
        foreach (BCMFuelController fuelController in buildComponent.BCM.BCMFuelControllers)
        {
            if (fuelController.Type == BCMFuelController.TYPE.AMMO)
            {
                return fuelController;
            }
        }
        return null;
    }

    /// <summary>
    /// How many shells the ammo module still takes, and the first item slot holding them.
    /// </summary>
    private static int GetReloadCount(BuildComponentArtillery buildComponentArtillery, out int slotIndex)
    {
        slotIndex = -1;
        BCMFuelController ammo = GetAmmoController(buildComponentArtillery);
        if (ammo == null)
        {
            return 0;
        }
        // MaxAmmoCount caps the module only when positive. For example, MaxAmmoCount 5 with a
        // module MaxCount of 8 gives 5, while MaxAmmoCount 0 gives 8.
        int maxCount = buildComponentArtillery.MaxAmmoCount > 0 ? Mathf.Min(buildComponentArtillery.MaxAmmoCount, ammo.MaxCount) : ammo.MaxCount;
        // The current count is rounded up, so a partly used shell counts as whole. For example,
        // max 5 and current 2.3 give missing 5 - 3 = 2.
        int missing = maxCount - (int)Math.Ceiling(ammo.CurrentCount);
        if (missing <= 0)
        {
            return 0;
        }
        List<BCItemSlot> slots = buildComponentArtillery.BCI.BCItemSlots;
        // Only the first slot holding the module's item ID is used, and the count is limited to
        // what that slot holds. For example, missing 2 and a slot with 1 shell gives 1.
        for (int i = 0; i < slots.Count; i++)
        {
            if (!slots[i].ItemUnit.IsNullOrZero() && slots[i].ItemUnit.Item.PSIItem.ID == ammo.ItemID)
            {
                slotIndex = i;
                return Mathf.Min(missing, slots[i].ItemUnit.Count);
            }
        }
        // Returns 0 with slotIndex still -1 when no slot holds matching shells.
        return 0;
    }

    /// <summary>
    /// Server: moves the shells from the item slot into the ammo module.
    /// </summary>
    private static void ReloadServer(BuildComponentArtillery buildComponentArtillery)
    {
        int slotIndex;
        int count = GetReloadCount(buildComponentArtillery, out slotIndex);
        // A count of zero or less covers three cases: no ammo module, a full module and no stored
        // shells. slotIndex is only a real index when the count is positive.
        if (count <= 0)
        {
            return;
        }
        BCMFuelController ammo = GetAmmoController(buildComponentArtillery);
        // An item unit of the slot's item, sized to the count, is removed through the server call.
        // The module count is then raised and the gun is told of the fuel change.
        ItemUnitResource itemUnit = ItemUnitResource.NewItemUnitResource(buildComponentArtillery.BCI.BCItemSlots[slotIndex].ItemUnit.Item, count);
        buildComponentArtillery.BCI.NTRemoveItemServer(slotIndex, ref itemUnit);
        ammo.CurrentCount += count;
        buildComponentArtillery.OnBCMFuelChangeAction(ammo);
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        // Base reasons come first, then a missing or destroyed gun, then a forbidden gun.
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        if (BuildComponentArtillery == null || BuildComponentArtillery.BuildComponentStatusController == null || BuildComponentArtillery.BuildComponentStatusController.IsDestroyed)
        {
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        }
        if (BuildComponentArtillery.BCM.IsForbid())
        {
            return JOB_FINISHREASON_FORBIDDEN;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        // The effect and the in-use mark are undone only when StartUse has run. The lock is
        // released whenever both the gun and the colonist exist, and the state ends as FINISHED in
        // every case.
        if (BuildComponentArtillery != null && CurrentNpc != null)
        {
            if (ProgressState == PROGESSSTATE.WORK)
            {
                CurrentNpc.NpcEffectController.Stop();
                BuildComponentArtillery.SetInUseColonist(false, NTTimeManager.NTTimeGame);
            }
            BuildComponentArtillery.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
        }
        ProgressState = PROGESSSTATE.FINISHED;
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobUseArtillery CreateFromNTS(NTS_NpcJobUseArtilleryInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobUseArtillery job = new NpcJobUseArtillery();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    public static bool CheckNTSValidServer(ref NTS_NpcJobUseArtilleryInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        BuildComponentArtillery buildComponentArtillery = NTIdentityManager.GetObjectAs<BuildComponentArtillery>(nts.NTIdentityIDBuildComponent);

        // Uses the general check that ignores combat. A gun locked by another colonist is
        // rejected, and RELOAD also needs shells that fit, otherwise AMMO_FULL is reported.
        if (!JVF.CheckCreatureGeneralValidIgnoreCombat(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        if (!JVF.CheckBuildComponentValid(npc, buildComponentArtillery, ref invalid, true))
        {
            return false;
        }
        if (buildComponentArtillery.IsLocked() && buildComponentArtillery.GetLockedObject() != npc)
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if ((TYPE)nts.Type == TYPE.RELOAD)
        {
            int slotIndex;
            if (GetReloadCount(buildComponentArtillery, out slotIndex) <= 0)
            {
                invalid = JVF.INVALID.AMMO_FULL;
                return false;
            }
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Server: reloads the first of the owner's guns that reloads by itself and has shells waiting.
    /// </summary>
    public static JobSelectInfo SearchJobSelectInfoReload(Npc npc)
    {
        // Guns that are not artillery or lack IsAutoReload are skipped. isServer is true here, so
        // unusable guns yield null and the loop goes on to the next gun.
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            BuildComponentArtillery buildComponentArtillery = buildComponent as BuildComponentArtillery;
            if (buildComponentArtillery == null || !buildComponentArtillery.IsAutoReload)
            {
                continue;
            }
            JobSelectInfo jobSelectInfo = CreateJobSelectInfoReload(npc, buildComponentArtillery, true);
            if (jobSelectInfo.IsValid)
            {
                return jobSelectInfo;
            }
        }
        return JobSelectInfo.Null();
    }

    public static JobSelectInfo CreateJobSelectInfoUse(Npc npc, BuildComponent buildComponent)
    {
        // A USE order needs no ammo check: only a non-artillery or foreign gun gives null before
        // the shared target checks.
        BuildComponentArtillery buildComponentArtillery = buildComponent as BuildComponentArtillery;
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoUse);
        if (buildComponentArtillery == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return jobSelectInfo.RetNull();
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_artillery_use_command"), buildComponent.ItemBuildComponent.PSIItem.Title);
        return CreateJobSelectInfoTarget(npc, buildComponentArtillery, TYPE.USE, msg, jobSelectInfo);
    }

    /// <summary>
    /// Reload of a gun: null when nothing is to load (ammo full or no shells stored); on the server
    /// (isServer) an unusable gun gives null too, so the search goes on.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoReload(Npc npc, BuildComponent buildComponent, bool isServer)
    {
        BuildComponentArtillery buildComponentArtillery = buildComponent as BuildComponentArtillery;
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoReload);
        if (buildComponentArtillery == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            return jobSelectInfo.RetNull();
        }
        int slotIndex;
        // Checked before the target checks, so a full gun or one without stored shells gives null
        // rather than an invalid order with a message.
        if (GetReloadCount(buildComponentArtillery, out slotIndex) <= 0)
        {
            return jobSelectInfo.RetNull();
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_artillery_reload_command"), buildComponent.ItemBuildComponent.PSIItem.Title);
        jobSelectInfo = CreateJobSelectInfoTarget(npc, buildComponentArtillery, TYPE.RELOAD, msg, jobSelectInfo);
        // On the client, the invalid order keeps its message so the reason can be shown.
        if (isServer && !jobSelectInfo.IsValid)
        {
            return jobSelectInfo.RetNull();
        }
        return jobSelectInfo;
    }

    /// <summary>
    /// Checks in order: a forbidden gun, a lock held by another colonist, and a reachable work
    /// block. On success the NTS holds a path to that block with its end rotation.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoTarget(Npc npc, BuildComponentArtillery buildComponentArtillery, TYPE type, string msg, JobSelectInfo jobSelectInfo)
    {
        if (buildComponentArtillery.BCM.IsForbid())
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
        }
        if (buildComponentArtillery.IsLocked() && buildComponentArtillery.GetLockedObject() != npc)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponentArtillery.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }
        float endRotation = -1f;
        // endRotation starts at -1 and is filled in by this call.
        TerrainBlock terrainBlockWork = buildComponentArtillery.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
        if (terrainBlockWork == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }
        jobSelectInfo.NTS = new NTS_NpcJobUseArtilleryInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlockWork, endRotation),
            Type = (byte)type,
            NTIdentityIDBuildComponent = buildComponentArtillery.NTIdentity.ID
        };
        return jobSelectInfo.RetValidWithMsg(msg);
    }
}
