/*
 * Runs an NPC job that carries away an item container blocking a BuildComponentPre and sets it
 * down on a nearby block that accepts items. The static search functions walk the pending build
 * components and call CreateJobSelectInfo. That method checks ownership, locks, weight and
 * reachability, then packs the result into an NTS init struct with CreateNTS. The server re-checks
 * that struct in CheckNTSValidServer, and CreateFromNTS turns it into a live job through ReInit.
 * Each tick, ProgressState advances from collecting, to walking, to finished, and FinishJob
 * releases the container lock and drops what the NPC carries.
 */
using UnityEngine;
using System.Collections.Generic;

#region **********NpcJobBuildClearItems**********
public class NpcJobBuildClearItems : CreatureJob
{
    /// <summary>
    /// Container being carried. It is locked to the NPC from ReInit or Load until FinishJob unlocks
    /// it with the same owner ID.
    /// </summary>
    public ItemContainerCollector ItemContainerCollector;
    /// <summary>
    /// Drop destination, chosen so that ItemCreator.IsTerrainBlockValidForItem accepted it for the
    /// NPC's owner.
    /// </summary>
    public TerrainBlock TerrainBlockTarget;
    public BuildComponentPre BuildComponentPre;
    /// <summary>
    /// FROM_COMBAT is used by the AI search. It relaxes the creature check to ignore combat and
    /// keeps the NPC in unarmed combat state until FinishJob.
    /// </summary>
    public CHECK_TYPE CheckType = CHECK_TYPE.NORMAL;
    /// <summary>
    /// Advances only forward: ITEMCONTAINER_COLLECTOR, GOINGTO_TERRAINBLOCK, DROP_ITEM, FINISHED.
    /// </summary>
    public PROGESSSTATE ProgressState = PROGESSSTATE.ITEMCONTAINER_COLLECTOR;

    /// <summary>
    /// Builds the live job from a validated NTS. The container is locked here, so
    /// CreateJobSelectInfo's IsLocked check rejects it for other NPCs while this job holds it.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobBuildClearItemsInit nts)
    {
        // Passes the class-wide NpcJobInfo rather than a per-instance value.
        base.ReInit(npc, NpcJobInfo);
        this.InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        // CreateNTS stores the check type as a byte, so it is cast back here.
        this.CheckType = (CHECK_TYPE)nts.CheckType;

        this.ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);

        this.TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);
        this.BuildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(nts.NTIdentityIDBuildComponentPre);

        this.ItemContainerCollector.SetLockedNT(this.CurrentNpc, true, this.CurrentNpc.NTIdentity.OwnerID);

        if (this.CurrentNpc != null && this.CheckType == CHECK_TYPE.FROM_COMBAT)
            this.CurrentNpc.CreatureCombatController.SetIsUnArmedInCombatState(true);
    }
    /// <summary>
    /// Restores a saved job without going through ReInit. It rebuilds the collector and references
    /// from saved IDs and re-applies the container lock, just as a freshly created job does.
    /// </summary>
    public void Load(SaveNpcJobBuildClearItems save)
    {
        this.ProgressState = save.ProgressState;
        this.CheckType = save.CheckType;

        this.ItemContainerCollector = new ItemContainerCollector();
        this.ItemContainerCollector.Load(save.SaveItemContainerCollector);

        this.TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockTarget);
        this.BuildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(save.SaveNTIdentityBuildComponentPre.ID);

        this.ItemContainerCollector.SetLockedNT(this.CurrentNpc, true, this.CurrentNpc.NTIdentity.OwnerID);
    }

    /// <summary>
    /// Gives stage-specific text naming the build component's item. It returns null when the client
    /// is invalid or the job is past the walking stage.
    /// </summary>
    public override string GetDescriptionFromJob()
    {
        if (this.IsClientInvalid)
            return null;

        if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
            return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_clear_blueprint00"), this.BuildComponentPre.ItemBuildComponent.PSIItem.Title);
        else if (this.ProgressState == PROGESSSTATE.GOINGTO_TERRAINBLOCK)
            return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_clear_blueprint01"), this.BuildComponentPre.ItemBuildComponent.PSIItem.Title);
        return null;
    }

    /// <summary>
    /// The stages fall through within a single tick. Each if re-reads ProgressState after the
    /// previous block may have advanced it, so a ready collector and a reached block can carry the
    /// job to FINISHED in one call. IS_INVALID returns at once and leaves the stage unchanged. Any
    /// other status keeps the current stage for the next tick.
    /// </summary>
    public override void UpdateJobServer()
    {
        base.UpdateJobServer();

        if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            STATUS_PROGRESSSTATE stateTransportState = this.UpdateNpcJobItemContainerCollectorServer(this.ItemContainerCollector, false);
            if (stateTransportState == STATUS_PROGRESSSTATE.IS_INVALID)
                return;
            else if (stateTransportState == STATUS_PROGRESSSTATE.IS_READY)
                this.ProgressState = PROGESSSTATE.GOINGTO_TERRAINBLOCK;
        }

        if (this.ProgressState == PROGESSSTATE.GOINGTO_TERRAINBLOCK)
        {
            STATUS_PROGRESSSTATE stateWorking = this.UpdateNpcJobGoingToTerrainBlock();
            if (stateWorking == STATUS_PROGRESSSTATE.IS_INVALID)
                return;
            else if (stateWorking == STATUS_PROGRESSSTATE.IS_READY)
                this.ProgressState = PROGESSSTATE.DROP_ITEM;
        }

        // DROP_ITEM does no work here; the container is put down by DropDownItemContainer in
        // FinishJob.
        if (this.ProgressState == PROGESSSTATE.DROP_ITEM)
            this.ProgressState = PROGESSSTATE.FINISHED;

        if (this.ProgressState == PROGESSSTATE.FINISHED)
        {
            // Ends the job with the finished reason once every stage has completed.
            NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_FINISHED);
        }
    }
    /// <summary>
    /// Mirrors the server stages so the client tracks progress. It first bails out through
    /// CheckClientInvalid, and reaching FINISHED does nothing here; ending the job is left to the
    /// server.
    /// </summary>
    public override void UpdateJobClient()
    {
        base.UpdateJobClient();
        if (CheckClientInvalid())
            return;

        if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
        {
            STATUS_PROGRESSSTATE stateTransportState = this.UpdateNpcJobItemContainerCollectorClient(this.ItemContainerCollector, false);
            if (stateTransportState == STATUS_PROGRESSSTATE.IS_INVALID)
                return;
            else if (stateTransportState == STATUS_PROGRESSSTATE.IS_READY)
                this.ProgressState = PROGESSSTATE.GOINGTO_TERRAINBLOCK;
        }

        if (this.ProgressState == PROGESSSTATE.GOINGTO_TERRAINBLOCK)
        {
            STATUS_PROGRESSSTATE stateWorking = this.UpdateNpcJobGoingToTerrainBlock();
            if (stateWorking == STATUS_PROGRESSSTATE.IS_INVALID)
                return;
            else if (stateWorking == STATUS_PROGRESSSTATE.IS_READY)
                this.ProgressState = PROGESSSTATE.DROP_ITEM;
        }

        if (this.ProgressState == PROGESSSTATE.DROP_ITEM)
            this.ProgressState = PROGESSSTATE.FINISHED;

        if (this.ProgressState == PROGESSSTATE.FINISHED)
        {
        }
    }
    /// <summary>
    /// Once set, the invalid flag short-circuits every later check. A destroyed build component
    /// sets it, and after that the base class has the final say.
    /// </summary>
    protected override bool CheckClientInvalid()
    {
        if (this.IsClientInvalid)
            return true;

        if (BMF.IsBCDestroyed(this.BuildComponentPre))
            this.SetIsClientInvalid();

        return base.CheckClientInvalid();
    }

    /// <summary>
    /// Returns the reason to end the job, or null to keep it running. The build component is
    /// checked first, so its reason wins when both fail. A true result from the collector's
    /// CheckServerAlreadyValid maps to ITEMCONTAINER_DESTROYED.
    /// </summary>
    public override JobFinishReason CheckIfJobAlreadyValidServer()
    {
        if (BMF.IsBCDestroyed(this.BuildComponentPre))
            return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
        if (this.ItemContainerCollector.CheckServerAlreadyValid())
            return JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
        return null;
    }

    /// <summary>
    /// Runs the base finish first, then unlocks the container with the owner ID that locked it and
    /// drops whatever the NPC carries. A combat-origin job also leaves the unarmed state.
    /// </summary>
    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        base.FinishJob(npcJobFinishReason, nextJob);

        this.ItemContainerCollector.SetLockedNT(this.CurrentNpc, false, this.CurrentNpc.NTIdentity.OwnerID);
        this.CurrentNpc.NpcItemUseController.DropDownItemContainer();

        if (this.CurrentNpc != null && this.CheckType == CHECK_TYPE.FROM_COMBAT)
            this.CurrentNpc.CreatureCombatController.SetIsUnArmedInCombatState(false);
    }

#region **********CreateFromNTS**********
    /// <summary>
    /// Clears the NPC's current job first, using the finish reason decoded from the sender's index,
    /// so the old job ends before the new one is installed.
    /// </summary>
    public static new NpcJobBuildClearItems CreateFromNTS(NTS_NpcJobBuildClearItemsInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        npc.NpcJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobBuildClearItems job = new NpcJobBuildClearItems();
        job.ReInit(npc, nts);
        npc.NpcJobController.SetNewNpcJob(job, null);

        return job;
    }
#endregion

#region **********Static**********
#region JobInfo
    /// <summary>
    /// Shared metadata, the job type and its icon, used by every JobSelectInfo this class creates
    /// and by ReInit.
    /// </summary>
    public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobBuildClearItems),
        NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.BUILD_CLEAR,
    };
#endregion
#region Search-Function
    /// <summary>
    /// Returns the first valid FROM_COMBAT candidate in list order, or a null info if none
    /// qualifies.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoAIServer(Npc npc)
    {
        foreach (BuildComponentPre bPre in MainManager.BuildingManager.BuildPreManager.BuildComponentsPre)
        {
            JobSelectInfo jsI = NpcJobBuildClearItems.CreateJobSelectInfo(npc, bPre, CHECK_TYPE.FROM_COMBAT);
            if (!jsI.IsNull && jsI.IsValid)
                return jsI;
        }
        return JobSelectInfo.Null();
    }
    /// <summary>
    /// Normal search over every pending build component.
    /// </summary>
    public static JobSelectInfo SearchNpcJobServer(Npc npc)
    {
        List<BuildComponentPre> bPres = MainManager.BuildingManager.BuildPreManager.BuildComponentsPre;
        return NpcJobBuildClearItems.SearchNpcJobServer(npc, bPres);
    }
    /// <summary>
    /// Skips null and invalid results and returns the first valid one. Returns JobSelectInfo.Null()
    /// for an empty list or when nothing qualifies.
    /// </summary>
    public static JobSelectInfo SearchNpcJobServer(Npc npc, List<BuildComponentPre> bPres)
    {
        foreach (BuildComponentPre bPre in bPres)
        {
            JobSelectInfo jsI = NpcJobBuildClearItems.CreateJobSelectInfo(npc, bPre, CHECK_TYPE.NORMAL);
            if (!jsI.IsNull && jsI.IsValid)
                return jsI;
        }
        return JobSelectInfo.Null();
    }
#endregion
#region CheckNTSValidServer
    /// <summary>
    /// Re-validates an NTS on the server by resolving every ID to live objects. On failure it
    /// returns false with the reason in invalid. On success it overwrites nts with one rebuilt from
    /// the resolved objects, so the caller gets a freshly computed path and collector data.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobBuildClearItemsInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        BuildComponentPre bPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(nts.NTIdentityIDBuildComponentPre);
        TerrainBlock terrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget);
        TerrainBlock terrainBlockPickUp = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockPickUp);
        CHECK_TYPE checkType = (CHECK_TYPE)nts.CheckType;

        // Only NORMAL jobs use the general creature check; any other check type uses the variant
        // that ignores combat.
        if (checkType == CHECK_TYPE.NORMAL)
        {
            if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
                return false;
        }
        else
        {
            if (!JVF.CheckCreatureGeneralValidIgnoreCombat(npc, ownerID, nts.GetType(), ref invalid, false))
                return false;
        }
        //Npc-BuildComponnent
        if (!JVF.CheckBuildComponentValid(npc, bPre, ref invalid, true))
            return false;
        //ItemContainerCollector
        if(!ItemCreator.IsTerrainBlockValidForItem(terrainBlockTarget, ownerID))
        {
            // The chosen drop block no longer accepts items for this owner.
            invalid = JVF.INVALID.ITEMCONTAINER_TERRAINBLOCK_INVALID;
            return false;
        }
        if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, true))
            return false;
        //PathInit
        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
            return false;

        // Rebuilds the NTS from the resolved objects so it replaces the received one.
        nts = NpcJobBuildClearItems.CreateNTS(npc, checkType, new ItemContainerCollector(nts.NTS_ItemContainerCollector), bPre, terrainBlockTarget, terrainBlockPickUp);
        return true;
    }
#endregion
#region CreateJob & CreateNTS

    /// <summary>
    /// Returns RetNull when there is no build component, no blocking container, or an owner
    /// mismatch. Returns invalid with a message when the container is too heavy, locked, or
    /// unreachable. Otherwise returns a valid result whose NTS holds the carry plan.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, BuildComponentPre buildComponentPre, CHECK_TYPE checkType = CHECK_TYPE.NORMAL)
    {
        JobSelectInfo jsI = new JobSelectInfo(NpcJobInfo);

        if (buildComponentPre == null || buildComponentPre.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
            return jsI.RetNull();
        ItemContainer itC = buildComponentPre.GetBlockedItemContainer();
        if (itC == null || itC.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
            return jsI.RetNull();

        string itemName = buildComponentPre.ItemBuildComponent.PSIItem.Title;
        string msgSuccessful = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_clear_blueprint_from_items_command"), itemName);
        string msgError = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_clear_blueprint_from_items_command"), itemName);

        if (itC.IsNotTransportableWeight())
            return jsI.RetInvalidWithMsg(msgError + JobSelectInfo.MSG_NOT_TRANSPORTABLE_WEIGHT, JVF.INVALID.UNKNOWN);
        if (itC.IsLocked())
            return jsI.RetInvalidWithMsg(msgError + JobSelectInfo.MSG_USED(itC.GetLockedObject()), JVF.INVALID.UNKNOWN);

        // When the container's block fails the path check, the fallback picks up from another
        // block. It is taken only if the build component allows clearing from access points.
        bool isValidOnlyX = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itC.TerrainBlock);
        if (!isValidOnlyX)
        {
            bool isItemClearFromAccessPointsAllowed = buildComponentPre.ItemBuildComponent.PSIBuildGeneral.IsItemClearFromAccessPointsAllowed;
            if (!isItemClearFromAccessPointsAllowed)
                return jsI.RetInvalidWithMsg(msgError + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);

            // Filled in by GetValidTerrainBlockForNpcBuild; its value is not read afterwards.
            float dist = -1;
            TerrainBlock terrainBlock = buildComponentPre.GetValidTerrainBlockForNpcBuild(npc, ref dist);
            if (terrainBlock == null)
                return jsI.RetInvalidWithMsg(msgError + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);

            // Searches outward from the pickup block for a block that accepts items for this
            // owner.
            TerrainBlock terrainBlockTarget2 = AIPathManager.GetFirstTerrainBlockWithValidFunction(terrainBlock, npc.NpcMoveController.TPNL, 50, ItemCreator.IsTerrainBlockValidForItem, npc.NTIdentity.OwnerID, true);
            if (terrainBlockTarget2 == null)
                return jsI.RetInvalidWithMsg(msgError + " (???)", JVF.INVALID.UNKNOWN);

            // Limits the carried amount to the NPC maximum for the slot's item unit.
            ItemContainerCollector itCModTransport = new ItemContainerCollector(itC, itC.ItemSlot.ItemUnit.GetNpcMaxCount());
            jsI.NTS = NpcJobBuildClearItems.CreateNTS(npc, checkType, itCModTransport, buildComponentPre, terrainBlockTarget2, terrainBlock);
            return jsI.RetValidWithMsg(msgSuccessful);
        }

        // Direct case: the drop block is searched from the container's own block, and no pickup
        // block is passed.
        TerrainBlock terrainBlockTarget = AIPathManager.GetFirstTerrainBlockWithValidFunction(itC.TerrainBlock, npc.NpcMoveController.TPNL, 50, ItemCreator.IsTerrainBlockValidForItem, npc.NTIdentity.OwnerID, false);
        if (terrainBlockTarget == null)
            return jsI.RetInvalidWithMsg(msgError + " (???)", JVF.INVALID.UNKNOWN);

        ItemContainerCollector itCMod = new ItemContainerCollector(itC, itC.ItemSlot.ItemUnit.GetNpcMaxCount());
        jsI.NTS = NpcJobBuildClearItems.CreateNTS(npc, checkType, itCMod, buildComponentPre, terrainBlockTarget, null);
        return jsI.RetValidWithMsg(msgSuccessful);
    }
    /// <summary>
    /// Packs the job into its network init struct. With a pickup block, the path is exactly
    /// [pickup, target]. Without one (null), the collector supplies the path points ending at the
    /// target. Object references are stored as network IDs and the check type as a byte.
    /// </summary>
    public static NTS_NpcJobBuildClearItemsInit CreateNTS(Npc npc, CHECK_TYPE checkType, ItemContainerCollector itemContainerCollector, BuildComponentPre buildComponentPre, TerrainBlock terrainBlockTarget, TerrainBlock terrainBlockPickUp)
    {
        NTS_NpcJobBuildClearItemsInit nts = new NTS_NpcJobBuildClearItemsInit();
        nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlockPickUp == null ? itemContainerCollector.GetPathPointsWithTarget(terrainBlockTarget) : new List<TerrainBlock>() { terrainBlockPickUp, terrainBlockTarget });
        nts.NTS_ItemContainerCollector = itemContainerCollector.CreateNTS();
        nts.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(terrainBlockTarget);
        nts.TerrainBlockPickUp = NTIdentityManager.GetTerrainBlockNTID(terrainBlockPickUp);
        nts.NTIdentityIDBuildComponentPre = buildComponentPre.NTIdentity.ID;
        nts.CheckType = (byte)checkType;

        return nts;
    }
    /// <summary>
    /// Locks or unlocks the container named in an NTS before any job object exists, using the NPC's
    /// owner ID.
    /// </summary>
    public static void LockNTS(NTS_NpcJobBuildClearItemsInit nts, bool isLock)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        NTS_ItemContainerCollector.LockNTS(nts.NTS_ItemContainerCollector, npc, isLock, npc.NTIdentity.OwnerID);
    }
#endregion
    /// <summary>
    /// Stored as a byte in the NTS and as the enum in saves.
    /// </summary>
    public enum CHECK_TYPE
    {
        NORMAL,
        FROM_COMBAT,
    };

    public enum PROGESSSTATE
    {   
        ITEMCONTAINER_COLLECTOR,
        GOINGTO_TERRAINBLOCK,
        DROP_ITEM,
        FINISHED,
    }
#region Save/Load
    /// <summary>
    /// Stores objects as network IDs and keeps ProgressState and CheckType as they are; Load
    /// reverses this field by field.
    /// </summary>
    public SaveNpcJobBuildClearItems Save()
    {
        SaveNpcJobBuildClearItems save = new SaveNpcJobBuildClearItems();
        
        save.ProgressState = this.ProgressState;
        save.SaveItemContainerCollector = this.ItemContainerCollector.Save();
        save.TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(this.TerrainBlockTarget);
        save.SaveNTIdentityBuildComponentPre = NTIdentityManager.ConvertToSaveNTIdentity(this.BuildComponentPre.NTIdentity);
        save.CheckType = this.CheckType;

        return save;
    }
#endregion
#endregion
}
#endregion
