/*
 * Builds the list of jobs a player can order one Npc to carry out on a clicked target, and sends
 * the chosen job over the network. ReInit stores the target references, looks up an item container
 * on the clicked terrain block, opens the job-select panel and then calls UpdateJobs. UpdateJobs
 * picks one of three branches from the Npc's combat state (melee combat, other combat, or normal),
 * asks each job class for entries for each target that is set, adds them to NpcJobSelectInfos and
 * hands that list to the panel. SelectJob and SelectNpcJob then dispatch a chosen entry to the
 * network job manager by its job type, casting its NTS payload to the matching init message. Clear
 * resets the selection and can hide the panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store this pair of sprites inside another serialized object and show
/// it in the inspector; it is not used by the code below.
/// </summary>
[System.Serializable]
public class NpcJobIconTypeInfo
{
    /// <summary>
    /// Icon shown for a job entry in its valid state; SpriteInvalid is its counterpart for the
    /// invalid state.
    /// </summary>
    [SerializeField]
    public Sprite SpriteValid;
    [SerializeField]
    public Sprite SpriteInvalid;
}

/// <summary>
/// Holds the current target selection for one Npc's job menu together with the job entries built
/// for it. ReInit clears all old state before filling it, so the same instance can serve one
/// selection after another.
/// </summary>
public class NpcJobsSelectInfo
{
    #region FIELDS
    /// <summary>
    /// The Npc the menu is built for. Clear does not reset this field, so it keeps the last Npc
    /// after the menu closes until the next ReInit.
    /// </summary>
    public Npc Npc;
    /// <summary>
    /// Clicked terrain block; it is also the only source for ItemContainer, which both ReInit and
    /// UpdateJobs look up from it.
    /// </summary>
    public TerrainBlock TerrainBlock;
    /// <summary>
    /// Target creature or object with a status; ReInit may fill it from the item on the clicked
    /// block when the caller passes none.
    /// </summary>
    public StatusController StatusController;
    public BuildComponent BuildComponent;
    public BuildComponentPre BuildComponentPre;
    /// <summary>
    /// Not passed in by callers: it is derived from TerrainBlock, and UpdateJobs nulls it and reads
    /// it again, so it stays null whenever TerrainBlock is null.
    /// </summary>
    public ItemContainer ItemContainer;
    public TerrainTree TerrainTree;

    /// <summary>
    /// True from a successful ReInit until the next Clear; a ReInit that finds no usable target
    /// ends with Clear, so the flag is false again.
    /// </summary>
    public bool IsActive = false;

    /// <summary>
    /// Rebuilt from scratch by every UpdateJobs call; the order of the Add calls below is the order
    /// in which entries reach the panel.
    /// </summary>
    public List<JobSelectInfo> NpcJobSelectInfos = new List<JobSelectInfo>();
    #endregion

    #region CLEAR
    /// <summary>
    /// Resets the active flag and every target except Npc, and empties the job list. The panel is
    /// hidden only when isClose is true, so a caller can drop the state while leaving the UI open.
    /// </summary>
    public void Clear(bool isClose)
    {
        this.IsActive = false;
        this.TerrainBlock = null;
        this.StatusController = null;
        this.BuildComponent = null;
        this.ItemContainer = null;
        this.BuildComponentPre = null;
        this.TerrainTree = null;
        this.NpcJobSelectInfos.Clear();
        // Closing goes through the shared UI manager, so this affects the single job-select panel,
        // not a per-instance one.
        if(isClose)
            MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.SetActive(false);
    }
    #endregion CLEAR

    #region REINIT
    /// <summary>
    /// Entry point when the player picks a target for an Npc. Any mix of the target arguments may
    /// be null; the method decides afterwards whether enough is set to offer jobs.
    /// </summary>
    public void ReInit(Npc npc, TerrainBlock terrainBlock, StatusController statusController, BuildComponent buildComponent, BuildComponentPre buildComponentPre, TerrainTree terrainTree)
    {
        // Clearing first drops every reference from the previous selection so none of them leaks
        // into this one; the panel it hides is shown again a few steps below.
        this.Clear(true);
        this.IsActive = true;
        this.Npc = npc;
        this.TerrainBlock = terrainBlock;
        this.StatusController = statusController;
        this.BuildComponent = buildComponent;
        this.BuildComponentPre = buildComponentPre;
        this.TerrainTree = terrainTree;

        // Only a terrain block can lead to an item container; with no block the container stays
        // null from the Clear above.
        if (this.TerrainBlock != null)
        {
            this.ItemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(this.TerrainBlock);//could be null
        }

        // When the caller gave no status controller but the block holds a container, the status
        // controller of the object referenced by the container's item unit is tried instead. This
        // chain assumes ItemSlot and ItemUnit are set on any container returned for a block.
        if (this.StatusController == null && this.ItemContainer != null)
        {
            this.StatusController = Creature.TryGetStatusControllerOfCreature(this.ItemContainer.ItemSlot.ItemUnit.ReferencedObject);
        }
        // The panel is opened and the face set is filled for the Npc before the target check
        // below, so a call without targets briefly opens it and then closes it again.
        MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.SetActive(true);

        MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UINpcFaceSetPanelScript.ReInitFromCreature(this.Npc, false);

        // A usable selection needs a block, a status controller or a build component. A call that
        // sets only a TerrainTree or only a BuildComponentPre therefore closes the panel here and
        // offers no jobs.
        if (this.TerrainBlock == null && this.StatusController == null && this.BuildComponent == null)
        {
            this.Clear(true);
            return;
        }
        // Jobs are built only after all fields are stored, because UpdateJobs reads every target
        // from the fields rather than from parameters.
        this.UpdateJobs();
    }
    #endregion REINIT

    #region CREATE JOB

    /// <summary>
    /// Rebuilds the job list from the stored targets and can be called again without ReInit to
    /// refresh it. The Npc's combat state chooses the branch: melee combat wins over the general
    /// combat state, and only the normal branch offers the full job set.
    /// </summary>
    public void UpdateJobs()
    {
        this.NpcJobSelectInfos.Clear();
        // Both helpers start hidden on each rebuild; the block marker and the combat-range display
        // are shown again only when a branch below finds a reason.
        MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.gameObject.SetActive(false);
        MainManager.VisualisationManager.VizualizerCombatRange.SetVisible(false);
        // Reset so a container found during an earlier call is not reused; each branch reads it
        // again from TerrainBlock when a block is set.
        this.ItemContainer = null;

        // Without an Npc nothing is offered, and the panel is not sent the now empty list, so it
        // keeps whatever entries it last showed.
        if (this.Npc == null)
        {
            return;
        }

        // In melee combat only a move to the clicked block is offered; status controller, build
        // component, tree and container targets are ignored in this branch.
        if (this.Npc.CreatureCombatController.IsInMeleeCombat)
        {
            if (this.TerrainBlock != null)
            {
                // The container is looked up here but no job in this branch uses it; it is kept in
                // the field for later reads.
                this.ItemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(this.TerrainBlock);
                // The panel sits at the block's top middle while the marker sits at its middle, so
                // the panel does not cover the marked block.
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(TF.GetTerrainBlockGlobalTopMiddlePosition(this.TerrainBlock));
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.transform.position = TF.GetTerrainBlockGlobalMiddlePosition(this.TerrainBlock);
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.gameObject.SetActive(true);

                // The kind of move depends on the Npc's current combat target: a
                // CreatureStatusController target gives FLEE, any other target with the combat
                // state set gives WATCH, and otherwise NORMAL. All three use 0 and
                // WAITTIME_GOTOBLOCK for the last two arguments.
                if (this.Npc.CreatureCombatController.StatusControllerTarget is CreatureStatusController)
                {// terrainblock and that Target  = Feind feind FLEE
                    JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(Npc, TerrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.FLEE, 0, CreatureJobGoToTerrainBlock.WAITTIME_GOTOBLOCK);

                    // A factory returns an entry marked IsNull when the job does not apply, so
                    // only real entries are listed.
                    if (!jobSelectInfo.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfo);
                    }
                }
                else if (this.Npc.CreatureCombatController.IsInCombatState)
                {// terrainblock and != Target  = Feind feind WATCH
                    JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(Npc, TerrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH, 0, CreatureJobGoToTerrainBlock.WAITTIME_GOTOBLOCK);

                    if (!jobSelectInfo.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfo);
                    }
                }
                else
                {// terrainblock and Target  = Freund freund NORMAL
                    JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(Npc, TerrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, 0, CreatureJobGoToTerrainBlock.WAITTIME_GOTOBLOCK);

                    if (!jobSelectInfo.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfo);
                    }
                }
            }
            // The list is sent even when empty, e.g. in melee with no block clicked, which clears
            // the panel's entries.
            MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdateFromJobInfos(NpcJobSelectInfos);
        }
        else if (this.Npc.CreatureCombatController.IsInCombatState)
        {
            if (this.TerrainBlock != null)
            {
                this.ItemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(this.TerrainBlock);
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(TF.GetTerrainBlockGlobalTopMiddlePosition(this.TerrainBlock));
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.transform.position = TF.GetTerrainBlockGlobalMiddlePosition(this.TerrainBlock);
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.gameObject.SetActive(true);

                // target id = GOTOBLOCK  feind WATCH
                JobSelectInfo jobSelectInfoGotoBlock = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(Npc, TerrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH, 0, -1f);

                if (!jobSelectInfoGotoBlock.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoGotoBlock);
                }
            }

            // For a status target the panel moves to the target's aim middle point; this runs
            // after the block positioning, so a creature target moves the panel off the block.
            if (this.StatusController != null)
            {
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(this.StatusController.GetAimMiddlePosition());

                // Ranged attack on the selected target with -1f as the last argument, the same
                // value the melee entry below uses.
                JobSelectInfo jobSelectInfoCombatRange = NpcJobCombatRange.CreateJobSelectInfo(Npc, StatusController, -1f);

                if (!jobSelectInfoCombatRange.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoCombatRange);
                }

                // CombatRange sichbar
                if (!jobSelectInfoCombatRange.IsNull)
                {
                    MainManager.VisualisationManager.VizualizerCombatRange.SetVisible(true);
                }

                //target == Feind HUNT-CommandType
                JobSelectInfo jobSelectInfoCombatMelee = CreatureJobCombatMelee.CreateJobSelectInfo(Npc, this.StatusController, -1f);

                if (!jobSelectInfoCombatMelee.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoCombatMelee);
                }

                // Two medication entries are requested in fixed order, radiation first and default
                // second, and each is kept only when it applies.
                JobSelectInfo jobSelectInfoMedicateCombatRange = NpcJobMedicate.CreateJobSelectInfoStatusController(Npc, this.StatusController, NpcJobMedicate.MEDICATE_TYPE.RADIATION);

                if (!jobSelectInfoMedicateCombatRange.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoMedicateCombatRange);
                }

                JobSelectInfo jobSelectInfoMedicateCombatRange2 = NpcJobMedicate.CreateJobSelectInfoStatusController(Npc, this.StatusController, NpcJobMedicate.MEDICATE_TYPE.DEFAULT);

                if (!jobSelectInfoMedicateCombatRange2.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoMedicateCombatRange2);
                }
            }

            //target == warenkorb
            if (this.ItemContainer != null)
            {
                //warenkorb RADIATION
                JobSelectInfo jobSelectInfoRadiactiveMedication = NpcJobMedicate.CreateJobSelectInfo(Npc, this.ItemContainer, NpcJobMedicate.MEDICATE_TYPE.RADIATION);

                if (!jobSelectInfoRadiactiveMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoRadiactiveMedication);
                }

                //warenkorb DEFAULT
                JobSelectInfo jobSelectInfoDefaultMedication = NpcJobMedicate.CreateJobSelectInfo(Npc, this.ItemContainer, NpcJobMedicate.MEDICATE_TYPE.DEFAULT);

                if (!jobSelectInfoDefaultMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoDefaultMedication);
                }

                //warenkorb EQUIP
                JobSelectInfo jobSelectInfoEquip = NpcJobEquip.CreateJobSelectInfo(Npc, this.ItemContainer);

                if (!jobSelectInfoEquip.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoEquip);
                }
            }

            // For a build component in combat only server equip, server loot and artillery use are
            // offered.
            if (this.BuildComponent != null)
            {
                // Factories returning lists can yield several entries, e.g. one per server; each
                // entry is still checked for IsNull before it is added.
                List<JobSelectInfo> jobSelectInfoEquipServers = NpcJobBuildComponentAction.CreateJobSelectInfosEquipServer(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoEquipServer in jobSelectInfoEquipServers)
                {
                    if (!jobSelectInfoEquipServer.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoEquipServer);
                    }
                }

                List<JobSelectInfo> jobSelectInfoLootServers = NpcJobBuildComponentAction.CreateJobSelectInfosLootServer(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoLootServer in jobSelectInfoLootServers)
                {
                    if (!jobSelectInfoLootServer.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoLootServer);
                    }
                }

                //update position JobSelecte
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(BuildingManager.GetPointOfBuildComponent(this.BuildComponent, this.BuildComponent.ItemBuildComponent.PSIBuildGeneral.PositionJobSelect));

                // NpcJobUseArtillery
                JobSelectInfo jobSelectInfoUseArtillery = NpcJobUseArtillery.CreateJobSelectInfoUse(Npc, this.BuildComponent);

                if (!jobSelectInfoUseArtillery.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoUseArtillery);
                }
            }

            // A pre-build component in combat only moves the panel; no jobs are offered for it in
            // this branch.
            if (this.BuildComponentPre != null)
            {
                //update position JobSelecte
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(BuildingManager.GetPointOfBuildComponentPre(this.BuildComponentPre, this.BuildComponentPre.ItemBuildComponent.PSIBuildGeneral.PositionJobSelect));
            }
            // Hands the combined combat list to the panel, in the order the entries were added
            // above.
            MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdateFromJobInfos(NpcJobSelectInfos);
        }
        else
        { // NORMAL
            if (this.TerrainBlock != null)
            {
                this.ItemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(this.TerrainBlock);
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(TF.GetTerrainBlockGlobalTopMiddlePosition(this.TerrainBlock));
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.transform.position = TF.GetTerrainBlockGlobalMiddlePosition(this.TerrainBlock);
                MainManager.VisualisationManager.VisualizerTerrainBlockNpcJob.gameObject.SetActive(true);

                //target == GOTOBLOCK
                JobSelectInfo jobSelectInfoGotoBlock = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(Npc, TerrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.PLAYERCOMMAND, 0, CreatureJobGoToTerrainBlock.WAITTIME_GOTOBLOCK);
                if (!jobSelectInfoGotoBlock.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoGotoBlock);
                }

                //target block => transport Items
                List<JobSelectInfo> jobSelectInfosFromContainer = NpcJobBuildComponentAction.CreateJobSelectInfos(Npc, this.TerrainBlock);
                foreach (JobSelectInfo jobSelectInfoFromContainer in jobSelectInfosFromContainer)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoFromContainer);
                }

                //target == plant TerrainBlock
                JobSelectInfo jobSelectInfoOnTerrainBlockTerrainPlantPrepare = NpcJobTerrainPlantPrepare.CreateJobSelectInfo(Npc, this.TerrainBlock);

                if (!jobSelectInfoOnTerrainBlockTerrainPlantPrepare.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoOnTerrainBlockTerrainPlantPrepare);
                }

                //target == harvest TerrainBlock
                JobSelectInfo jobSelectInfoOnTerrainBlockTerrainPlantHarvest = NpcJobTerrainPlantHarvest.CreateJobSelectInfo(Npc, this.TerrainBlock);

                if (!jobSelectInfoOnTerrainBlockTerrainPlantHarvest.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoOnTerrainBlockTerrainPlantHarvest);
                }
            }

            // A tree adds only transport entries; it neither moves the panel nor shows the block
            // marker.
            if (this.TerrainTree != null)
            {
                //target TerrainTree => transport Items
                List<JobSelectInfo> jobSelectInfosFromContainer = NpcJobBuildComponentAction.CreateJobSelectInfos(Npc, TerrainTree);
                foreach (JobSelectInfo jobSelectInfoFromContainer in jobSelectInfosFromContainer)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoFromContainer);
                }
            }

            if (this.StatusController != null)
            {
                // As in combat, a status target moves the panel to its aim middle point, after any
                // block positioning above.
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(this.StatusController.GetAimMiddlePosition());

                //target == Freund Human selber
                JobSelectInfo jobSelectInfoInteractWithFriend = CreatureJobInteract.CreateJobSelectInfo(Npc, this.StatusController);

                if (!jobSelectInfoInteractWithFriend.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoInteractWithFriend);
                }

                //target == Freund Human BRAUTTEAM
                JobSelectInfo jobSelectInfoInteractWithFriendRelationShipPartner = CreatureJobInteract.CreateJobSelectInfoRelationShipPartner(this.Npc, this.StatusController);

                if (!jobSelectInfoInteractWithFriendRelationShipPartner.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoInteractWithFriendRelationShipPartner);
                }

                //target == Freund Human HEIRATSANTRAG
                JobSelectInfo jobSelectInfoInteractWithFriendRelationShipMarriage = CreatureJobInteract.CreateJobSelectInfoRelationShipMarriage(this.Npc, this.StatusController);

                if (!jobSelectInfoInteractWithFriendRelationShipMarriage.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoInteractWithFriendRelationShipMarriage);
                }

                //target == Freund Human BREAK-UP
                JobSelectInfo jobSelectInfoInteractWithFriendRelationShipBreakUp = CreatureJobInteract.CreateJobSelectInfoRelationShipBreakUp(this.Npc, this.StatusController);

                if (!jobSelectInfoInteractWithFriendRelationShipBreakUp.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoInteractWithFriendRelationShipBreakUp);
                }

                //target == Freund human
                JobSelectInfo jobSelectInfoRadiactiveMedication = NpcJobMedicate.CreateJobSelectInfoStatusController(Npc, this.StatusController, NpcJobMedicate.MEDICATE_TYPE.RADIATION);

                if (!jobSelectInfoRadiactiveMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoRadiactiveMedication);
                }

                //target == Freund human
                JobSelectInfo jobSelectInfoDefaultMedication = NpcJobMedicate.CreateJobSelectInfoStatusController(Npc, this.StatusController, NpcJobMedicate.MEDICATE_TYPE.DEFAULT);

                if (!jobSelectInfoDefaultMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoDefaultMedication);
                }


                //target feed Immobilized Creature
                JobSelectInfo jobSelectInfoFeedImmobilized = CreatureJobConsume.CreateJobSelectInfoFeedImmobilized(Npc, this.StatusController);

                if (!jobSelectInfoFeedImmobilized.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoFeedImmobilized);
                }

                //target == Feind Range Combat hunt
                JobSelectInfo jobSelectInfoCombatRange = NpcJobCombatRange.CreateJobSelectInfoHunt(Npc, this.StatusController);

                if (!jobSelectInfoCombatRange.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoCombatRange);
                }

                //target == Feind Melee hunt
                JobSelectInfo jobSelectInfoCombatMelee = CreatureJobCombatMelee.CreateJobSelectInfoHuntCommand(Npc, this.StatusController);

                if (!jobSelectInfoCombatMelee.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoCombatMelee);
                }

                //target == Freund Human into BuildComponents
                List<JobSelectInfo> jobSelectInfosIntoBuildComponent = NpcJobTransportItemToBuildComponent.CreateJobSelectInfos(Npc, this.StatusController);
                foreach (JobSelectInfo jobSelectInfoIntoBuildComponent in jobSelectInfosIntoBuildComponent)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoIntoBuildComponent);
                }

                //target == Human ore mining team
                JobSelectInfo jobSelectInfo = NpcJobBuildComponentAction.CreateJobSelectInfoMineBlocks(Npc, this.StatusController);
                if (!jobSelectInfo.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfo);
                }
            }

            // A build component in the normal state offers the widest set of jobs; the panel is
            // placed first so it sits at the component even if no job applies.
            if (this.BuildComponent != null)
            {
                //update position JobSelecte
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(BuildingManager.GetPointOfBuildComponent(this.BuildComponent, this.BuildComponent.ItemBuildComponent.PSIBuildGeneral.PositionJobSelect));

                // Uses the same equip-server factory as the combat branch, again filtering each
                // entry by IsNull.
                List<JobSelectInfo> jobSelectInfoExtractOutputServers = NpcJobBuildComponentAction.CreateJobSelectInfosEquipServer(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoExtractOutputServer in jobSelectInfoExtractOutputServers)
                {
                    if (!jobSelectInfoExtractOutputServer.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoExtractOutputServer);
                    }
                }

                List<JobSelectInfo> jobSelectInfoLootServers = NpcJobBuildComponentAction.CreateJobSelectInfosLootServer(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoLootServer in jobSelectInfoLootServers)
                {
                    if (!jobSelectInfoLootServer.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoLootServer);
                    }
                }

                // The exact type comparison means a subclass of BuildComponentArtillery does not
                // match, and no artillery entries are offered for it.
                if (this.BuildComponent.GetType() == typeof(BuildComponentArtillery))
                {
                    //target = Artillarie UseArtillery
                    JobSelectInfo jobSelectInfoUseArtillery = NpcJobUseArtillery.CreateJobSelectInfoUse(Npc, (BuildComponentArtillery)this.BuildComponent);
                    if (!jobSelectInfoUseArtillery.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoUseArtillery);
                    }

                    //target = Artillarie UseReload
                    JobSelectInfo jobSelectInfoReloadArtillery = NpcJobUseArtillery.CreateJobSelectInfoReload(Npc, this.BuildComponent, false);
                    if (!jobSelectInfoReloadArtillery.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoReloadArtillery);
                    }
                }

                //target = Hospital Bed
                JobSelectInfo jobSelectInfoHostpitalBed = CreatureJobStay.CreateJobSelectInfoHospitalBed(Npc, this.BuildComponent, true);
                if (!jobSelectInfoHostpitalBed.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoHostpitalBed);
                }

                //target = Table
                JobSelectInfo jobSelectInfoTable = CreatureJobStay.CreateJobSelectInfo(Npc, this.BuildComponent, true);
                if (!jobSelectInfoTable.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoTable);
                }

                //target = StudyTable
                JobSelectInfo jobSelectInfoBuildComponentStudyTable = NpcJobMakeScience.CreateJobSelectInfo(Npc, this.BuildComponent);
                if (!jobSelectInfoBuildComponentStudyTable.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentStudyTable);
                }

                //target = EntertainmentMachine
                JobSelectInfo jobSelectInfoEntertainmentMachine = NpcJobBuildComponentAction.CreateJobSelectInfoEntertainment(Npc, this.BuildComponent, NpcJobBuildComponentAction.CHECK_TYPE.NORMAL, true);
                if (!jobSelectInfoEntertainmentMachine.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoEntertainmentMachine);
                }

                // Space program deposits may return several entries; each is checked for IsNull
                // before it is added.
                List<JobSelectInfo> jobSelectInfosBuildComponentDeposits = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfosSpaceProgram(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoBuildComponentDeposit in jobSelectInfosBuildComponentDeposits)
                {
                    if (!jobSelectInfoBuildComponentDeposit.IsNull)
                    {
                        this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentDeposit);
                    }
                }

                //raumschiff => was einfuellen
                JobSelectInfo jobSelectInfoBuildComponentDepositReactor = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoReactor(Npc, this.BuildComponent, false);
                if (!jobSelectInfoBuildComponentDepositReactor.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentDepositReactor);
                }

                //raumschiff => was einfuellen
                JobSelectInfo jobSelectInfoBuildComponentDepositRadioactive = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoReactorRadioactive(Npc, this.BuildComponent, false);
                if (!jobSelectInfoBuildComponentDepositRadioactive.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentDepositRadioactive);
                }

                //raumschiff => was einfuellen
                JobSelectInfo jobSelectInfoBuildComponentDepositRemove = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoReactorRemove(Npc, this.BuildComponent);
                if (!jobSelectInfoBuildComponentDepositRemove.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentDepositRemove);
                }

                // Client deposit entries are added unfiltered, as are the extractor, transport-to
                // and transport-from lists below.
                List<JobSelectInfo> jobSelectInfoBuildComponentDeposit2s = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfosClient(Npc, this.BuildComponent, false);
                foreach (JobSelectInfo jobSelectInfoBuildComponentDeposit2 in jobSelectInfoBuildComponentDeposit2s)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentDeposit2);
                }

                List<JobSelectInfo> jobSelectInfoBuildComponentExtractors = NpcJobBuildComponentAction.CreateJobSelectInfos(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoBuildComponentExtractor in jobSelectInfoBuildComponentExtractors)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentExtractor);
                }
                // transport from trap into kitchen
                List<JobSelectInfo> jobSelectInfoBuildComponentTransportItemToBuildComponents = NpcJobTransportItemToBuildComponent.CreateJobSelectInfos(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoBuildComponentTransportItemToBuildComponent in jobSelectInfoBuildComponentTransportItemToBuildComponents)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentTransportItemToBuildComponent);
                }


                List<JobSelectInfo> jobSelectInfoBuildComponentTransportItemFromBuildComponents = NpcJobTransportItemFromBuildComponent.CreateJobSelectInfos(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoBuildComponentTransportItemFromBuildComponent in jobSelectInfoBuildComponentTransportItemFromBuildComponents)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentTransportItemFromBuildComponent);
                }


                // Repair transports, one entry per item the factory returns, added unfiltered.
                List<JobSelectInfo> jobSelectInfoBuildComponentTransportRepairings = NpcJobTransportItemToBuildComponent.CreateJobSelectInfosRepair(Npc, this.BuildComponent);
                foreach (JobSelectInfo jobSelectInfoBuildComponentTransportRepairing in jobSelectInfoBuildComponentTransportRepairings)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentTransportRepairing);
                }

                // Market table interaction, requested with false as the last argument and kept
                // only if it applies.
                JobSelectInfo jobSelectInfoMarketing = CreatureJobInteract.CreateJobSelectInfoMarketTableYou(this.Npc, this.BuildComponent, false);
                if (!jobSelectInfoMarketing.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoMarketing);
                }
            }

            // A pre-build component moves the panel to its own job-select point and offers
            // building, clearing items from the site and bringing materials.
            if (this.BuildComponentPre != null)
            {
                //update position JobSelecte
                MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdatePosition(BuildingManager.GetPointOfBuildComponentPre(this.BuildComponentPre, this.BuildComponentPre.ItemBuildComponent.PSIBuildGeneral.PositionJobSelect));

                //target == BuildComponentPre Build
                JobSelectInfo jobSelectInfoBuildBuildComponentPre = NpcJobBuildBuildComponentPre.CreateJobSelectInfo(Npc, BuildComponentPre, NpcJobBuildBuildComponentPre.CHECK_TYPE.NORMAL);

                if (!jobSelectInfoBuildBuildComponentPre.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildBuildComponentPre);
                }

                //target == ClearItemsPre Remove Items
                JobSelectInfo jobSelectInfoBuildComponentClearItems = NpcJobBuildClearItems.CreateJobSelectInfo(Npc, BuildComponentPre, NpcJobBuildClearItems.CHECK_TYPE.NORMAL);

                if (!jobSelectInfoBuildComponentClearItems.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoBuildComponentClearItems);
                }

                //target = ReinforcenArea => transport Items
                List<JobSelectInfo> jobSelectInfosIntoReinforcenArea = NpcJobTransportItemToBuildComponentsPre.CreateJobSelectInfos(Npc, this.BuildComponentPre);
                foreach (JobSelectInfo jobSelectInfoIntoReinforcenArea in jobSelectInfosIntoReinforcenArea)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoIntoReinforcenArea);
                }
            }

            // Container jobs in the normal state; the container exists only when TerrainBlock was
            // set and held one.
            if (this.ItemContainer != null)
            {
                // butchering
                JobSelectInfo jobSelctInfoButcherStatic = NpcJobBuildComponentAction.CreateJobSelectInfoButcherStatic(Npc, this.ItemContainer, NpcJobBuildComponentAction.CHECK_TYPE.NORMAL, false);
                if (!jobSelctInfoButcherStatic.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelctInfoButcherStatic);
                }

                //target == warenkorb
                JobSelectInfo jobSelectInfoRadiactiveMedication = NpcJobMedicate.CreateJobSelectInfo(Npc, this.ItemContainer, NpcJobMedicate.MEDICATE_TYPE.RADIATION);

                if (!jobSelectInfoRadiactiveMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoRadiactiveMedication);
                }

                //target == warenkorb
                JobSelectInfo jobSelectInfoDefaultMedication = NpcJobMedicate.CreateJobSelectInfo(Npc, this.ItemContainer, NpcJobMedicate.MEDICATE_TYPE.DEFAULT);

                if (!jobSelectInfoDefaultMedication.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoDefaultMedication);
                }

                //warenkorb EQUIP
                JobSelectInfo jobSelectInfoEquip = NpcJobEquip.CreateJobSelectInfo(Npc, this.ItemContainer);

                if (!jobSelectInfoEquip.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoEquip);
                }

                // Four direct transport jobs follow: disposal, crafting, grave and resource
                // burning; each factory decides whether the container's item fits.
                JobSelectInfo jobSelectInfoDisposalDirect = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoDisposalDirectJob(this.Npc, this.ItemContainer);
                if (!jobSelectInfoDisposalDirect.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoDisposalDirect);
                }

                JobSelectInfo jobSelectInfoCraftDirect = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoCraftDirectJob(this.Npc, this.ItemContainer);
                if (!jobSelectInfoCraftDirect.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoCraftDirect);
                }

                JobSelectInfo jobSelectInfoGraveDirect = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoGraveDirectJob(this.Npc, this.ItemContainer);
                if (!jobSelectInfoGraveDirect.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoGraveDirect);
                }

                JobSelectInfo jobSelectInfoResurceBurnDirect = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoRecourceBurnDirectJob(this.Npc, this.ItemContainer);
                if (!jobSelectInfoResurceBurnDirect.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoResurceBurnDirect);
                }


                // Moving the container's item to a zone, kept only if it applies.
                JobSelectInfo jobSelectInfoToZone = NpcJobTransportItemToZone.CreateJobSelectInfo(Npc, this.ItemContainer);
                if (!jobSelectInfoToZone.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoToZone);
                }

                // Consumption with the container as source, kept only if it applies.
                JobSelectInfo jobSelectInfoConsumeOnClient = CreatureJobConsume.CreateJobSelectInfoOnClient(Npc, this.ItemContainer);

                if (!jobSelectInfoConsumeOnClient.IsNull)
                {
                    this.NpcJobSelectInfos.Add(jobSelectInfoConsumeOnClient);
                }
            }
            // Hands the combined normal list to the panel; this happens even when no entry
            // applied, which empties the panel.
            MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UpdateFromJobInfos(NpcJobSelectInfos);
        }
    }

    #endregion CREATE JOB

    #region SEND COMMANDS
    /// <summary>
    /// Sends a chosen entry for npc unless npc's job controller reports IsWFSV, in which case
    /// nothing is sent and the panel stays open. With isClose the selection is cleared and the
    /// panel hidden after sending.
    /// </summary>
    public void SelectJob(Npc npc, JobSelectInfo jobSelectInfo, bool isClose = false)
    {
        if (npc.NpcJobController.IsWFSV())
        {
            return;
        }
        // The entry already carries its prepared network payload, so npc is only needed for the
        // IsWFSV check above.
        SelectNpcJob(jobSelectInfo);
        if (isClose)
            this.Clear(isClose);
    }

    /// <summary>
    /// Dispatches an entry by the type stored in its JobInfo: each matching type casts the NTS
    /// payload to its own init message and sends it. The checks are separate ifs, but a TypeJob
    /// holds one type so at most one branch runs; a type none of them lists sends nothing.
    /// </summary>
    public void SelectNpcJob(JobSelectInfo jobSelectInfo)
    {
        JobInfo jobInfo = jobSelectInfo.JobInfo;
        if (jobInfo.TypeJob == typeof(CreatureJobStay))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobStayInit((NTS_CreatureJobStayInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(CreatureJobInteract))
        {
            // Interaction is the only job sent with the IS_PLAYER_COMMAND flag.
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobInteractInit((NTS_CreatureJobInteractInit)jobSelectInfo.NTS, NpcJobManager.IS_PLAYER_COMMAND);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTerrainPlantPrepare))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTerrainPlantPrepare((NTS_NpcJobTerrainPlantPrepareInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTerrainPlantHarvest))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTerrainPlantHarvest((NTS_NpcJobTerrainPlantHarvestInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(CreatureJobGoToTerrainBlock))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(CreatureJobConsume))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit((NTS_CreatureJobConsumeInit)jobSelectInfo.NTS);
        }
        // Ranged combat has two send paths chosen from the payload itself.
        if (jobInfo.TypeJob == typeof(NpcJobCombatRange))
        {
            // When the payload only changes the target of a running ranged job, a smaller
            // target-update message is built from it and sent in place of a new init.
            if (NpcJobCombatRange.IsNTSTargetUpdate((NTS_NpcJobCombatRangeInit)jobSelectInfo.NTS))
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangeTargetUpdate(NpcJobCombatRange.CreateNTSTargetUpdate((NTS_NpcJobCombatRangeInit)jobSelectInfo.NTS));
            }
            else
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangeInit((NTS_NpcJobCombatRangeInit)jobSelectInfo.NTS);
            }
        }
        if (jobInfo.TypeJob == typeof(CreatureJobCombatMelee))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit((NTS_CreatureJobCombatMeleeInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTransportItemToBuildComponent))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTransportItemFromBuildComponent))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemFromBuildComponent((NTS_NpcJobTransportItemFromBuildComponentInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobMedicate))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobMedicateInit((NTS_NpcJobMedicateInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobMakeScience))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobMakeScienceInit((NTS_NpcJobMakeScienceInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTransportFuelToBuildComponent))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportFuelToBuildComponent((NTS_NpcJobTransportFuelToBuildComponentInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobBuildComponentAction))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobUseArtillery))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobUseArtilleryInit((NTS_NpcJobUseArtilleryInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobBuildBuildComponentPre))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildBuildComponentPreInit((NTS_NpcJobBuildBuildComponentPreInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTransportItemToBuildComponentsPre))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponentPreInit((NTS_NpcJobTransportItemToBuildComponentPreInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobBuildClearItems))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildClearItemsInit((NTS_NpcJobBuildClearItemsInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobEquip))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobEquip((NTS_NpcJobEquipInit)jobSelectInfo.NTS);
        }
        if (jobInfo.TypeJob == typeof(NpcJobTransportItemToZone))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToZone((NTS_NpcJobTransportItemToZoneInit)jobSelectInfo.NTS);
        }
    }

    /// <summary>
    /// Sends a ranged-combat entry always as a full init, skipping the target-update check that
    /// SelectNpcJob performs. Entries of any other job type are ignored.
    /// </summary>
    public void SelectNpcJobRangeWithout(JobSelectInfo jobSelectInfo)
    {
        JobInfo jobInfo = jobSelectInfo.JobInfo;
        if (jobInfo.TypeJob == typeof(NpcJobCombatRange))
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangeInit((NTS_NpcJobCombatRangeInit)jobSelectInfo.NTS);
        }
    }
    #endregion SEND COMMANDS
}
