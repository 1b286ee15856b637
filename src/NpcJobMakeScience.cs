using System;
using UnityEngine;

/// <summary>
/// A colonist researches at a science station: it walks to the station's work block, takes the
/// station for itself and works there (the station is marked in use by a colonist, which drives
/// the station's research effect and consumption) until the station loses power or fuel, is
/// destroyed, or the job is replaced. While it works, the host counts its research: each ItemSP.Value
/// seconds of game time add a point of the station's science type (ScienceManager). A job at the
/// station the colonist already works at is a continuation (IsContinueJob), which the job search
/// uses to leave a running research alone.
/// </summary>
public class NpcJobMakeScience : CreatureJob
{
    public enum PROGESSSTATE
    {
        GO_TO_BUILDCOMPONENT,
        WORK,
        FINISHED
    }

    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobMakeScience),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.SCIENCE
    };

    public PROGESSSTATE ProgressState;

    public BuildComponent BuildComponent;

    /// <summary>
    /// Host: the work done towards the next science point.
    /// </summary>
    public float AchievedValueProject;

    protected void ReInit(Npc npc, NTS_NpcJobMakeScienceInit nts)
    {
        base.ReInit(npc, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
        BuildComponent.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);

        ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
    }

    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid || BuildComponent == null)
        {
            return null;
        }
        return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_science"), BuildComponent.ItemBuildComponent.PSIItem.Title);
    }

    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        UpdateJob(NTTimeManager.NTTimeGame);
    }

    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        if (CheckClientInvalid())
        {
            return;
        }
        UpdateJob(NTTimeManager.NTTimeGame);
    }

    /// <summary>
    /// Walks to the station; once there the colonist works at it: the station is set in use and its
    /// tool effect plays until the job ends, and on the host the research goes on.
    /// </summary>
    private void UpdateJob(long timeStamp)
    {
        if (ProgressState == PROGESSSTATE.WORK && NTSettings.IsServer())
        {
            UpdateResearchServer();
            return;
        }
        if (ProgressState != PROGESSSTATE.GO_TO_BUILDCOMPONENT)
        {
            return;
        }
        if (UpdateNpcJobBuildComponentNpcJobServerOrClient() != STATUS_PROGRESSSTATE.IS_READY)
        {
            return;
        }
        ProgressState = PROGESSSTATE.WORK;
        BuildComponent.SetInUseColonist(true, timeStamp);
        CurrentNpc.NpcEffectController.Play(BuildComponent);
    }

    private void UpdateResearchServer()
    {
        int scienceType = ((ItemBuildComponentScience)BuildComponent.ItemBuildComponent).PSIBuildScienceInfo.ScienceTypeID;
        ItemSP itemSP = ItemDataBase.GetItemSPByID(scienceType);
        if (itemSP == null)
        {
            return;
        }
        AchievedValueProject += NTTimeManager.DELTA;
        if (AchievedValueProject < itemSP.Value)
        {
            return;
        }
        AchievedValueProject -= itemSP.Value;
        MainManager.ScienceManager.AddSciencePointServer(CurrentNpc, scienceType);
        // After each point the colonist looks for work again: a running research is kept unless
        // a job of a higher priority is found.
        NpcJobManager.FinishJobsScienceContinueServer(new System.Collections.Generic.List<Creature> { CurrentNpc }, JOB_FINISHREASON_FINISHED);
    }

    private STATUS_PROGRESSSTATE UpdateNpcJobBuildComponentNpcJobServerOrClient()
    {
        if (NTSettings.IsServer())
        {
            return UpdateNpcJobBuildComponentNpcJobServer(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO);
        }
        return UpdateNpcJobBuildComponentNpcJobClient(BuildComponent, BUILDCOMPONENT_ACTION_TYPE.DO);
    }

    /// <summary>
    /// The research stops when the station is gone, switched off by its owner, without power or
    /// fuel, or when the owner has nothing left to research.
    /// </summary>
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
        if (BuildComponent.BCM.IsForbid())
        {
            return JOB_FINISHREASON_FORBIDDEN;
        }
        if (!BuildComponent.BCM.IsPowerValid())
        {
            return JOB_FINISHREASON_NO_POWER;
        }
        if (!BuildComponent.BCM.IsFuelValid())
        {
            return JOB_FINISHREASON_NO_FUEL;
        }
        if (MainManager.ScienceManager.GetCurrentScienceField(CurrentNpc.NTIdentity.OwnerID) == null)
        {
            return JOB_FINISHREASON_FINISHED;
        }
        return null;
    }

    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        if (BuildComponent != null && CurrentNpc != null)
        {
            if (ProgressState == PROGESSSTATE.WORK)
            {
                CurrentNpc.NpcEffectController.Stop();
                BuildComponent.SetInUseColonist(false, NTTimeManager.NTTimeGame);
            }
            BuildComponent.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
        }
        ProgressState = PROGESSSTATE.FINISHED;
        base.FinishJob(npcJobFinishReason, nextJob);
    }

    public static NpcJobMakeScience CreateFromNTS(NTS_NpcJobMakeScienceInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);

        // A continuation keeps the running job: nothing is replaced.
        NpcJobMakeScience running = npc.NpcJobController.CurrentJob as NpcJobMakeScience;
        if (nts.IsContinueJob && running != null && running.BuildComponent != null && running.BuildComponent.NTIdentity.ID == nts.NTIdentityIDBuildComponent)
        {
            return running;
        }

        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobMakeScience job = new NpcJobMakeScience();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);

        return job;
    }

    public static bool CheckNTSValidServer(ref NTS_NpcJobMakeScienceInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }
        if (!(buildComponent is BuildComponentScience))
        {
            invalid = JVF.INVALID.UNKNOWN;
            return false;
        }
        if (!JVF.CheckBuildComponentValid(npc, buildComponent, ref invalid, true))
        {
            return false;
        }
        if (!nts.IsContinueJob && buildComponent.IsLocked() && buildComponent.GetLockedObject() != npc)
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
    /// Research at a station: null for anything but a science station of the colonist's owner, or
    /// while the owner has nothing left to research;
    /// invalid when it is switched off, lacks power or fuel, is used by another colonist or cannot
    /// be reached.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, BuildComponent buildComponent)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);

        BuildComponentScience buildComponentScience = buildComponent as BuildComponentScience;
        if (buildComponentScience == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || MainManager.ScienceManager.GetCurrentScienceField(npc.NTIdentity.OwnerID) == null)
        {
            return jobSelectInfo.RetNull();
        }

        string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_science_command"), buildComponent.ItemBuildComponent.PSIItem.Title);

        if (buildComponent.BCM.IsForbid())
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
        }
        if (!buildComponent.BCM.IsPowerValid() || !buildComponent.BCM.IsFuelValid())
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
        }

        bool isContinueJob = false;
        if (buildComponent.IsLocked())
        {
            if (buildComponent.GetLockedObject() != npc)
            {
                return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(buildComponent.GetLockedObject()), JVF.INVALID.UNKNOWN);
            }
            isContinueJob = npc.NpcJobController.CurrentJob is NpcJobMakeScience;
        }

        float endRotation = -1f;
        TerrainBlock terrainBlockWork = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
        if (terrainBlockWork == null)
        {
            return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }

        jobSelectInfo.NTS = CreateNTS(npc, buildComponent, terrainBlockWork, endRotation, isContinueJob);
        return jobSelectInfo.RetValidWithMsg(msg);
    }

    public static NTS_NpcJobMakeScienceInit CreateNTS(Npc npc, BuildComponent buildComponent, TerrainBlock terrainBlockWork, float endRotation, bool isContinueJob)
    {
        return new NTS_NpcJobMakeScienceInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlockWork, endRotation),
            NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
            IsContinueJob = isContinueJob
        };
    }
}
