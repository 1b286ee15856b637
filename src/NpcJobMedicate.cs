/*
 * Runs an NPC job that fetches medicine and uses it on the NPC itself or on another NPC lying in a
 * bed, in either a default mode or a radiation mode. Static selection methods pick a target and a
 * medicine stack, work out how many units are needed, and pack everything into an
 * NTS_NpcJobMedicateInit. The server checks that message in CheckNTSValidServer, CreateFromNTS
 * builds the job, and ReInit locks both the item collector and the target's medicate lock. Each
 * tick, the update methods move ProgressState from collecting to walking to medicating, and only
 * the server path applies the medicine and finishes the job. FinishJob releases what ReInit and
 * the update set up, and Save and Load store and restore the state through IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcJobMedicate : CreatureJob
{
    /// <summary>
    /// Job info for default medication. GetRightJobInfo returns it for MEDICATE_TYPE.DEFAULT, and
    /// it carries the doctor icon.
    /// </summary>
    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobMedicate),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.DOCTOR
    };
    /// <summary>
    /// Job info returned by GetRightJobInfo for every medicate type other than DEFAULT. It differs
    /// from NpcJobInfo only in its icon type.
    /// </summary>
    public static JobInfo NpcJobInfoMRP = new JobInfo()
    {
        TypeJob = typeof(NpcJobMedicate),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.MEDICATE_RADIATION_POISONING
    };



    /// <summary>
    /// Collects the medicine stack the NPC carries to the target. It stays locked to this NPC from
    /// ReInit or Load until FinishJob unlocks it.
    /// </summary>
    public ItemContainerCollector ItemContainerCollector;

    /// <summary>
    /// Medicine item whose MedicineValue or RadiationRemoveFactor scales the amount applied when
    /// progress finishes. ReInit reads it from the collector's current container, and Load looks it
    /// up by saved ID.
    /// </summary>
    public ItemMedicine ItemMedicine;

    /// <summary>
    /// Status controller of the NPC being treated. Its TProgressLockMedicate is held for the length
    /// of the job, and its NTProgressControllerMedicate holds the shared medication progress.
    /// </summary>
    public CreatureStatusController StatusControllerMedicate;

    /// <summary>
    /// Says whether the target is the job's own NPC. It is derived from StatusControllerMedicate
    /// and not saved, and it decides whether the walk to a bed is skipped.
    /// </summary>
    public TYPE Type;

    public MEDICATE_TYPE MedicateType;

    /// <summary>
    /// HOSPITALBED for jobs built from another NPC's bed, DEFAULT for self jobs.
    /// CheckNTSValidServer passes it on to the collector validation.
    /// </summary>
    public JOB_TYPE JobType;

    /// <summary>
    /// Current step of the state machine that both update methods run. It starts at
    /// ITEMCONTAINER_COLLECTOR by default and is saved and restored.
    /// </summary>
    public PROGESSSTATE ProgressState;

    

    /// <summary>
    /// Builds the job from a network message. The base class must be initialised with the job info
    /// for the medicate type before the path is set up from the same message, and only then is the
    /// job's own state filled in.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobMedicateInit nts)
    {
        base.ReInit(npc, GetRightJobInfo((MEDICATE_TYPE)nts.MedicateType));
        base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
        this.MedicateType = (MEDICATE_TYPE)nts.MedicateType;
        this.JobType = (JOB_TYPE)nts.JobType;
        // Rebuilds the collector from the message and locks it to this NPC's owner, so other jobs
        // cannot take the same stack.
        this.ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
        this.ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        // The medicine is taken from whatever item the collector's current container holds. The
        // cast assumes that item is an ItemMedicine, as the selection methods ensure.
        this.ItemMedicine = (ItemMedicine)ItemContainerCollector.GetCurrentItemContainer().ItemSlot.ItemUnit.Item;
        // Looks up the target by its network identity ID and takes its medicate lock. This lock is
        // what makes later selection attempts on this target return an "used" message.
        this.StatusControllerMedicate = (CreatureStatusController)StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityIDStatusControllerMedicate);
        this.StatusControllerMedicate.TProgressLockMedicate.SetLockedNT(CurrentCreature, true, CurrentCreature.NTIdentity.OwnerID);
        // Compares controllers by reference. A job built for the NPC's own status controller is a
        // self job; any other target is treated as another NPC.
        this.Type = CurrentNpc.NpcStatusController == this.StatusControllerMedicate ? TYPE.MEDICATE_MYSELF : TYPE.MEDICATE_OTHER;
    }

    /// <summary>
    /// Restores a saved job, which is the counterpart of Save. Unlike ReInit, it sets the progress
    /// icon directly and resolves the target and medicine from stored IDs.
    /// </summary>
    public void Load(SaveNpcJobMedicate save)
    {
        this.ProgressState = save.ProgressState;
        this.MedicateType = save.MedicateType;
        this.JobType = save.JobType;
        JobInfo jobInfo = GetRightJobInfo(this.MedicateType);
        // The job info is resolved again from the medicate type, so a radiation job gets its own
        // icon back.
        CurrentNpc.UIIconWorkProgressPanelScript.SetIcon(MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType).SpriteInvalid);
        this.StatusControllerMedicate = (CreatureStatusController)StatusController.GetStatusControllerOfNTIdentityID(save.NTIdentidyIDStatusControllerMedicate);
        this.ItemMedicine = ItemDataBase.GetItemByID<ItemMedicine>(save.ItemMedicineID);

        this.ItemContainerCollector = new ItemContainerCollector();
        this.ItemContainerCollector.Load(save.SaveItemContainerCollector);
        this.ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);
        // The target lock is taken only when nothing holds it yet, so an existing holder is left
        // in place.
        if (!StatusControllerMedicate.TProgressLockMedicate.IsLocked())
        {
            StatusControllerMedicate.TProgressLockMedicate.SetLockedNT(CurrentCreature, true, CurrentCreature.NTIdentity.OwnerID);
        }
        // A job saved mid-treatment reopens the progress panel at the target's current progress,
        // for example 0.4 if 40% was done.
        if (this.ProgressState == PROGESSSTATE.MEDICATE)
        {
            CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
        }
        this.Type = CurrentNpc.NpcStatusController == this.StatusControllerMedicate ? TYPE.MEDICATE_MYSELF : TYPE.MEDICATE_OTHER;
    }

    /// <summary>
    /// Builds the localised status text from three things: whether the target is the NPC's own
    /// controller, the medicate type, and the progress state. It returns null when the client state
    /// is invalid or when no branch matches, for example in FINISHED or in a self job's
    /// GO_TO_LOCATION.
    /// </summary>
    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid)
        {
            return null;

        }
        if (CurrentNpc.NpcStatusController == this.StatusControllerMedicate)
        {
            if (this.MedicateType == MEDICATE_TYPE.DEFAULT)
            {
                if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_self00"), StatusControllerMedicate.GetName());
                }
                if (this.ProgressState == PROGESSSTATE.MEDICATE)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_self01"), StatusControllerMedicate.GetName());
                }
            }
            // Radiation texts take a second value, the title of item 204.
            if (this.MedicateType == MEDICATE_TYPE.RADIATION)
            {
                if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_poisoning_self00"), StatusControllerMedicate.GetName(), ItemDataBase.GetItemSEByID(204).Title);
                }
                if (this.ProgressState == PROGESSSTATE.MEDICATE)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_poisoning_self01"), StatusControllerMedicate.GetName(), ItemDataBase.GetItemSEByID(204).Title);
                }
            }
        }
        else
        {
            if (this.MedicateType == MEDICATE_TYPE.DEFAULT)
            {
                if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_other00"), StatusControllerMedicate.GetName());
                }
                // Walking to another NPC reuses the same "00" text as collecting, so the text only
                // changes once medication starts.
                if (this.ProgressState == PROGESSSTATE.GO_TO_LOCATION)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_other00"), StatusControllerMedicate.GetName());
                }
                if (this.ProgressState == PROGESSSTATE.MEDICATE)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_other01"), StatusControllerMedicate.GetName());
                }
            }
            if (this.MedicateType == MEDICATE_TYPE.RADIATION)
            {
                if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_poisoning_other00"), StatusControllerMedicate.GetName(), ItemDataBase.GetItemSEByID(204).Title);
                }
                if (this.ProgressState == PROGESSSTATE.GO_TO_LOCATION)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_poisoning_other00"), StatusControllerMedicate.GetName(), ItemDataBase.GetItemSEByID(204).Title);
                }
                if (this.ProgressState == PROGESSSTATE.MEDICATE)
                {
                    return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_medicate_poisoning_other01"), StatusControllerMedicate.GetName(), ItemDataBase.GetItemSEByID(204).Title);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Server tick. The three state blocks are plain ifs, not else-ifs, so one tick can pass from
    /// collecting straight into medicating and from finished medication into finishing the job.
    /// </summary>
    public override void UpdateJobServer()
    {
        base.UpdateJobServer();
        // Runs before any state work. When it returns true, the job has already been finished with
        // a reason and must not be touched further this tick.
        if (CheckJobBreakUpServer())
        {
            return;
        }

        if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            // IS_INVALID stops this tick. IS_READY advances the state. Any other status leaves the
            // state unchanged, so the following blocks skip this tick.
            STATUS_PROGRESSSTATE statusProgressStateCollector = base.UpdateNpcJobItemContainerCollectorServer(this.ItemContainerCollector);
            if (statusProgressStateCollector == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (statusProgressStateCollector == STATUS_PROGRESSSTATE.IS_READY)
            {
                // A self job medicates in place. Another NPC first needs the walk to the bed tile
                // that was stored in the path.
                if (this.Type == TYPE.MEDICATE_MYSELF)
                {
                    // Registers this NPC as a worker on the target's progress controller before it
                    // enters MEDICATE. FinishJob undoes this when the job ends early.
                    NpcAttributeManager.NTProgressControllerAddWorkerServer(StatusControllerMedicate.GetNTIdentity().ID, StatusControllerMedicate.NTProgressControllerMedicate, NpcAttributeManager.NTP_OBJECTTYPE.MEDICATE);
                    CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
                    this.ProgressState = PROGESSSTATE.MEDICATE;
                }
                else
                {
                    this.ProgressState = PROGESSSTATE.GO_TO_LOCATION;
                }
            }
        }

        if (this.ProgressState == PROGESSSTATE.GO_TO_LOCATION)
        {
            // Follows the path set up from the message. It reaches this point only for jobs with
            // Type MEDICATE_OTHER, since self jobs skip GO_TO_LOCATION.
            STATUS_PROGRESSSTATE statusProgressStateGoingTo = UpdateNpcJobGoingToTerrainBlock();
            if (statusProgressStateGoingTo == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (statusProgressStateGoingTo == STATUS_PROGRESSSTATE.IS_READY)
            {
                NpcAttributeManager.NTProgressControllerAddWorkerServer(StatusControllerMedicate.GetNTIdentity().ID, StatusControllerMedicate.NTProgressControllerMedicate, NpcAttributeManager.NTP_OBJECTTYPE.MEDICATE);
                CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
                this.ProgressState = PROGESSSTATE.MEDICATE;
            }
        }

        if (this.ProgressState == PROGESSSTATE.MEDICATE)
        {
            // The speed module advances the shared progress using game time. Completion is then
            // read from the progress controller itself, and the panel fill mirrors it as a 0 to 1
            // value.
            bool finished = CurrentNpc.NpcAttributeController.NpcAttributeSpeedModuleMedicate.UpdateProgressServer(StatusControllerMedicate.NTProgressControllerMedicate, NTTimeManager.NTTimeGame);
            CurrentNpc.UIIconWorkProgressPanelScript.SetFillAmount(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
            if (StatusControllerMedicate.NTProgressControllerMedicate.IsFinished())
            {
                if (this.MedicateType == MEDICATE_TYPE.DEFAULT)
                {
                    // Heal amount is MedicineValue times the number of units carried. For example,
                    // 20 × 3 units gives 60. Default mode passes 0 for the second amount and -1 as
                    // the last argument.
                    StatusManager.NTSendMedicateServer(CurrentNpc, StatusControllerMedicate, (this.ItemMedicine.PSIMedicine.MedicineValue) * CurrentNpc.NpcItemUseController.ItemUnitTransport.Count, 0, -1);
                }
                else
                {
                    // Radiation mode also passes RadiationRemoveFactor times the units carried,
                    // together with the ID 204 that this file uses for every poisoning check.
                    StatusManager.NTSendMedicateServer(CurrentNpc, StatusControllerMedicate, (this.ItemMedicine.PSIMedicine.MedicineValue) * CurrentNpc.NpcItemUseController.ItemUnitTransport.Count, (this.ItemMedicine.PSIMedicine.RadiationRemoveFactor) * CurrentNpc.NpcItemUseController.ItemUnitTransport.Count, 204);
                }
                // The carried units are used up and the shared progress is reset, so a later
                // treatment starts from zero. Setting FINISHED also makes FinishJob skip removing
                // the worker.
                CurrentNpc.NpcItemUseController.Clear();
                StatusControllerMedicate.NTProgressControllerMedicate.FullReset();
                this.ProgressState = PROGESSSTATE.FINISHED;
            }

        }


        // Reached in the same tick as the medication finishing, which ends the job with the
        // finished reason.
        if (this.ProgressState == PROGESSSTATE.FINISHED)
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }

    /// <summary>
    /// Checks in a fixed order whether the job has to end: target gone, target dead or fully
    /// blocked, target no longer needs this kind of treatment, or another NPC not in a bed. Each
    /// case finishes the job with its own reason and returns true. It returns false only when all
    /// checks pass.
    /// </summary>
    private bool CheckJobBreakUpServer()
    {
        if (this.StatusControllerMedicate == null || this.StatusControllerMedicate.IsDestroyed)
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_CREATURE_DESTROYED);
            return true;
        }
        if (this.StatusControllerMedicate.IsDead() || this.StatusControllerMedicate.IsBlockedAll())
        {
            NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_TARGET_DIED);
            return true;
        }
        if (this.MedicateType == MEDICATE_TYPE.DEFAULT)
        {
            // Default jobs end once IsToMedicate turns false, for example when the target was
            // healed by another source.
            if (!this.StatusControllerMedicate.IsToMedicate())
            {
                NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_NOT_TO_MEDICATE);
                return true;
            }
        }
        else if (this.MedicateType == MEDICATE_TYPE.RADIATION)
        {
            if (!this.StatusControllerMedicate.IsToMedicatePoisoning(204))
            {
                NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_NOT_TO_MEDICATE);
                return true;
            }
        }
        // Another NPC must stay in a bed for the whole job. A self job has no bed requirement.
        if (this.Type == TYPE.MEDICATE_OTHER)
        {
            if (this.StatusControllerMedicate.BedNpcSlotCurrent == null)
            {
                NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_MEDICATE_NOT_IN_BED);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Client tick. It mirrors the server's state changes so the progress panel and movement match.
    /// It never registers workers, applies medicine or finishes the job; it only waits for the
    /// server to end it.
    /// </summary>
    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        if (CheckClientInvalid())
        {
            return;
        }

        if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            // Uses the client variant of the collector update. The return values are handled as on
            // the server.
            STATUS_PROGRESSSTATE statusProgressStateCollector = base.UpdateNpcJobItemContainerCollectorClient(this.ItemContainerCollector);
            if (statusProgressStateCollector == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (statusProgressStateCollector == STATUS_PROGRESSSTATE.IS_READY)
            {
                if (this.Type == TYPE.MEDICATE_MYSELF)
                {
                    CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
                    this.ProgressState = PROGESSSTATE.MEDICATE;
                }
                else
                {
                    this.ProgressState = PROGESSSTATE.GO_TO_LOCATION;
                }
            }
        }

        if (this.ProgressState == PROGESSSTATE.GO_TO_LOCATION)
        {
            STATUS_PROGRESSSTATE statusProgressStateGoingTo = UpdateNpcJobGoingToTerrainBlock();
            if (statusProgressStateGoingTo == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            if (statusProgressStateGoingTo == STATUS_PROGRESSSTATE.IS_READY)
            {
                CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
                this.ProgressState = PROGESSSTATE.MEDICATE;
            }
        }

        if (this.ProgressState == PROGESSSTATE.MEDICATE)
        {
            // Client-side progress prediction. The fill drawn here follows the same shared
            // progress controller that the server advances.
            CurrentNpc.NpcAttributeController.NpcAttributeSpeedModuleMedicate.UpdateProgressClient(StatusControllerMedicate.NTProgressControllerMedicate, NTTimeManager.NTTimeGame);
            CurrentNpc.UIIconWorkProgressPanelScript.SetFillAmount(StatusControllerMedicate.NTProgressControllerMedicate.GetProgressValue01());
        }
        if (this.ProgressState == PROGESSSTATE.FINISHED)
        {

        }
    }

    /// <summary>
    /// Reports invalid right away when the job is flagged client-invalid. Otherwise it defers to
    /// the base checks.
    /// </summary>
    protected override bool CheckClientInvalid()
    {
        if (IsClientInvalid)
        {
            return true;
        }
        return base.CheckClientInvalid();
    }

    /// <summary>
    /// Returns the item-container-destroyed reason when the collector's CheckServerAlreadyValid
    /// reports true, and null otherwise. No other condition is checked here.
    /// </summary>
    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        if (this.ItemContainerCollector.CheckServerAlreadyValid())
        {
            return JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
        }
        return null;
    }

    /// <summary>
    /// Releases everything the job holds, whatever the reason for ending: it hides the panel, drops
    /// the carried container, unlocks the collector, then cleans up the target and clears the speed
    /// module.
    /// </summary>
    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        base.FinishJob(npcJobFinishReason, nextJob);
        CurrentNpc.UIIconWorkProgressPanelScript.ReInitFalse();
        CurrentNpc.NpcItemUseController.DropDownItemContainer();
        this.ItemContainerCollector.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
        // The target can be null or destroyed here, as CheckJobBreakUpServer handles. Its cleanup
        // is skipped when the reference is null.
        if (StatusControllerMedicate != null)
        {
            // The worker was registered only on the server. A FINISHED job already reset its
            // progress, so removal is only needed when the job ends early.
            if (ProgressState != PROGESSSTATE.FINISHED && NTSettings.IsServer())
            {
                NpcAttributeManager.NTProgressControllerRemoveWorkerServer(StatusControllerMedicate.GetNTIdentity().ID, StatusControllerMedicate.NTProgressControllerMedicate, NpcAttributeManager.NTP_OBJECTTYPE.MEDICATE);
            }
            // Progress is reset even on an early end, so an interrupted treatment does not keep
            // partial progress for the next job.
            StatusControllerMedicate.NTProgressControllerMedicate.FullReset();

            // Unlocks only when the lock is held. This pairs with Load, which only locks when the
            // lock is free.
            if (StatusControllerMedicate.TProgressLockMedicate.IsLocked())
            {
                StatusControllerMedicate.TProgressLockMedicate.SetLockedNT(CurrentCreature, false, CurrentCreature.NTIdentity.OwnerID);
            }
        }
        if (CurrentNpc != null)
        {
            CurrentNpc.NpcAttributeController.NpcAttributeSpeedModuleMedicate.Clear();
        }
    }
    /// <summary>
    /// Creates the job on receipt of a network message. The NPC's previous job is first ended with
    /// the finish reason decoded from the message, then the new job is initialised and installed.
    /// This order lets the old job release its locks before ReInit takes new ones.
    /// </summary>
    public static NpcJobMedicate CreateFromNTS(NTS_NpcJobMedicateInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
        NpcJobMedicate job = new NpcJobMedicate();

        job.ReInit(npc, nts);

        npc.NpcJobController.SetNewNpcJob(job, null);
        return job;
    }

    
    /// <summary>
    /// Server check of a requested job. It checks the NPC, the item collector, the path, and the
    /// target's type, state and lock, writing the first failure into invalid. On success it
    /// rebuilds the ref message from freshly built objects, so the server forwards its own version
    /// instead of the one it received.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobMedicateInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        StatusController statusController = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityIDStatusControllerMedicate);
        MEDICATE_TYPE medicateType = (MEDICATE_TYPE)nts.MedicateType;
        JOB_TYPE jobType = (JOB_TYPE)nts.JobType;

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid))
        {
            return false;
        }
        // The last argument is false for hospital-bed jobs and true otherwise.
        if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, jobType != JOB_TYPE.HOSPITALBED))
        {
            return false;
        }
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }
        if (statusController == null || !(statusController is CreatureStatusController))
        {
            invalid = JVF.INVALID.STATUSCONTROLLER_NULL;
            return false;
        }
        if (statusController.IsDead() || statusController.IsBlockedAll())
        {
            invalid = JVF.INVALID.TARGET_ISDEAD;
            return false;
        }
        // Another job already holding the target's medicate lock refuses this one, so two jobs
        // cannot treat the same creature at once.
        if (((CreatureStatusController)statusController).TProgressLockMedicate.IsLocked())
        {
            invalid = JVF.INVALID.LOCKED;
            return false;
        }
        // A self job gets no target tile. Another NPC's job keeps the requested path, converted to
        // a terrain block target, along with its end rotation.
        if (npc.NpcStatusController == statusController)
        {
            nts = CreateNTS(npc, new ItemContainerCollector(nts.NTS_ItemContainerCollector), null, (CreatureStatusController)statusController, medicateType, jobType);
        }
        else
        {
            nts = CreateNTS(npc, new ItemContainerCollector(nts.NTS_ItemContainerCollector), NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), (CreatureStatusController)statusController, medicateType, jobType, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
        }
        return true;
    }


    /// <summary>
    /// Maps DEFAULT to NpcJobInfo and any other value to NpcJobInfoMRP.
    /// </summary>
    public static JobInfo GetRightJobInfo(MEDICATE_TYPE medicateType)
    {
        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            return NpcJobInfo;
        }
        else
        {
            return NpcJobInfoMRP;
        }
    }

    /// <summary>
    /// Maps medicine level 1, 2 or 3 to the target's MedicinLevelAllowed0, 1 or 2 flags. Any other
    /// level, or a level whose flag is off, returns false.
    /// </summary>
    private static bool CheckIfItemMedicineIsValid(CreatureStatusController statusController, ItemMedicine item)
    {
        if (item.PSIMedicine.MedicineLevel == 1 && statusController.MedicinLevelAllowed0)
        {
            return true;
        }
        else if (item.PSIMedicine.MedicineLevel == 2 && statusController.MedicinLevelAllowed1)
        {
            return true;
        }
        else if (item.PSIMedicine.MedicineLevel == 3 && statusController.MedicinLevelAllowed2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Automatic self-treatment search. Default treatment is tried first. Radiation is tried only
    /// when the NPC's status flags it, and the first valid result wins. Otherwise the method
    /// returns JobSelectInfo.Null().
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoSelfServer(Npc npc)
    {
        JobSelectInfo jsi = CreateJobSelectInfoStatusControllerSelf(npc, npc.NpcStatusController, MEDICATE_TYPE.DEFAULT);
        if (!jsi.IsInvalid())
        {
            return jsi;
        }
        if (npc.NpcStatusController.IsMedicateRadiation)
        {
            jsi = CreateJobSelectInfoStatusControllerSelf(npc, npc.NpcStatusController, MEDICATE_TYPE.RADIATION);
            if (!jsi.IsInvalid())
            {
                return jsi;
            }
        }
        return JobSelectInfo.Null();
    }

    /// <summary>
    /// Automatic search for another NPC to treat. Without a medical board, every living NPC of the
    /// same owner is searched from the worker's own position with no range limit. With a board,
    /// main-player, allied and neutral NPCs are searched from the board in that order, each only if
    /// that diplomacy type is allowed and within its own range.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoOtherServer(Npc npc)
    {
        BuildComponentNoticeBoard board = AIMedicalManager.GetMedicalBoard(npc.NTIdentity.OwnerID);
        if (board == null)
        {
            List<Npc> mainPlayerNpcs = NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID);
            JobSelectInfo jsi = SearchNpcsMedicate(npc, mainPlayerNpcs, npc.transform.position, float.MaxValue);
            if (!jsi.IsInvalid())
            {
                return jsi;
            }
            return JobSelectInfo.Null();
        }

        bool isMainPlayer = AIMedicalManager.IsDiplomacyTypeMedicateJobAllowed(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.MAINPLAYER);
        if (isMainPlayer)
        {
            //Near board: possible hospital bed search
            List<Npc> mainPlayerNpcs = NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID);
            JobSelectInfo jsiM = SearchNpcsMedicate(npc, mainPlayerNpcs, board.transform.position, AIMedicalManager.GetAIDiplomacyInfoSearchRange(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.MAINPLAYER));
            if (!jsiM.IsInvalid())
            {
                return jsiM;
            }
        }

        bool isAllied = AIMedicalManager.IsDiplomacyTypeMedicateJobAllowed(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.ALLIED);
        if (isAllied)
        {
            //Near board: possible hospital bed search
            List<Npc> alliedNpcs = NpcManager.GetAllAliveNpcsOfDiplomacyType(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.ALLIED);
            JobSelectInfo jsiA = SearchNpcsMedicate(npc, alliedNpcs, board.transform.position, AIMedicalManager.GetAIDiplomacyInfoSearchRange(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.ALLIED));
            if (!jsiA.IsInvalid())
            {
                return jsiA;
            }
        }

        bool isNeutral = AIMedicalManager.IsDiplomacyTypeMedicateJobAllowed(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.NEUTRAL);
        if (isNeutral)
        {
            //Near board: possible hospital bed search
            List<Npc> neutraleNpcs = NpcManager.GetAllAliveNpcsOfDiplomacyType(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.NEUTRAL);
            JobSelectInfo jsiN = SearchNpcsMedicate(npc, neutraleNpcs, board.transform.position, AIMedicalManager.GetAIDiplomacyInfoSearchRange(npc.NTIdentity.OwnerID, AIPlayerManager.DIPLOMACY_TYPE.NEUTRAL));
            if (!jsiN.IsInvalid())
            {
                return jsiN;
            }
        }

        return JobSelectInfo.Null();
    }

    /// <summary>
    /// Scratch list shared by every call of SearchNpcsMedicate and cleared at its start, so its
    /// contents are only valid during one call.
    /// </summary>
    private static List<Npc> npsFinalSearch = new List<Npc>();

    /// <summary>
    /// Collects the candidates within maxRange of searchPosition through TDistanceSearch, in the
    /// order TDistanceMembers gives them. It then runs two passes. The first tries default
    /// treatment on every candidate. The second tries radiation only on candidates flagged for it,
    /// so a default job anywhere in range is preferred over any radiation job. The worker itself is
    /// skipped in both passes.
    /// </summary>
    private static JobSelectInfo SearchNpcsMedicate(Npc npc, List<Npc> npcs, Vector3 searchPosition, float maxRange)
    {
        npsFinalSearch.Clear();
        TDistanceSearch.Clear();
        foreach (Npc ni in npcs)
        {
            TDistanceSearch.Add(ni, ni.transform.position);
        }
        TDistanceSearch.SearchSL(searchPosition, maxRange, TDistanceSearch.MODE.SEARCH_3D, false);
        foreach (TDistanceMember tdm in TDistanceSearch.TDistanceMembers)
        {
            npsFinalSearch.Add((Npc)tdm.ReferencedObject);
        }
        foreach (Npc ni in npsFinalSearch)
        {
            if (ni == npc)
            {
                continue;
            }
            JobSelectInfo jsi = CreateJobSelectInfoStatusControllerOther(npc, ni.NpcStatusController, MEDICATE_TYPE.DEFAULT);
            if (!jsi.IsInvalid())
            {
                return jsi;
            }
        }
        foreach (Npc ni in npsFinalSearch)
        {
            if (ni == npc)
            {
                continue;
            }
            if (!ni.NpcStatusController.IsMedicateRadiation)
            {
                continue;
            }
            JobSelectInfo jsi = CreateJobSelectInfoStatusControllerOther(npc, ni.NpcStatusController, MEDICATE_TYPE.RADIATION);
            if (!jsi.IsInvalid())
            {
                return jsi;
            }
        }
        return JobSelectInfo.Null();
    }
    /// <summary>
    /// Public entry that sends the request to the self or other builder, depending on whether the
    /// target is the NPC's own status controller.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoStatusController(Npc npc, StatusController statusControllerTarget, MEDICATE_TYPE mediateType)
    {
        if (npc.NpcStatusController == statusControllerTarget)
        {
            return CreateJobSelectInfoStatusControllerSelf(npc, statusControllerTarget, mediateType);
        }
        return CreateJobSelectInfoStatusControllerOther(npc, statusControllerTarget, mediateType);
    }

    /// <summary>
    /// Builds a job for treating another NPC in a bed. Silent null results mean there is nothing to
    /// show. Invalid results carry the command text plus a reason message, ordered as hostile
    /// owner, no need, not in bed, target locked, no medicine, no path. On success the message
    /// holds the medicine collector, the bed tile as the walk target and JOB_TYPE.HOSPITALBED.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoStatusControllerOther(Npc npc, StatusController statusControllerTarget, MEDICATE_TYPE medicateType)
    {
        JobSelectInfo jsi = new JobSelectInfo(GetRightJobInfo(medicateType));
        if (statusControllerTarget == null || !(statusControllerTarget is CreatureStatusController) || !(statusControllerTarget.ReferencedObject is Npc) ||
            statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll())
        {
            return jsi.RetNull();
        }
        Npc targetNpc = (Npc)statusControllerTarget.ReferencedObject;
        if (targetNpc.NpcStatusController.IsMaxHealth())
        {
            return jsi.RetNull();
        }

        string commandString = string.Empty;

        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_other_command"), targetNpc.NpcStatusController.GetName());
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_poisoning_other_command"), targetNpc.NpcStatusController.GetName(), ItemDataBase.GetItemSEByID(204).Title);
        }

        // In default mode the hostility check comes before the need check. In radiation mode the
        // need check comes first and fails silently with a null result.
        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            if (AIPlayerManager.IsOwnerConnectionHostile(statusControllerTarget.GetNTIdentity().OwnerID, npc.NTIdentity.OwnerID))
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
            }
            if (!targetNpc.NpcStatusController.IsToMedicate())
            {
                //Target npc doesnt need medicate
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOTHING_TO_MEDICATE, JVF.INVALID.UNKNOWN);
            }
        }
        if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            if (!targetNpc.NpcStatusController.IsToMedicatePoisoning(204))
            {
                //Target npc doesnt need medicate
                return jsi.RetNull();
            }
            if (AIPlayerManager.IsOwnerConnectionHostile(statusControllerTarget.GetNTIdentity().OwnerID, npc.NTIdentity.OwnerID))
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
            }
        }
        if (targetNpc.NpcStatusController.BedNpcSlotCurrent == null)
        {
            //Target npc is not in bed
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOT_IN_BED, JVF.INVALID.UNKNOWN);
        }
        if (targetNpc.NpcStatusController.TProgressLockMedicate.IsLocked())
        {
            //Target npc is used
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_USED(targetNpc.NpcStatusController.TProgressLockMedicate.GetReferencedObject()), JVF.INVALID.UNKNOWN);
        }

        // Medicine types are sorted by level, highest first. For example, levels 1, 3, 2 become 3,
        // 2, 1, so the strongest allowed medicine that can actually be collected is picked.
        List<Item> items = ItemDataBase.GetMedicineItemListSL();
        items.Sort(delegate (Item x, Item y)
        {
            return ((ItemMedicine)y).PSIMedicine.MedicineLevel.CompareTo(((ItemMedicine)x).PSIMedicine.MedicineLevel);
        });

        ItemContainerCollector itemContainerCollector = null;
        foreach (Item item in items)
        {
            if (!CheckIfItemMedicineIsValid(targetNpc.NpcStatusController, (ItemMedicine)item))
            {
                continue;
            }
            // Units needed is the truncated quotient plus one. For a need of 50 and a
            // MedicineValue of 20: 50 / 20 = 2.5, truncated to 2, plus 1 gives 3 units. An exact
            // 40 / 20 also gives 3.
            int itemCount = 1;
            if (medicateType == MEDICATE_TYPE.DEFAULT)
            {
                float medicateValue = targetNpc.NpcStatusController.GetMedicateValue();
                float medicateValdItem = ((ItemMedicine)item).PSIMedicine.MedicineValue;
                itemCount = (int)(medicateValue / medicateValdItem) + 1;
            }
            else if (medicateType == MEDICATE_TYPE.RADIATION)
            {
                // Medicines with no radiation factor are skipped in radiation mode. This also
                // keeps the division below from using a zero divisor.
                if (((ItemMedicine)item).PSIMedicine.RadiationRemoveFactor == 0f)
                {
                    continue;
                }
                float medicateValue = targetNpc.NpcStatusController.GetMedicatePoisoningValue(204);
                float medicateValdItem = ((ItemMedicine)item).PSIMedicine.RadiationRemoveFactor;
                itemCount = (int)(medicateValue / medicateValdItem) + 1;
            }
            ItemUnitResource itemUnitResource = ItemUnitResource.NewItemUnitResource((ItemMedicine)item, itemCount);
            // Asks the container manager for a collector that can gather itemCount units reachable
            // from the worker's tile. A null result moves on to the next, weaker medicine.
            itemContainerCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnitResource.Item, npc.NTIdentity.OwnerID, false, ItemContainerManager.ICValidFunctionAll, itemUnitResource.Count);
            if (itemContainerCollector != null)
            {
                break;
            }
        }
        if (itemContainerCollector == null)
        {
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
        }

        float endRotation = -1f;

        // The bed's build component picks a reachable tile next to the bed and writes the rotation
        // the NPC should face there into endRotation. It stays -1 if the method leaves it
        // unchanged.
        TerrainBlock terrainBlockTarget = targetNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);

        if (terrainBlockTarget == null)
        {
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }

        jsi.NTS = CreateNTS(npc, itemContainerCollector, terrainBlockTarget, targetNpc.NpcStatusController, medicateType, JOB_TYPE.HOSPITALBED, endRotation);
        return jsi.RetValidWithMsg(commandString);
    }

    /// <summary>
    /// Same flow as the other-NPC builder, but without the hostility and bed checks and without a
    /// walk target. The message uses JOB_TYPE.DEFAULT, so the NPC treats itself as soon as the
    /// medicine is collected.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoStatusControllerSelf(Npc npc, StatusController statusControllerTarget, MEDICATE_TYPE medicateType)
    {
        JobSelectInfo jsi = new JobSelectInfo(GetRightJobInfo(medicateType));
        if (statusControllerTarget == null || !(statusControllerTarget is CreatureStatusController) || !(statusControllerTarget.ReferencedObject is Npc) ||
            statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll())
        {
            return jsi.RetNull();
        }
        Npc targetNpc = (Npc)statusControllerTarget.ReferencedObject;
        if (targetNpc.NpcStatusController.IsMaxHealth())
        {
            return jsi.RetNull();
        }

        string commandString = string.Empty;

        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_self_command"), targetNpc.NpcStatusController.GetName());
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_poisoning_self_command"), targetNpc.NpcStatusController.GetName(), ItemDataBase.GetItemSEByID(204).Title);
        }

        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            if (!targetNpc.NpcStatusController.IsToMedicate())
            {
                //Target npc doesnt need medicate
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOTHING_TO_MEDICATE, JVF.INVALID.UNKNOWN);
            }
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            if (!targetNpc.NpcStatusController.IsToMedicatePoisoning(204))
            {
                //Target npc doesnt need medicate
                return jsi.RetNull();
            }
        }
        if (targetNpc.NpcStatusController.TProgressLockMedicate.IsLocked())
        {
            //Target npc is used
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_USED(targetNpc.NpcStatusController.TProgressLockMedicate.GetReferencedObject()), JVF.INVALID.UNKNOWN);
        }

        List<Item> items = ItemDataBase.GetMedicineItemListSL();
        items.Sort(delegate (Item x, Item y)
        {
            return ((ItemMedicine)y).PSIMedicine.MedicineLevel.CompareTo(((ItemMedicine)x).PSIMedicine.MedicineLevel);
        });

        ItemContainerCollector itemContainerCollector = null;
        foreach (Item item in items)
        {
            if (!CheckIfItemMedicineIsValid(targetNpc.NpcStatusController, (ItemMedicine)item))
            {
                continue;
            }
            int itemCount = 1;
            if (medicateType == MEDICATE_TYPE.DEFAULT)
            {
                float medicateValue = targetNpc.NpcStatusController.GetMedicateValue();
                float medicateValdItem = ((ItemMedicine)item).PSIMedicine.MedicineValue;
                itemCount = (int)(medicateValue / medicateValdItem) + 1;
            }
            else if (medicateType == MEDICATE_TYPE.RADIATION)
            {
                if (((ItemMedicine)item).PSIMedicine.RadiationRemoveFactor == 0f)
                {
                    continue;
                }
                float medicateValue = targetNpc.NpcStatusController.GetMedicatePoisoningValue(204);
                float medicateValdItem = ((ItemMedicine)item).PSIMedicine.RadiationRemoveFactor;
                itemCount = (int)(medicateValue / medicateValdItem) + 1;
            }
            ItemUnitResource itemUnitResource = ItemUnitResource.NewItemUnitResource((ItemMedicine)item, itemCount);
            itemContainerCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnitResource.Item, npc.NTIdentity.OwnerID, false, ItemContainerManager.ICValidFunctionAll, itemUnitResource.Count);
            if (itemContainerCollector != null)
            {
                break;
            }
        }
        if (itemContainerCollector == null)
        {
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
        }
        jsi.NTS = CreateNTS(npc, itemContainerCollector, null, targetNpc.NpcStatusController, medicateType, JOB_TYPE.DEFAULT);
        return jsi.RetValidWithMsg(commandString);
    }

    /// <summary>
    /// Builds a self-treatment job from one container the player chose, instead of searching for
    /// medicine. The job info is always NpcJobInfo here. The unit count is capped by what the
    /// container holds.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, ItemContainer itemContainer, MEDICATE_TYPE medicateType)
    {
        JobSelectInfo jsi = new JobSelectInfo(NpcJobInfo);
        if (itemContainer == null || !(itemContainer.ItemSlot.ItemUnit.Item is ItemMedicine) ||
            npc.NpcStatusController.IsMaxHealth() || npc.NpcStatusController.IsDead() || npc.NpcStatusController.IsBlockedAll())
        {
            return jsi.RetNull();
        }
        ItemMedicine item = (ItemMedicine)itemContainer.ItemSlot.ItemUnit.Item;

        string commandString = string.Empty;

        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_self_command"), npc.NpcStatusController.GetName());
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            commandString = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_medicate_poisoning_self_command"), npc.NpcStatusController.GetName(), ItemDataBase.GetItemSEByID(204).Title);
        }

        if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            if (!npc.NpcStatusController.IsToMedicatePoisoning(204))
            {
                //Target npc doesnt need medicate
                return jsi.RetNull();
            }
        }

        // In both modes, containers that fail the ownership check or are forbidden from transport
        // are refused with a message. Radiation mode also refuses medicine without a radiation
        // factor.
        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            //Not our main collector
            if (!JVF.CheckOwner(npc, itemContainer, ref JVF.DEAD_INVALID))
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
            }
            if (itemContainer.IsNotTransportableForbidden())
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
            }
            if (!npc.NpcStatusController.IsToMedicate())
            {
                //Target npc doesnt need medicate
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOTHING_TO_MEDICATE, JVF.INVALID.UNKNOWN);
            }
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            if (!npc.NpcStatusController.IsToMedicatePoisoning(204))
            {
                //Target npc doesnt need medicate
                return jsi.RetNull();
            }
            //Not our main collector
            if (!JVF.CheckOwner(npc, itemContainer, ref JVF.DEAD_INVALID))
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
            }
            if (itemContainer.IsNotTransportableForbidden())
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
            }
            if (item.PSIMedicine.RadiationRemoveFactor == 0f)
            {
                return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_WRONG_MEDICINE, JVF.INVALID.UNKNOWN);
            }
        }

        if (npc.NpcStatusController.TProgressLockMedicate.IsLocked())
        {
            //Target npc is used
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_USED(npc.NpcStatusController.TProgressLockMedicate.GetReferencedObject()), JVF.INVALID.UNKNOWN);
        }


        // A container locked by another job cannot be used, and its holder is named in the
        // message.
        if (itemContainer.IsLocked())
        {
            //Is locked by someone else
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }

        // Checks that a terrain path from the NPC to the container's tile exists at all.
        bool islandPath = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock);
        if (!islandPath)
        {
            return jsi.RetInvalidWithMsg(commandString + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }

        // The same truncated quotient plus one as in the search builders, but without trying other
        // medicine types.
        int itemCount = 1;
        if (medicateType == MEDICATE_TYPE.DEFAULT)
        {
            float medicateValue = npc.NpcStatusController.GetMedicateValue();
            float medicateValdItem = ((ItemMedicine)item).PSIMedicine.MedicineValue;
            itemCount = (int)(medicateValue / medicateValdItem) + 1;
        }
        else if (medicateType == MEDICATE_TYPE.RADIATION)
        {
            float medicateValue = npc.NpcStatusController.GetMedicatePoisoningValue(204);
            float medicateValdItem = ((ItemMedicine)item).PSIMedicine.RadiationRemoveFactor;
            itemCount = (int)(medicateValue / medicateValdItem) + 1;
        }

        // Min caps the request at the container's stock. For example, a need of 3 units from a
        // container of 2 gives a collector for 2, and the heal at the end scales with what was
        // actually carried.
        jsi.NTS = CreateNTS(npc, new ItemContainerCollector(itemContainer, Mathf.Min(itemContainer.ItemSlot.ItemUnit.Count, itemCount)), null, npc.NpcStatusController, medicateType, JOB_TYPE.DEFAULT);
        return jsi.RetValidWithMsg(commandString);
    }

    /// <summary>
    /// Packs a job request. With a target tile, the path runs through the collector's pickup points
    /// and ends at that tile; without one, it covers the pickup points only. Both enums are stored
    /// as bytes, and ReInit casts them back.
    /// </summary>
    public static NTS_NpcJobMedicateInit CreateNTS(Npc npc, ItemContainerCollector itemContainerCollector, TerrainBlock terrainBlockTarget, CreatureStatusController statusController, MEDICATE_TYPE medicateType, JOB_TYPE jobType, float endRotation = -1f)
    {
        NTS_NpcJobMedicateInit nts = new NTS_NpcJobMedicateInit();
        if (terrainBlockTarget != null)
        {
            nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, itemContainerCollector.GetPathPointsWithTarget(terrainBlockTarget), endRotation);
        }
        else
        {
            nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, itemContainerCollector.GetPathPoints(), endRotation);
        }
        nts.MedicateType = (byte)medicateType;
        nts.JobType = (byte)jobType;

        nts.NTS_ItemContainerCollector = itemContainerCollector.CreateNTS();
        nts.NTIdentityIDStatusControllerMedicate = statusController.GetNTIdentity().ID;
        return nts;
    }

    /// <summary>
    /// Locks or unlocks, for the message's NPC and its owner, the item containers named in the
    /// message's collector data.
    /// </summary>
    public static void LockNTS(NTS_NpcJobMedicateInit nts, bool isLock)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        NTS_ItemContainerCollector.LockNTS(nts.NTS_ItemContainerCollector, npc, isLock, npc.NTIdentity.OwnerID);
    }
    /// <summary>
    /// Stores the target and the medicine by ID and the collector through its own Save. Type is
    /// left out because Load derives it again.
    /// </summary>
    public SaveNpcJobMedicate Save()
    {
        return new SaveNpcJobMedicate()
        {
            ProgressState = this.ProgressState,
            SaveItemContainerCollector = this.ItemContainerCollector.Save(),
            NTIdentidyIDStatusControllerMedicate = this.StatusControllerMedicate.GetNTIdentity().ID,
            ItemMedicineID = this.ItemMedicine.PSIItem.ID,
            MedicateType = this.MedicateType,
            JobType = this.JobType
        };
    }

    /// <summary>
    /// DEFAULT treats with MedicineValue through IsToMedicate and GetMedicateValue. RADIATION
    /// treats with RadiationRemoveFactor through the checks that take ID 204.
    /// </summary>
    public enum MEDICATE_TYPE
    {
        DEFAULT,
        RADIATION,
    }

    public enum TYPE
    {
        MEDICATE_MYSELF,
        MEDICATE_OTHER,
    }

    public enum JOB_TYPE
    {
        DEFAULT,
        HOSPITALBED,
    }

    /// <summary>
    /// States run in this order: ITEMCONTAINER_COLLECTOR, then GO_TO_LOCATION for another NPC only,
    /// then MEDICATE, then FINISHED, which only the server's update reaches.
    /// </summary>
    public enum PROGESSSTATE
    {
        ITEMCONTAINER_COLLECTOR,
        GO_TO_LOCATION,
        MEDICATE,
        FINISHED
    }
}   
