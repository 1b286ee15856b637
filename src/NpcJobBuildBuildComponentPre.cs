/*
 * Builds blueprints through a job that goes from a selection to a network init struct to a live
 * job. CreateJobSelectInfo or CreateJobSelectInfoMulti checks the first blueprint, finds a build
 * block and packs the blueprint ids and the path into an NTS through CreateNTS. The server tests
 * that NTS with CheckNTSValidServer, and CreateFromNTS then replaces the colonist's job and calls
 * ReInit, which resolves and locks the blueprints. UpdateJob runs on server and clients alike and
 * steps through BuildComponentsPre by CurrentIndex. FinishJob detaches the worker and unlocks the
 * whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist builds blueprints whose items are all delivered: it walks to a build block of the
/// blueprint, holds it and puts its work into the blueprint's build progress (NTProgressController,
/// in seconds of BuildTime) until the progress is complete. A multi job (foundations and roofs)
/// holds a row of neighbouring ready blueprints of the same kind and builds them one after the
/// other. The blueprints are locked for the colonist while it runs.
/// </summary>
public class NpcJobBuildBuildComponentPre : CreatureJob
{
    /// <summary>
    /// NORMAL for the player's orders and the job search; FROM_COMBAT when building is ordered while
    /// in combat (the combat state does not block it).
    /// </summary>
    public enum CHECK_TYPE
    {
        NORMAL,
        FROM_COMBAT
    }

    /// <summary>
    /// The states run GO_TO_BUILDCOMPONENTPRE, then WORK, then back to GO_TO_BUILDCOMPONENTPRE for
    /// each further blueprint, and finally FINISHED; FinishJob also forces FINISHED.
    /// </summary>
    public enum PROGESSSTATE
    {
        GO_TO_BUILDCOMPONENTPRE,
        WORK,
        FINISHED
    }

    /// <summary>
    /// How many neighbouring blueprints a multi job takes at most.
    /// </summary>
    public const int MULTI_MAX_COUNT = 8;

    /// <summary>
    /// Build progress a colonist adds per second.
    /// </summary>
    public const float UNITS_PER_SECOND = 1f;

    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobBuildBuildComponentPre),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.BUILDER
    };

    public CHECK_TYPE CheckType;
    public PROGESSSTATE ProgressState;
    /// <summary>
    /// Kept in the order of the NTS ids, so the first entry is the blueprint the initial path leads
    /// to; ids that no longer resolve are left out by ReInit, so this list can be shorter than the
    /// id array.
    /// </summary>
    public List<BuildComponentPre> BuildComponentsPre = new List<BuildComponentPre>();
    /// <summary>
    /// When this reaches BuildComponentsPre.Count, CurrentBuildComponentPre turns null, and
    /// UpdateJob reads that as the end of the job.
    /// </summary>
    public int CurrentIndex;

    public BuildComponentPre CurrentBuildComponentPre
    {
        // Gives null past the end instead of throwing; with three blueprints and CurrentIndex 3
        // the result is null.
        get { return CurrentIndex < BuildComponentsPre.Count ? BuildComponentsPre[CurrentIndex] : null; }
    }

    /// <summary>
    /// base.ReInit has to run first because it sets CurrentNpc, which the lock calls below use as
    /// the locking colonist and as the owner.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobBuildBuildComponentPreInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        CheckType = (CHECK_TYPE)nts.CheckType;
        BuildComponentsPre.Clear();
        foreach (int id in nts.NTIdentityIDsBuildComponentPre)
        {
            BuildComponentPre buildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(id);
            if (buildComponentPre != null)
            {
                buildComponentPre.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
                BuildComponentsPre.Add(buildComponentPre);
            }
        }
        // Always restarts at the first blueprint in the walking state, matching the path that
        // InitNTSAndPath has just set up.
        CurrentIndex = 0;
        ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENTPRE;
    }

    public override string GetDescriptionFromJob()
    {
        // Null also covers the moment after the last blueprint is built, when
        // CurrentBuildComponentPre is already null.
        if (IsClientInvalid || CurrentBuildComponentPre == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_build"), CurrentBuildComponentPre.ItemBuildComponent.PSIItem.Title);
    }

    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        UpdateJob();
        // Only the server ends the job, with the finished reason; a client that reaches FINISHED
        // just stops stepping.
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
        UpdateJob();
    }

    /// <summary>
    /// Walk to the build block, then work: the colonist is a worker of the blueprint's progress
    /// until it is complete, when the server makes it its component; then the next blueprint of a multi job follows (walking there first
    /// when it has another build block).
    /// </summary>
    private void UpdateJob()
    {
        if (ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENTPRE)
        {
            // The job stays in the walking state until the path reports IS_READY; after that it
            // falls through to the work step within the same update.
            if (UpdateNpcJobGoingToTerrainBlock() != STATUS_PROGRESSSTATE.IS_READY)
            {
                return;
            }
            ProgressState = PROGESSSTATE.WORK;
            // The worker is registered with the current game time, and UpdateProgress below
            // advances the build progress by that time on every update.
            CurrentBuildComponentPre.NTProgressController.AddWorker(UNITS_PER_SECOND, NTTimeManager.NTTimeGame);
            CurrentNpc.NpcEffectController.Play(NpcEffectController.TYPE.BUILD);
        }
        // Covers FINISHED, so an update after the end does nothing.
        if (ProgressState != PROGESSSTATE.WORK)
        {
            return;
        }
        NTProgressController progress = CurrentBuildComponentPre.NTProgressController;
        progress.UpdateProgress(NTTimeManager.NTTimeGame);
        if (!progress.IsFinished())
        {
            return;
        }
        // The worker is removed on every peer, but only the server unlocks the blueprint and turns
        // it into its component.
        progress.RemoveWorker(NTTimeManager.NTTimeGame);
        CurrentNpc.NpcEffectController.Stop();
        if (NTSettings.IsServer())
        {
            CurrentBuildComponentPre.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
            MainManager.BuildingManager.BuildBuildComponentServer(CurrentBuildComponentPre, CurrentNpc);
        }
        // Moves to the next blueprint of a multi job; a single job ends here.
        CurrentIndex++;
        if (CurrentBuildComponentPre == null)
        {
            ProgressState = PROGESSSTATE.FINISHED;
            return;
        }
        float endRotation = -1f;
        // The build block of the next blueprint is searched again from the colonist's current
        // spot; if there is none, the job ends and the blueprints it did not build stay locked
        // until FinishJob unlocks them.
        TerrainBlock terrainBlock = CurrentBuildComponentPre.GetValidTerrainBlockForNpcBuild(CurrentNpc, ref endRotation);
        if (terrainBlock == null)
        {
            ProgressState = PROGESSSTATE.FINISHED;
            return;
        }
        // Builds a new path to the next build block and goes back to walking, so the next worker
        // is added only on arrival.
        ReInitPath(NTS_CreatureJobNpcInit.ConvertFrom(CurrentNpc, terrainBlock, endRotation));
        ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENTPRE;
    }

    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
        if (reason != null)
        {
            return reason;
        }
        // Only the current blueprint is checked; one that is missing, destroyed or has no status
        // controller ends the job, unless the job has already finished.
        if (ProgressState != PROGESSSTATE.FINISHED && (CurrentBuildComponentPre == null || CurrentBuildComponentPre.BuildComponentStatusControllerPre == null || CurrentBuildComponentPre.BuildComponentStatusControllerPre.IsDestroyed))
        {
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        if (CurrentNpc != null)
        {
            // Only the WORK state has a worker attached; the IsWorkerConnected test stops a second
            // removal of a worker that is already gone.
            if (ProgressState == PROGESSSTATE.WORK && CurrentBuildComponentPre != null)
            {
                CurrentNpc.NpcEffectController.Stop();
                if (CurrentBuildComponentPre.NTProgressController.IsWorkerConnected)
                {
                    CurrentBuildComponentPre.NTProgressController.RemoveWorker(NTTimeManager.NTTimeGame);
                }
            }
            // Unlocks every blueprint in the list, built ones included, and skips null entries.
            foreach (BuildComponentPre buildComponentPre in BuildComponentsPre)
            {
                if (buildComponentPre != null)
                {
                    buildComponentPre.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
                }
            }
        }
        // FINISHED is set before the base call, so a later UpdateJob or
        // CheckIfJobAlreadyValidServer does nothing.
        ProgressState = PROGESSSTATE.FINISHED;
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobBuildBuildComponentPre CreateFromNTS(NTS_NpcJobBuildBuildComponentPreInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        // The colonist's current job is ended first, with the finish reason carried in the NTS,
        // before the new job is created and set.
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobBuildBuildComponentPre job = new NpcJobBuildBuildComponentPre();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    public static bool CheckNTSValidServer(ref NTS_NpcJobBuildBuildComponentPreInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        CHECK_TYPE checkType = (CHECK_TYPE)nts.CheckType;

        // FROM_COMBAT uses the check that ignores the combat state; any other CheckType value
        // takes that same branch.
        if (checkType == CHECK_TYPE.NORMAL)
        {
            if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
            {
                return false;
            }
        }
        else if (!JVF.CheckCreatureGeneralValidIgnoreCombat(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        // An NTS with no blueprint ids is rejected as UNKNOWN.
        if (nts.NTIdentityIDsBuildComponentPre == null || nts.NTIdentityIDsBuildComponentPre.Length == 0)
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        foreach (int id in nts.NTIdentityIDsBuildComponentPre)
        {
            BuildComponentPre buildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(id);
            if (!JVF.CheckBuildComponentValid(npc, buildComponentPre, ref invalid, true))
            {
                return false;
            }
            // Every blueprint must be ready for building and either unlocked or locked by this
            // same colonist.
            if (!buildComponentPre.IsReadyForBuild() || (buildComponentPre.IsLocked() && buildComponentPre.GetLockedObject() != npc))
            {
                invalid = JVF.INVALID.UNKNOWN;
                return false;
            }
        }
        // The path in the NTS must still be valid for the colonist's navigator.
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Building one blueprint: null for another owner's; invalid while items are missing, while
    /// items lie on it, when someone else builds it or no build block is reachable.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, BuildComponentPre buildComponentPre, CHECK_TYPE checkType)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        float endRotation = -1f;
        TerrainBlock terrainBlock = null;
        if (!CheckBuildComponentPre(npc, buildComponentPre, ref jobSelectInfo, ref terrainBlock, ref endRotation))
        {
            return jobSelectInfo;
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_build_command"), buildComponentPre.ItemBuildComponent.PSIItem.Title);
        jobSelectInfo.NTS = CreateNTS(npc, checkType, new List<BuildComponentPre>() { buildComponentPre }, terrainBlock, endRotation);
        return jobSelectInfo.RetValidWithMsg(msg);
    }

    /// <summary>
    /// Building a row of blueprints (foundations, roofs): the given one first, then up to
    /// MULTI_MAX_COUNT ready, free blueprints of the same kind next to the ones taken.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoMulti(Npc npc, BuildComponentPre buildComponentPre, CHECK_TYPE checkType)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);
        float endRotation = -1f;
        TerrainBlock terrainBlock = null;
        if (!CheckBuildComponentPre(npc, buildComponentPre, ref jobSelectInfo, ref terrainBlock, ref endRotation))
        {
            return jobSelectInfo;
        }
        List<BuildComponentPre> buildComponentsPre = new List<BuildComponentPre>() { buildComponentPre };
        // This is a single pass over all blueprints, so a candidate is joined only if it touches
        // one already taken at the moment it is seen. With (0,0,0) taken, a candidate at (2,0,0)
        // that comes before (1,0,0) is skipped.
        foreach (BuildComponentPre other in MainManager.BuildingManager.BuildPreManager.BuildComponentsPre)
        {
            if (buildComponentsPre.Count >= MULTI_MAX_COUNT)
            {
                break;
            }
            // Candidates must have the same item and owner, be free and ready, and have no items
            // lying on them.
            if (other == buildComponentPre || other.ItemBuildComponent != buildComponentPre.ItemBuildComponent || other.NTIdentity.OwnerID != npc.NTIdentity.OwnerID ||
                other.IsLocked() || !other.IsReadyForBuild() || other.GetBlockedItemContainer() != null)
            {
                continue;
            }
            foreach (BuildComponentPre taken in buildComponentsPre)
            {
                Vector3Int d = other.TerrainBlock.TerrainBlockIndex - taken.TerrainBlock.TerrainBlockIndex;
                // Neighbours share a level and differ by one step in x or z; d=(1,0,0) passes,
                // while a diagonal (1,0,1) sums to 2 and fails.
                if (d.y == 0 && Mathf.Abs(d.x) + Mathf.Abs(d.z) == 1)
                {
                    buildComponentsPre.Add(other);
                    break;
                }
            }
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_build_command"), buildComponentPre.ItemBuildComponent.PSIItem.Title);
        // The path leads only to the first blueprint's block; UpdateJob finds the blocks of the
        // others later.
        jobSelectInfo.NTS = CreateNTS(npc, checkType, buildComponentsPre, terrainBlock, endRotation);
        return jobSelectInfo.RetValidWithMsg(msg);
    }

    private static bool CheckBuildComponentPre(Npc npc, BuildComponentPre buildComponentPre, ref JobSelectInfo jobSelectInfo, ref TerrainBlock terrainBlock, ref float endRotation)
    {
        // A null blueprint or one of another owner gives RetNull and not an invalid entry, so it
        // is not offered at all.
        if (buildComponentPre == null || buildComponentPre.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
        {
            jobSelectInfo = jobSelectInfo.RetNull();
            return false;
        }
        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_build_command"), buildComponentPre.ItemBuildComponent.PSIItem.Title);
        if (!buildComponentPre.IsReadyForBuild())
        {
            jobSelectInfo = jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
            return false;
        }
        if (buildComponentPre.GetBlockedItemContainer() != null)
        {
            jobSelectInfo = jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
            return false;
        }
        // A lock held by this same colonist does not block it.
        if (buildComponentPre.IsLocked() && buildComponentPre.GetLockedObject() != npc)
        {
            jobSelectInfo = jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponentPre.GetLockedObject()), JVF.INVALID.UNKNOWN);
            return false;
        }
        // The block and the end rotation go back to the caller through ref; endRotation stays -1
        // unless the lookup sets it.
        terrainBlock = buildComponentPre.GetValidTerrainBlockForNpcBuild(npc, ref endRotation);
        if (terrainBlock == null)
        {
            jobSelectInfo = jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
            return false;
        }
        return true;
    }

    public static NTS_NpcJobBuildBuildComponentPreInit CreateNTS(Npc npc, CHECK_TYPE checkType, List<BuildComponentPre> buildComponentsPre, TerrainBlock terrainBlock, float endRotation)
    {
        // The id order follows the list, and ReInit rebuilds BuildComponentsPre in that same
        // order.
        int[] ids = new int[buildComponentsPre.Count];
        for (int i = 0; i < buildComponentsPre.Count; i++)
        {
            ids[i] = buildComponentsPre[i].NTIdentity.ID;
        }
        return new NTS_NpcJobBuildBuildComponentPreInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlock, endRotation),
            CheckType = (byte)checkType,
            NTIdentityIDsBuildComponentPre = ids
        };
    }
}
