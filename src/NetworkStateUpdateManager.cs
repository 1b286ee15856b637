/*
 * Keeps state changes made on one machine in step across a multiplayer session through a send,
 * relay and apply loop. On the sending side, UpdateNetworkStateUpdateManager polls a fixed list of
 * per-topic controllers. It sends at most one NTMC_ message to the host per pass, then blocks
 * further sends by setting IsWFSV. On the host, each OnNTMC_ handler stamps the sender's ID as
 * OwnerID, usually adds a SequenzID from the shared sequencer, and broadcasts a matching NTMS_
 * message to all clients. On the clients, each OnNTMS_ handler passes the message through the
 * sequencer to an Action callback, which either clears IsWFSV or applies the state to the object
 * found by its network identity. Player settings take a separate path that skips both the IsWFSV
 * and cooldown gates and is not relayed.
 */
using UnityEngine;

/// <summary>
/// Most topics follow a three-method pattern: OnNTMC_X runs on the host and relays, OnNTMS_X runs
/// on a client and hands off to the sequencer, and OnNTMS_XAction does the real work once the
/// sequencer calls it back. A new topic needs a controller field, a reset call, a polling block and
/// all three handlers, or its messages will not make the round trip.
/// </summary>
public class NetworkStateUpdateManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only by Init. Every send and every log call in this class goes through it, so Init
    /// has to run before the first update pass or before any message arrives.
    /// </summary>
    public NetworkMsgManager NetworkMsgManager;
    /// <summary>
    /// Blocks the state-update part of each pass while it is true. A polling block sets it just
    /// before sending, and the shown code clears it only in ReturnWhenOwner, when the relayed copy
    /// carrying a matching OwnerID arrives. Until then, no further state update leaves this
    /// machine, however many controllers have pending data.
    /// </summary>
    public bool IsWFSV;

    /// <summary>
    /// Uses a different controller type from the generic ones below, but it exposes the same
    /// CreateNTS(ref bool) call. It is polled first on every pass, and its relay is the only one
    /// that skips the sequencer.
    /// </summary>
    public NTTerrainZoneItemsStateUpdateController NTTerrainZoneItemsStateUpdateController = new NTTerrainZoneItemsStateUpdateController();
    /// <summary>
    /// Each generic controller is bound to one NTS payload type. CreateNTS returns that payload and
    /// reports through its ref flag whether there is something to send. The order of these
    /// declarations is not the send priority; that order is set by the sequence of blocks in
    /// UpdateNetworkStateUpdateManager.
    /// </summary>
    public NTStateUpdateContoller<NTS_StateUpdateChangeName> NTStateUpdateContollerChangeName = new NTStateUpdateContoller<NTS_StateUpdateChangeName>();
    public NTStateUpdateContoller<NTS_StateUpdateNpcJobSections> NTStateUpdateContollerNpcJobSections = new NTStateUpdateContoller<NTS_StateUpdateNpcJobSections>();
    public NTStateUpdateContoller<NTS_StateUpdateNpcJobSectionType> NTStateUpdateContollerNpcJobSectionType = new NTStateUpdateContoller<NTS_StateUpdateNpcJobSectionType>();
    public NTStateUpdateContoller<NTS_StateUpdateNpcSchedule> NTStateUpdateContollerNpcSchedule = new NTStateUpdateContoller<NTS_StateUpdateNpcSchedule>();
    public NTStateUpdateContoller<NTS_StateUpdateNpcClothesSet> NTStateUpdateContollerNpcClothesSet = new NTStateUpdateContoller<NTS_StateUpdateNpcClothesSet>();
    public NTStateUpdateContoller<NTS_StateUpdateNpcStatusSettings> NTStateUpdateContollerNpcStatusSettings = new NTStateUpdateContoller<NTS_StateUpdateNpcStatusSettings>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentDeepDrilling> NTStateUpdateContollerBuildComponentDeepDrilling = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentDeepDrilling>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentResourceScanner> NTStateUpdateContollerBuildComponentResourceScanner = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentResourceScanner>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentPowerSwitch> NTStateUpdateContollerBuildComponentPowerSwitch = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentPowerSwitch>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentTurret> NTStateUpdateContollerBuildComponentTurret = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentTurret>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentBed> NTStateUpdateContollerBuildComponentBed = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentBed>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildFuelModule> NTStateUpdateContollerBuildFuelModule = new NTStateUpdateContoller<NTS_StateUpdateBuildFuelModule>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildFuelRodModule> NTStateUpdateContollerBuildFuelRodModule = new NTStateUpdateContoller<NTS_StateUpdateBuildFuelRodModule>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildPowerModule> NTStateUpdateContollerBuildPowerModule = new NTStateUpdateContoller<NTS_StateUpdateBuildPowerModule>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildForbidModule> NTStateUpdateContollerBuildForbidModule = new NTStateUpdateContoller<NTS_StateUpdateBuildForbidModule>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildDoorTPNL> NTStateUpdateContollerBuildDoorTPNL = new NTStateUpdateContoller<NTS_StateUpdateBuildDoorTPNL>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentLightningProtector> NTStateUpdateContollerBuildComponentLightningProtector = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentLightningProtector>();
    /// <summary>
    /// Declared here, but it is polled right after NpcStatusSettings and ahead of all the
    /// build-component topics. Its payload travels in an NTMC_/NTMS_StateUpdateNpcCS message.
    /// </summary>
    public NTStateUpdateContoller<NTS_StateUpdateNpcCS> NTStateUpdateContollerUpdateNpcCS = new NTStateUpdateContoller<NTS_StateUpdateNpcCS>();
    public NTStateUpdateContoller<NTS_StateUpdateBCMPriority> NTStateUpdateContollerBCMPriority = new NTStateUpdateContoller<NTS_StateUpdateBCMPriority>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentSprinkler> NTStateUpdateContollerBuildComponentSprinkler = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentSprinkler>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentReactorComponent> NTStateUpdateContollerBuildComponentReactorComponent = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentReactorComponent>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentDisposal> NTStateUpdateContollerBuildComponentDisposal = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentDisposal>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentOnWall> NTStateUpdateContollerBuildComponentOnWall = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentOnWall>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentInteraction> NTStateUpdateContollerBuildComponentInteraction = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentInteraction>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentArtillery> NTStateUpdateContollerBuildComponentArtillery = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentArtillery>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentCraft> NTStateUpdateContollerBuildComponentCraft = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentCraft>();
    public NTStateUpdateContoller<NTS_StateUpdateBuildComponentSpaceProgram> NTStateUpdateContollerBuildComponentSpaceProgram = new NTStateUpdateContoller<NTS_StateUpdateBuildComponentSpaceProgram>();
    public NTStateUpdateContoller<NTS_StateUpdateItemContainerTransportType> NTStateUpdateContollerItemContainerTransportType = new NTStateUpdateContoller<NTS_StateUpdateItemContainerTransportType>();

    /// <summary>
    /// Shared by both roles. On the host, CreateSequenzID stamps each relayed message. On a client,
    /// Execute receives that SequenzID together with the message and the Action to run. Both roles
    /// use the same instance, so resetting it affects relaying and applying at once.
    /// </summary>
    public NTSequenzedControllerNormal NTSeqzenzControllerStateUpdates = new NTSequenzedControllerNormal();

    /// <summary>
    /// Polled on every pass through UpdatePlayerSettings, outside the IsWFSV and cooldown gates.
    /// For this reason, a player-settings message can go out while a state update is still waiting
    /// for its echo.
    /// </summary>
    public NTPlayerSettingsUpdateController NTPlayerSettingsUpdateController = new NTPlayerSettingsUpdateController();
    /// <summary>
    /// The last topic in the polling order. It sends only on a pass where every controller polled
    /// before it reported nothing.
    /// </summary>
    public NTStateUpdateContoller<NTS_StateUpdateAIMedicalManagerDI> NTStateUpdateContollerAIMedicalManagerDI = new NTStateUpdateContoller<NTS_StateUpdateAIMedicalManagerDI>();

    /// <summary>
    /// Rate-limits the state-update part of each pass. It is built with
    /// NTSettings.STATEUPDATE_COOLDOWN and queried with CheckWithReset after the IsWFSV gate, so a
    /// pass that passes the check also restarts the wait.
    /// </summary>
    private SyncTimerCoolDown syncTimerCD = new SyncTimerCoolDown(NTSettings.STATEUPDATE_COOLDOWN);

    /// <summary>
    /// Must run before the first call to UpdateNetworkStateUpdateManager or to any handler, because
    /// they all dereference NetworkMsgManager.
    /// </summary>
    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    /// <summary>
    /// Resets every polled state controller and then the sequencer. IsWFSV, the player-settings
    /// controller and the cooldown timer keep their values, so a caller that needs a fully fresh
    /// start has to deal with those separately.
    /// </summary>
    public void ResetToNull()
    {
        NTTerrainZoneItemsStateUpdateController.ResetToNull();
        NTStateUpdateContollerChangeName.ResetToNull();
        NTStateUpdateContollerNpcJobSections.ResetToNull();
        NTStateUpdateContollerNpcJobSectionType.ResetToNull();
        NTStateUpdateContollerNpcSchedule.ResetToNull();
        NTStateUpdateContollerNpcClothesSet.ResetToNull();
        NTStateUpdateContollerNpcStatusSettings.ResetToNull();
        NTStateUpdateContollerBuildComponentDeepDrilling.ResetToNull();
        NTStateUpdateContollerBuildComponentResourceScanner.ResetToNull();
        NTStateUpdateContollerBuildComponentPowerSwitch.ResetToNull();
        NTStateUpdateContollerBuildComponentTurret.ResetToNull();
        NTStateUpdateContollerBuildComponentBed.ResetToNull();
        NTStateUpdateContollerBuildFuelModule.ResetToNull();
        NTStateUpdateContollerBuildFuelRodModule.ResetToNull();
        NTStateUpdateContollerBuildPowerModule.ResetToNull();
        NTStateUpdateContollerBuildForbidModule.ResetToNull();
        NTStateUpdateContollerBuildDoorTPNL.ResetToNull();
        NTStateUpdateContollerBuildComponentLightningProtector.ResetToNull();
        NTStateUpdateContollerUpdateNpcCS.ResetToNull();
        NTStateUpdateContollerBCMPriority.ResetToNull();
        NTStateUpdateContollerBuildComponentSprinkler.ResetToNull();
        NTStateUpdateContollerBuildComponentReactorComponent.ResetToNull();
        NTStateUpdateContollerBuildComponentDisposal.ResetToNull();
        NTStateUpdateContollerBuildComponentOnWall.ResetToNull();
        NTStateUpdateContollerBuildComponentInteraction.ResetToNull();
        NTStateUpdateContollerBuildComponentArtillery.ResetToNull();
        NTStateUpdateContollerBuildComponentCraft.ResetToNull();
        NTStateUpdateContollerBuildComponentSpaceProgram.ResetToNull();
        NTStateUpdateContollerItemContainerTransportType.ResetToNull();
        NTStateUpdateContollerAIMedicalManagerDI.ResetToNull();

        // Reset after the controllers, so the sequence numbering and pending sequenced work start
        // again together with the emptied controllers.
        NTSeqzenzControllerStateUpdates.ResetToNull();
    }

    /// <summary>
    /// Sends the local player's settings to the host whenever the controller reports a change. It
    /// has no waiting flag, so each reported change becomes its own message.
    /// </summary>
    void UpdatePlayerSettings()
    {
        // Skipped until a scene is loaded and a main player exists. Update is not called during
        // that time either, so any change the controller would detect is picked up on the first
        // pass after both conditions hold.
        if (NTSettings.IS_SCENE_LOADED == false || MainManager.MainPlayer == null)
            return;

        // The payload is read from NTPlayerSettingsUpdateController.NTS only after Update has
        // returned true, so the message carries whatever that call left there.
        if (NTPlayerSettingsUpdateController.Update())
        {
            NTMC_PlayerSettingsUpdate msg = new NTMC_PlayerSettingsUpdate();
            msg.NTS_PlayerSettingsUpdate = NTPlayerSettingsUpdateController.NTS;
            NetworkMsgManager.SendMsgToHost(msg);
        }
    }

    /// <summary>
    /// Call once per tick on the sending side. It first handles player settings, then ticks the
    /// cooldown. It then tries the state controllers in priority order and sends the first one that
    /// has information. For example, if the ChangeName and Turret controllers both have data on the
    /// same pass, only the name change is sent. The Turret controller is not even polled until a
    /// later pass, after the echo has cleared IsWFSV and the cooldown has passed again.
    /// </summary>
    public void UpdateNetworkStateUpdateManager()
    {
        /************************************************************************/
        /************************LOCAL PLAYER SETTINGS***************************/
        /************************************************************************/
        UpdatePlayerSettings();

        // The timer is ticked before the IsWFSV gate, so it keeps running while the pass waits for
        // an echo, and the next send only has to wait for whatever cooldown is still left.
        syncTimerCD.UpdateAsync();

        /************************************************************************/
        /*********************SYNC STATE UPDATES*********************************/
        /************************************************************************/
        if (IsWFSV == true)
            return;

        // Only reached when no echo is outstanding. If the cooldown has not elapsed, the pass ends
        // here without polling any controller.
        if (!syncTimerCD.CheckWithReset())
            return;

        /************************************************************************/
        bool isContainInfo = false;

        // Terrain Zone Items:
        NTS_StateUpdateTerrainZoneItemsAllowed NTS_StateUpdateTerrainZoneItemsAllowed = NTTerrainZoneItemsStateUpdateController.CreateNTS(ref isContainInfo);
        // The same isContainInfo variable is passed by ref to every CreateNTS in turn. It is false
        // on entry to each call, because any true result leads to an immediate return. Each block
        // therefore sees only the flag set by its own controller.
        if (isContainInfo)
        {
            // Set before sending, so that even a message handled immediately would find the flag
            // ready to be cleared by the echo rather than cleared first and then set again.
            IsWFSV = true;
            NTMC_StateUpdateTerrainZoneItemsAllowed msg = new NTMC_StateUpdateTerrainZoneItemsAllowed();
            msg.NTS_StateUpdateTerrainZoneItemsAllowed = NTS_StateUpdateTerrainZoneItemsAllowed;
            NetworkMsgManager.SendMsgToHost(msg);
            // Returns after the first send, which limits a pass to one state update and leaves
            // every later controller unpolled for now.
            return;
        }

        // NTS_StateUpdateChangeName:
        NTS_StateUpdateChangeName NTS_StateUpdateChangeName = NTStateUpdateContollerChangeName.CreateNTS(ref isContainInfo);
        // Polled second, behind terrain zone items. Its relayed form on the clients is applied to
        // a terrain zone, an Npc and a colony name in turn.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateChangeName msg = new NTMC_StateUpdateChangeName();
            msg.NTS_StateUpdateChangeName = NTS_StateUpdateChangeName;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcJobSections:
        NTS_StateUpdateNpcJobSections NTS_StateUpdateNpcJobSections = NTStateUpdateContollerNpcJobSections.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcJobSections msg = new NTMC_StateUpdateNpcJobSections();
            msg.NTS_StateUpdateNpcJobSections = NTS_StateUpdateNpcJobSections;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcJobSectionType:
        NTS_StateUpdateNpcJobSectionType NTS_StateUpdateNpcJobSectionType = NTStateUpdateContollerNpcJobSectionType.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcJobSectionType msg = new NTMC_StateUpdateNpcJobSectionType();
            msg.NTS_StateUpdateNpcJobSectionType = NTS_StateUpdateNpcJobSectionType;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcSchedule:
        NTS_StateUpdateNpcSchedule NTS_StateUpdateNpcSchedule = NTStateUpdateContollerNpcSchedule.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcSchedule msg = new NTMC_StateUpdateNpcSchedule();
            msg.NTS_StateUpdateNpcSchedule = NTS_StateUpdateNpcSchedule;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcClothesSet:
        NTS_StateUpdateNpcClothesSet NTS_StateUpdateNpcClothesSet = NTStateUpdateContollerNpcClothesSet.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcClothesSet msg = new NTMC_StateUpdateNpcClothesSet();
            msg.NTS_StateUpdateNpcClothesSet = NTS_StateUpdateNpcClothesSet;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcStatusSettings:
        NTS_StateUpdateNpcStatusSettings NTS_StateUpdateNpcStatusSettings = NTStateUpdateContollerNpcStatusSettings.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcStatusSettings msg = new NTMC_StateUpdateNpcStatusSettings();
            msg.NTS_StateUpdateNpcStatusSettings = NTS_StateUpdateNpcStatusSettings;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateNpcCreatureStats:
        NTS_StateUpdateNpcCS NTS_StateUpdateNpcCreatureStats = NTStateUpdateContollerUpdateNpcCS.CreateNTS(ref isContainInfo);
        // The local variable name differs, but the payload type and message type are both NpcCS,
        // matching the host and client handlers further down.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateNpcCS msg = new NTMC_StateUpdateNpcCS();
            msg.NTS_StateUpdateNpcCS = NTS_StateUpdateNpcCreatureStats;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentDeepDrilling:
        NTS_StateUpdateBuildComponentDeepDrilling NTS_StateUpdateBuildComponentDeepDrilling = NTStateUpdateContollerBuildComponentDeepDrilling.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentDeepDrilling msg = new NTMC_StateUpdateBuildComponentDeepDrilling();
            msg.NTS_StateUpdateBuildComponentDeepDrilling = NTS_StateUpdateBuildComponentDeepDrilling;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentMineralResourceSensor:
        NTS_StateUpdateBuildComponentResourceScanner NTS_StateUpdateBuildComponentMineralResourceSensor = NTStateUpdateContollerBuildComponentResourceScanner.CreateNTS(ref isContainInfo);
        // The ResourceScanner controller's payload travels in a message named
        // MineralResourceSensor. The host and client handlers for that message apply it back onto
        // a BuildComponentResourceScanner.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentMineralResourceSensor msg = new NTMC_StateUpdateBuildComponentMineralResourceSensor();
            msg.NTS_StateUpdateBuildComponentMineralResourceSensor = NTS_StateUpdateBuildComponentMineralResourceSensor;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentPowerSwitch:
        NTS_StateUpdateBuildComponentPowerSwitch NTS_StateUpdateBuildComponentPowerSwitch = NTStateUpdateContollerBuildComponentPowerSwitch.CreateNTS(ref isContainInfo);
        // Build-component topics from here on share one receiving pattern: the client looks up the
        // component by NTIdentityIDBuildComponent and applies the payload only if the lookup finds
        // it.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentPowerSwitch msg = new NTMC_StateUpdateBuildComponentPowerSwitch();
            msg.NTS_StateUpdateBuildComponentPowerSwitch = NTS_StateUpdateBuildComponentPowerSwitch;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentTurret:
        NTS_StateUpdateBuildComponentTurret NTS_StateUpdateBuildComponentTurret = NTStateUpdateContollerBuildComponentTurret.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentTurret msg = new NTMC_StateUpdateBuildComponentTurret();
            msg.NTS_StateUpdateBuildComponentTurret = NTS_StateUpdateBuildComponentTurret;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentBed:
        NTS_StateUpdateBuildComponentBed NTS_StateUpdateBuildComponentBed = NTStateUpdateContollerBuildComponentBed.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentBed msg = new NTMC_StateUpdateBuildComponentBed();
            msg.NTS_StateUpdateBuildComponentBed = NTS_StateUpdateBuildComponentBed;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildFuelModule:
        NTS_StateUpdateBuildFuelModule NTS_StateUpdateBuildFuelModule = NTStateUpdateContollerBuildFuelModule.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildFuelModule msg = new NTMC_StateUpdateBuildFuelModule();
            msg.NTS_StateUpdateBuildFuelModule = NTS_StateUpdateBuildFuelModule;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildFuelRodModule:
        NTS_StateUpdateBuildFuelRodModule NTS_StateUpdateBuildFuelRodModule = NTStateUpdateContollerBuildFuelRodModule.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildFuelRodModule msg = new NTMC_StateUpdateBuildFuelRodModule();
            msg.NTS_StateUpdateBuildFuelRodModule = NTS_StateUpdateBuildFuelRodModule;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildPowerModule:
        NTS_StateUpdateBuildPowerModule NTS_StateUpdateBuildPowerModule = NTStateUpdateContollerBuildPowerModule.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildPowerModule msg = new NTMC_StateUpdateBuildPowerModule();
            msg.NTS_StateUpdateBuildPowerModule = NTS_StateUpdateBuildPowerModule;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildForbidModule:
        NTS_StateUpdateBuildForbidModule NTS_StateUpdateBuildForbidModule = NTStateUpdateContollerBuildForbidModule.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildForbidModule msg = new NTMC_StateUpdateBuildForbidModule();
            msg.NTS_StateUpdateBuildForbidModule = NTS_StateUpdateBuildForbidModule;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildDoorTPNL:
        NTS_StateUpdateBuildDoorTPNL NTS_StateUpdateBuildDoorTPNL = NTStateUpdateContollerBuildDoorTPNL.CreateNTS(ref isContainInfo);
        // Door updates are the one topic whose host handler also applies the change on the host
        // itself before relaying it.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildDoorTPNL msg = new NTMC_StateUpdateBuildDoorTPNL();
            msg.NTS_StateUpdateBuildDoorTPNL = NTS_StateUpdateBuildDoorTPNL;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentLightningProtector:
        NTS_StateUpdateBuildComponentLightningProtector NTS_StateUpdateBuildComponentLightningProtector = NTStateUpdateContollerBuildComponentLightningProtector.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentLightningProtector msg = new NTMC_StateUpdateBuildComponentLightningProtector();
            msg.NTS_StateUpdateBuildComponentLightningProtector = NTS_StateUpdateBuildComponentLightningProtector;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBCMPriority:
        NTS_StateUpdateBCMPriority NTS_StateUpdateBCMPriority = NTStateUpdateContollerBCMPriority.CreateNTS(ref isContainInfo);
        // The priority payload is applied on clients to whichever of BuildComponent,
        // BuildComponentPre or TerrainZone the carried identity resolves to.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBCMPriority msg = new NTMC_StateUpdateBCMPriority();
            msg.NTS_StateUpdateBCMPriority = NTS_StateUpdateBCMPriority;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentSprinkler:
        NTS_StateUpdateBuildComponentSprinkler NTS_StateUpdateBuildComponentSprinkler = NTStateUpdateContollerBuildComponentSprinkler.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentSprinkler msg = new NTMC_StateUpdateBuildComponentSprinkler();
            msg.NTS_StateUpdateBuildComponentSprinkler = NTS_StateUpdateBuildComponentSprinkler;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentReactorComponent:
        NTS_StateUpdateBuildComponentReactorComponent NTS_StateUpdateBuildComponentReactorComponent = NTStateUpdateContollerBuildComponentReactorComponent.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentReactorComponent msg = new NTMC_StateUpdateBuildComponentReactorComponent();
            msg.NTS_StateUpdateBuildComponentReactorComponent = NTS_StateUpdateBuildComponentReactorComponent;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentDisposal:
        NTS_StateUpdateBuildComponentDisposal NTS_NTS_StateUpdateBuildComponentDisposal = NTStateUpdateContollerBuildComponentDisposal.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentDisposal msg = new NTMC_StateUpdateBuildComponentDisposal();
            msg.NTS_StateUpdateBuildComponentDisposal = NTS_NTS_StateUpdateBuildComponentDisposal;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentOnWall:
        NTS_StateUpdateBuildComponentOnWall NTS_StateUpdateBuildComponentOnWall = NTStateUpdateContollerBuildComponentOnWall.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentOnWall msg = new NTMC_StateUpdateBuildComponentOnWall();
            msg.NTS_StateUpdateBuildComponentOnWall = NTS_StateUpdateBuildComponentOnWall;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentInteraction:
        NTS_StateUpdateBuildComponentInteraction NTS_StateUpdateBuildComponentInteraction = NTStateUpdateContollerBuildComponentInteraction.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentInteraction msg = new NTMC_StateUpdateBuildComponentInteraction();
            msg.NTS_StateUpdateBuildComponentInteraction = NTS_StateUpdateBuildComponentInteraction;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentArtillery:
        NTS_StateUpdateBuildComponentArtillery NTS_StateUpdateBuildComponentArtillery = NTStateUpdateContollerBuildComponentArtillery.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentArtillery msg = new NTMC_StateUpdateBuildComponentArtillery();
            msg.NTS_StateUpdateBuildComponentArtillery = NTS_StateUpdateBuildComponentArtillery;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentCraft:
        NTS_StateUpdateBuildComponentCraft NTS_StateUpdateBuildComponentCraft = NTStateUpdateContollerBuildComponentCraft.CreateNTS(ref isContainInfo);
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentCraft msg = new NTMC_StateUpdateBuildComponentCraft();
            msg.NTS_StateUpdateBuildComponentCraft = NTS_StateUpdateBuildComponentCraft;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateBuildComponentSpaceProgram:
        NTS_StateUpdateBuildComponentSpaceProgram NTS_StateUpdateBuildComponentSpaceProgram = NTStateUpdateContollerBuildComponentSpaceProgram.CreateNTS(ref isContainInfo);
        // The payload lands on a BuildComponentSpaceProgram on the receiving clients.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateBuildComponentSpaceProgram msg = new NTMC_StateUpdateBuildComponentSpaceProgram();
            msg.NTS_StateUpdateBuildComponentSpaceProgram = NTS_StateUpdateBuildComponentSpaceProgram;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateItemContainerTransportType:
        NTS_StateUpdateItemContainerTransportType NTS_StateUpdateItemContainerTransportType = NTStateUpdateContollerItemContainerTransportType.CreateNTS(ref isContainInfo);
        // On the echo to the sender, this topic still runs a job check instead of simply
        // returning, unlike the other topics.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateItemContainerTransportType msg = new NTMC_StateUpdateItemContainerTransportType();
            msg.NTS_StateUpdateItemContainerTransportType = NTS_StateUpdateItemContainerTransportType;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }

        // NTS_StateUpdateAIMedicalManagerDI:
        NTS_StateUpdateAIMedicalManagerDI NTS_StateUpdateAIMedicalManagerDI = NTStateUpdateContollerAIMedicalManagerDI.CreateNTS(ref isContainInfo);
        // Reached only when every earlier controller reported nothing on this pass.
        if (isContainInfo)
        {
            IsWFSV = true;
            NTMC_StateUpdateAIMedicalManagerDI msg = new NTMC_StateUpdateAIMedicalManagerDI();
            msg.NTS_StateUpdateAIMedicalManagerDI = NTS_StateUpdateAIMedicalManagerDI;
            NetworkMsgManager.SendMsgToHost(msg);
            return;
        }
    }


    /// <summary>
    /// Host side of the round trip. It wraps the client's payload unchanged in the server message,
    /// records the sender's ID as OwnerID and numbers it through the shared sequencer. The host
    /// does not apply the drilling state to its own object here.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentDeepDrilling(NTMC_StateUpdateBuildComponentDeepDrilling ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        
        NTMS_StateUpdateBuildComponentDeepDrilling msg = new NTMS_StateUpdateBuildComponentDeepDrilling();
        // OwnerID is what lets each receiver tell its own echo from someone else's change. If it
        // is wrong, the sender would stay blocked on IsWFSV or apply its own change twice.
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentDeepDrilling = ntMsg.NTS_StateUpdateBuildComponentDeepDrilling;
        // Each relayed message takes the next ID from the same sequencer, so all sequenced topics
        // share one numbering rather than one counter per topic.
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        // The copy that comes back to the original sender is what lets ReturnWhenOwner clear that
        // sender's IsWFSV.
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Client entry point. Nothing is applied here directly. The message, its SequenzID and the
    /// Action callback go to the sequencer, which decides when to call the Action.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentDeepDrilling(NTMS_StateUpdateBuildComponentDeepDrilling ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentDeepDrillingAction);
    }

    /// <summary>
    /// Called back by the sequencer with the message typed as NTMessageBase, which is why the first
    /// real step is a cast back to the concrete type.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentDeepDrillingAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        // The cast cannot fail as long as Execute is only ever given this Action together with an
        // NTMS_StateUpdateBuildComponentDeepDrilling, which is how the entry point above calls it.
        NTMS_StateUpdateBuildComponentDeepDrilling NTMS_StateUpdateBuildComponentDeepDrilling = (NTMS_StateUpdateBuildComponentDeepDrilling)msg;

        // On the sender's own echo, this clears IsWFSV and stops, because that machine already
        // holds the change locally.
        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentDeepDrilling.OwnerID))
            return;

        // The identity may not resolve to a live object of this type on this client. In that case
        // the lookup yields null and the update is dropped without any error.
        BuildComponentDeepDrilling BuildComponentDeepDrilling = NTIdentityManager.GetObjectAs<BuildComponentDeepDrilling>(NTMS_StateUpdateBuildComponentDeepDrilling.NTS_StateUpdateBuildComponentDeepDrilling.NTIdentityIDBuildComponent);
        if (BuildComponentDeepDrilling != null)
        {
            // This topic applies through StateUpdateFromNTS, not the NTStateUpdateFromNTS name
            // used by most other components.
            BuildComponentDeepDrilling.StateUpdateFromNTS(NTMS_StateUpdateBuildComponentDeepDrilling.NTS_StateUpdateBuildComponentDeepDrilling);
        }
    }

    /// <summary>
    /// Relays the scanner payload unchanged, in the same way as every other sequenced topic: sender
    /// ID as OwnerID, then a fresh SequenzID, then a broadcast.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentMineralResourceSensor(NTMC_StateUpdateBuildComponentMineralResourceSensor ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentMineralResourceSensor msg = new NTMS_StateUpdateBuildComponentMineralResourceSensor();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentMineralResourceSensor = ntMsg.NTS_StateUpdateBuildComponentMineralResourceSensor;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Defers to the sequencer, so the Action below runs when Execute invokes it for this
    /// SequenzID.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentMineralResourceSensor(NTMS_StateUpdateBuildComponentMineralResourceSensor ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentMineralResourceSensorAction);
    }

    /// <summary>
    /// Skips the sender's own echo, then applies the payload to a BuildComponentResourceScanner,
    /// the type the sending side's controller is built around, even though the message is named
    /// after a mineral resource sensor.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentMineralResourceSensorAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentMineralResourceSensor NTMS_StateUpdateBuildComponentMineralResourceSensor = (NTMS_StateUpdateBuildComponentMineralResourceSensor)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentMineralResourceSensor.OwnerID))
            return;

        // A null result means the identity does not map to a resource scanner on this client, and
        // the update is ignored.
        BuildComponentResourceScanner BuildComponentMineralResourceSensor = NTIdentityManager.GetObjectAs<BuildComponentResourceScanner>(NTMS_StateUpdateBuildComponentMineralResourceSensor.NTS_StateUpdateBuildComponentMineralResourceSensor.NTIdentityIDBuildComponent);
        if (BuildComponentMineralResourceSensor != null)
        {
            BuildComponentMineralResourceSensor.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentMineralResourceSensor.NTS_StateUpdateBuildComponentMineralResourceSensor);
        }
    }

    /// <summary>
    /// Relays a power switch change to every client with the sender's ID and the next SequenzID.
    /// The host's own power switch is not touched here.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentPowerSwitch(NTMC_StateUpdateBuildComponentPowerSwitch ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentPowerSwitch msg = new NTMS_StateUpdateBuildComponentPowerSwitch();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentPowerSwitch = ntMsg.NTS_StateUpdateBuildComponentPowerSwitch;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced like the others, so its position in the shared numbering is fixed by the host at
    /// relay time.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentPowerSwitch(NTMS_StateUpdateBuildComponentPowerSwitch ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentPowerSwitchAction);
    }

    /// <summary>
    /// Applies a power switch update from another player. The sender's own echo only clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentPowerSwitchAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentPowerSwitch NTMS_StateUpdateBuildComponentPowerSwitch = (NTMS_StateUpdateBuildComponentPowerSwitch)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentPowerSwitch.OwnerID))
            return;

        BuildComponentPowerSwitch BuildComponentPowerSwitch = NTIdentityManager.GetObjectAs<BuildComponentPowerSwitch>(NTMS_StateUpdateBuildComponentPowerSwitch.NTS_StateUpdateBuildComponentPowerSwitch.NTIdentityIDBuildComponent);
        if (BuildComponentPowerSwitch != null)
        {
            // This component exposes StateUpateFromNTS as its entry point. Renaming it on the
            // component would break this call.
            BuildComponentPowerSwitch.StateUpateFromNTS(NTMS_StateUpdateBuildComponentPowerSwitch.NTS_StateUpdateBuildComponentPowerSwitch);
        }
    }

    /// <summary>
    /// Relays turret settings unchanged; only OwnerID and SequenzID are added on the host.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentTurret(NTMC_StateUpdateBuildComponentTurret ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentTurret msg = new NTMS_StateUpdateBuildComponentTurret();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentTurret = ntMsg.NTS_StateUpdateBuildComponentTurret;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Hands turret updates to the sequencer; the real work happens in the Action below.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentTurret(NTMS_StateUpdateBuildComponentTurret ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentTurretAction);
    }

    /// <summary>
    /// Casts back to the turret message, filters out the sender's echo and then applies the payload
    /// to the turret found by identity.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentTurretAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentTurret NTMS_StateUpdateBuildComponentTurret = (NTMS_StateUpdateBuildComponentTurret)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentTurret.OwnerID))
            return;

        BuildComponentTurret BuildComponentTurret = NTIdentityManager.GetObjectAs<BuildComponentTurret>(NTMS_StateUpdateBuildComponentTurret.NTS_StateUpdateBuildComponentTurret.NTIdentityIDBuildComponent);
        if (BuildComponentTurret != null)
        {
            // Changes are applied only to the resolved turret. A missing identity leaves this
            // client's state as it was.
            BuildComponentTurret.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentTurret.NTS_StateUpdateBuildComponentTurret);
        }
    }

    /// <summary>
    /// Relayed like every other build-component topic, with the sender as OwnerID and a fresh
    /// SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentBed(NTMC_StateUpdateBuildComponentBed ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentBed msg = new NTMS_StateUpdateBuildComponentBed();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentBed = ntMsg.NTS_StateUpdateBuildComponentBed;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced like the rest, so it consumes a place in the shared numbering even though its
    /// Action applies nothing beyond the owner check.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentBed(NTMS_StateUpdateBuildComponentBed ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentBedAction);
    }

    /// <summary>
    /// The owner check still runs, so the echo of a bed update is what clears IsWFSV on the machine
    /// that sent it.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentBedAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentBed NTMS_StateUpdateBuildComponentBed = (NTMS_StateUpdateBuildComponentBed)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentBed.OwnerID))
            return;

        BuildComponentBed BuildComponentBed = NTIdentityManager.GetObjectAs<BuildComponentBed>(NTMS_StateUpdateBuildComponentBed.NTS_StateUpdateBuildComponentBed.NTIdentityIDBuildComponent);
    }

    /// <summary>
    /// Fuel module state belongs to the component's BCM rather than to a dedicated component type,
    /// but it is relayed in the same way.
    /// </summary>
    public void OnNTMC_StateUpdateBuildFuelModule(NTMC_StateUpdateBuildFuelModule ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildFuelModule msg = new NTMS_StateUpdateBuildFuelModule();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildFuelModule = ntMsg.NTS_StateUpdateBuildFuelModule;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queued through the sequencer with its host-assigned SequenzID.
    /// </summary>
    public void OnNTMS_StateUpdateBuildFuelModule(NTMS_StateUpdateBuildFuelModule ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildFuelModuleAction);
    }

    /// <summary>
    /// Skips the sender's echo, then routes the payload through the generic BuildComponent's BCM.
    /// </summary>
    public void OnNTMS_StateUpdateBuildFuelModuleAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildFuelModule NTMS_StateUpdateBuildFuelModule = (NTMS_StateUpdateBuildFuelModule)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildFuelModule.OwnerID))
            return;

        // The identity is resolved as the base BuildComponent type, so any component kind carrying
        // a BCM can receive fuel module state.
        BuildComponent BuildComponent  = NTIdentityManager.GetObjectAs<BuildComponent>(NTMS_StateUpdateBuildFuelModule.NTS_StateUpdateBuildFuelModule.NTIdentityIDBuildComponent);
        if (BuildComponent != null)
        {
            // Assumes a resolved component has a non-null BCM; only the component itself is
            // null-checked.
            BuildComponent.BCM.NTUpdateStateBuildFuelModule(NTMS_StateUpdateBuildFuelModule.NTS_StateUpdateBuildFuelModule);
        }
    }

    /// <summary>
    /// Relays fuel rod module state with the sender's ID and the next SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateBuildFuelRodModule(NTMC_StateUpdateBuildFuelRodModule ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildFuelRodModule msg = new NTMS_StateUpdateBuildFuelRodModule();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildFuelRodModule = ntMsg.NTS_StateUpdateBuildFuelRodModule;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced like the fuel module topic, with its own Action below.
    /// </summary>
    public void OnNTMS_StateUpdateBuildFuelRodModule(NTMS_StateUpdateBuildFuelRodModule ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildFuelRodModuleAction);
    }

    /// <summary>
    /// Same route as the fuel module handler: the echo clears IsWFSV, while other owners' updates
    /// go to the component's BCM.
    /// </summary>
    public void OnNTMS_StateUpdateBuildFuelRodModuleAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildFuelRodModule NTMS_StateUpdateBuildFuelRodModule = (NTMS_StateUpdateBuildFuelRodModule)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildFuelRodModule.OwnerID))
            return;

        BuildComponent BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(NTMS_StateUpdateBuildFuelRodModule.NTS_StateUpdateBuildFuelRodModule.NTIdentityIDBuildComponent);
        if (BuildComponent != null)
        {
            // The BCM method is specific to fuel rods, so a fuel rod payload is never handled by
            // the fuel module path.
            BuildComponent.BCM.NTUpdateStateBuildFuelRodModule(NTMS_StateUpdateBuildFuelRodModule.NTS_StateUpdateBuildFuelRodModule);
        }
    }

    /// <summary>
    /// Relays forbid module state without changing the payload.
    /// </summary>
    public void OnNTMC_StateUpdateBuildForbidModule(NTMC_StateUpdateBuildForbidModule ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildForbidModule msg = new NTMS_StateUpdateBuildForbidModule();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildForbidModule = ntMsg.NTS_StateUpdateBuildForbidModule;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queued under the SequenzID that the host assigned when relaying.
    /// </summary>
    public void OnNTMS_StateUpdateBuildForbidModule(NTMS_StateUpdateBuildForbidModule ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildForbidModuleAction);
    }

    /// <summary>
    /// Applies the forbid setting of another player to the component's BCM; the sender's own echo
    /// only clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateBuildForbidModuleAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildForbidModule NTMS_StateUpdateBuildForbidModule = (NTMS_StateUpdateBuildForbidModule)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildForbidModule.OwnerID))
            return;

        // Resolved as the base BuildComponent, as with the other BCM module topics.
        BuildComponent BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(NTMS_StateUpdateBuildForbidModule.NTS_StateUpdateBuildForbidModule.NTIdentityIDBuildComponent);
        if (BuildComponent != null)
        {
            BuildComponent.BCM.NTUpdateStateBuildForbidModule(NTMS_StateUpdateBuildForbidModule.NTS_StateUpdateBuildForbidModule);
        }
    }

    /// <summary>
    /// Relays power module state with owner and sequence stamps added on the host.
    /// </summary>
    public void OnNTMC_StateUpdateBuildPowerModule(NTMC_StateUpdateBuildPowerModule ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildPowerModule msg = new NTMS_StateUpdateBuildPowerModule();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildPowerModule = ntMsg.NTS_StateUpdateBuildPowerModule;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for power module updates.
    /// </summary>
    public void OnNTMS_StateUpdateBuildPowerModule(NTMS_StateUpdateBuildPowerModule ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildPowerModuleAction);
    }

    /// <summary>
    /// Applies another player's power module change through the BCM, and treats the sender's own
    /// echo as confirmation only.
    /// </summary>
    public void OnNTMS_StateUpdateBuildPowerModuleAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildPowerModule NTMS_StateUpdateBuildPowerModule = (NTMS_StateUpdateBuildPowerModule)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildPowerModule.OwnerID))
            return;

        BuildComponent BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(NTMS_StateUpdateBuildPowerModule.NTS_StateUpdateBuildPowerModule.NTIdentityIDBuildComponent);
        if (BuildComponent != null)
        {
            // As with the other module topics, only the component reference is null-checked before
            // BCM is used.
            BuildComponent.BCM.NTUpdateStateBuildPowerModule(NTMS_StateUpdateBuildPowerModule.NTS_StateUpdateBuildPowerModule);
        }
    }

    /// <summary>
    /// Unlike the other relays, the host first applies the door change to its own door through
    /// NTTPNLServer and only then broadcasts. The host's door is therefore changed before any
    /// client receives the relay.
    /// </summary>
    public void OnNTMC_StateUpdateBuildDoorTPNL(NTMC_StateUpdateBuildDoorTPNL ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        // If the identity does not resolve to a door on the host, the host-side step is skipped,
        // but the message is still relayed to every client.
        BuildComponentDoor BuildComponentDoor = NTIdentityManager.GetObjectAs<BuildComponentDoor>(ntMsg.NTS_StateUpdateBuildDoorTPNL.NTIdentityIDBuildComponent);
        if (BuildComponentDoor != null)
        {
            BuildComponentDoor.NTTPNLServer(ntMsg.NTS_StateUpdateBuildDoorTPNL.TPNL);
        }

        // The relayed payload is the same object the host just applied, so clients receive the
        // value that was passed to NTTPNLServer.
        NTMS_StateUpdateBuildDoorTPNL msg = new NTMS_StateUpdateBuildDoorTPNL();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildDoorTPNL = ntMsg.NTS_StateUpdateBuildDoorTPNL;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced like the other topics, so door updates are applied in the host's relay order.
    /// </summary>
    public void OnNTMS_StateUpdateBuildDoorTPNL(NTMS_StateUpdateBuildDoorTPNL ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildDoorTPNLAction);
    }

    /// <summary>
    /// Clients other than the sender apply the door change through NTStateUpdateTPNL, a different
    /// entry point from the host-side NTTPNLServer. Only the TPNL field of the payload is used.
    /// </summary>
    public void OnNTMS_StateUpdateBuildDoorTPNLAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildDoorTPNL NTMS_StateUpdateBuildDoorTPNL = (NTMS_StateUpdateBuildDoorTPNL)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildDoorTPNL.OwnerID))
            return;

        BuildComponentDoor BuildComponentDoor = NTIdentityManager.GetObjectAs<BuildComponentDoor>(NTMS_StateUpdateBuildDoorTPNL.NTS_StateUpdateBuildDoorTPNL.NTIdentityIDBuildComponent);
        if (BuildComponentDoor != null)
        {
            // Only the TPNL value is passed on; the identity field serves only to find the door.
            BuildComponentDoor.NTStateUpdateTPNL(NTMS_StateUpdateBuildDoorTPNL.NTS_StateUpdateBuildDoorTPNL.TPNL);
        }
    }

    /// <summary>
    /// Relays lightning protector state with OwnerID and SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentLightningProtector(NTMC_StateUpdateBuildComponentLightningProtector ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentLightningProtector msg = new NTMS_StateUpdateBuildComponentLightningProtector();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentLightningProtector = ntMsg.NTS_StateUpdateBuildComponentLightningProtector;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues the update through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentLightningProtector(NTMS_StateUpdateBuildComponentLightningProtector ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentLightningProtectorAction);
    }

    /// <summary>
    /// Applies another player's lightning protector change to the matching component; the sender's
    /// own echo just clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentLightningProtectorAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentLightningProtector NTMS_StateUpdateBuildComponentLightningProtector = (NTMS_StateUpdateBuildComponentLightningProtector)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentLightningProtector.OwnerID))
            return;

        BuildComponentLightningProtector BuildComponentLightningProtector = NTIdentityManager.GetObjectAs<BuildComponentLightningProtector>(NTMS_StateUpdateBuildComponentLightningProtector.NTS_StateUpdateBuildComponentLightningProtector.NTIdentityIDBuildComponent);
        if (BuildComponentLightningProtector != null)
        {
            BuildComponentLightningProtector.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentLightningProtector.NTS_StateUpdateBuildComponentLightningProtector);
        }
    }

    /// <summary>
    /// Relays sprinkler state unchanged apart from the owner and sequence stamps.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentSprinkler(NTMC_StateUpdateBuildComponentSprinkler ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentSprinkler msg = new NTMS_StateUpdateBuildComponentSprinkler();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentSprinkler = ntMsg.NTS_StateUpdateBuildComponentSprinkler;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for sprinkler updates.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentSprinkler(NTMS_StateUpdateBuildComponentSprinkler ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentSprinklerAction);
    }

    /// <summary>
    /// Skips the echo to the sender, then applies the payload to the sprinkler found by identity,
    /// if there is one.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentSprinklerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentSprinkler NTMS_StateUpdateBuildComponentSprinkler = (NTMS_StateUpdateBuildComponentSprinkler)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentSprinkler.OwnerID))
            return;

        BuildComponentSprinkler BuildComponentSprinkler = NTIdentityManager.GetObjectAs<BuildComponentSprinkler>(NTMS_StateUpdateBuildComponentSprinkler.NTS_StateUpdateBuildComponentSprinkler.NTIdentityIDBuildComponent);
        if (BuildComponentSprinkler != null)
        {
            BuildComponentSprinkler.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentSprinkler.NTS_StateUpdateBuildComponentSprinkler);
        }
    }

    /// <summary>
    /// Relays reactor component state with the sender as OwnerID and the next SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentReactorComponent(NTMC_StateUpdateBuildComponentReactorComponent ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentReactorComponent msg = new NTMS_StateUpdateBuildComponentReactorComponent();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentReactorComponent = ntMsg.NTS_StateUpdateBuildComponentReactorComponent;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues reactor updates through the shared sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentReactorComponent(NTMS_StateUpdateBuildComponentReactorComponent ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentReactorComponentAction);
    }

    /// <summary>
    /// Another player's reactor change is applied through NTStateUpdateFromNTS; an unresolved
    /// identity is ignored.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentReactorComponentAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentReactorComponent NTMS_StateUpdateBuildComponentReactorComponent = (NTMS_StateUpdateBuildComponentReactorComponent)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentReactorComponent.OwnerID))
            return;

        BuildComponentReactorComponent BuildComponentReactorComponent = NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(NTMS_StateUpdateBuildComponentReactorComponent.NTS_StateUpdateBuildComponentReactorComponent.NTIdentityIDBuildComponent);
        if (BuildComponentReactorComponent != null)
        {
            BuildComponentReactorComponent.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentReactorComponent.NTS_StateUpdateBuildComponentReactorComponent);
        }
    }

    /// <summary>
    /// Relays disposal state in the standard way.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentDisposal(NTMC_StateUpdateBuildComponentDisposal ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentDisposal msg = new NTMS_StateUpdateBuildComponentDisposal();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentDisposal = ntMsg.NTS_StateUpdateBuildComponentDisposal;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for disposal updates.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentDisposal(NTMS_StateUpdateBuildComponentDisposal ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentDisposalAction);
    }

    /// <summary>
    /// Applies another player's disposal change to the resolved component; the echo of the local
    /// change only unblocks further sends.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentDisposalAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentDisposal NTMS_StateUpdateBuildComponentDisposal = (NTMS_StateUpdateBuildComponentDisposal)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentDisposal.OwnerID))
            return;

        BuildComponentDisposal BuildComponentDisposal = NTIdentityManager.GetObjectAs<BuildComponentDisposal>(NTMS_StateUpdateBuildComponentDisposal.NTS_StateUpdateBuildComponentDisposal.NTIdentityIDBuildComponent);
        if (BuildComponentDisposal != null)
        {
            BuildComponentDisposal.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentDisposal.NTS_StateUpdateBuildComponentDisposal);
        }
    }

    /// <summary>
    /// Relays state for wall-mounted components with the standard owner and sequence stamps.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentOnWall(NTMC_StateUpdateBuildComponentOnWall ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentOnWall msg = new NTMS_StateUpdateBuildComponentOnWall();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentOnWall = ntMsg.NTS_StateUpdateBuildComponentOnWall;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues wall-mounted component updates through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentOnWall(NTMS_StateUpdateBuildComponentOnWall ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentOnWallAction);
    }

    /// <summary>
    /// Applies another player's change to the BuildComponentOnWall found by identity; the sender's
    /// echo just clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentOnWallAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentOnWall NTMS_StateUpdateBuildComponentOnWall = (NTMS_StateUpdateBuildComponentOnWall)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentOnWall.OwnerID))
            return;

        BuildComponentOnWall BuildComponentOnWall = NTIdentityManager.GetObjectAs<BuildComponentOnWall>(NTMS_StateUpdateBuildComponentOnWall.NTS_StateUpdateBuildComponentOnWall.NTIdentityIDBuildComponent);
        if (BuildComponentOnWall != null)
        {
            BuildComponentOnWall.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentOnWall.NTS_StateUpdateBuildComponentOnWall);
        }
    }

    /// <summary>
    /// Relays interaction component state unchanged.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentInteraction(NTMC_StateUpdateBuildComponentInteraction ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentInteraction msg = new NTMS_StateUpdateBuildComponentInteraction();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentInteraction = ntMsg.NTS_StateUpdateBuildComponentInteraction;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for interaction updates.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentInteraction(NTMS_StateUpdateBuildComponentInteraction ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentInteractionAction);
    }

    /// <summary>
    /// Skips the sender's echo and applies the payload to the resolved interaction component.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentInteractionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentInteraction NTMS_StateUpdateBuildComponentInteraction = (NTMS_StateUpdateBuildComponentInteraction)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentInteraction.OwnerID))
            return;

        BuildComponentInteraction BuildComponentInteraction = NTIdentityManager.GetObjectAs<BuildComponentInteraction>(NTMS_StateUpdateBuildComponentInteraction.NTS_StateUpdateBuildComponentInteraction.NTIdentityIDBuildComponent);
        if (BuildComponentInteraction != null)
        {
            BuildComponentInteraction.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentInteraction.NTS_StateUpdateBuildComponentInteraction);
        }
    }

    /// <summary>
    /// Relays artillery state with OwnerID and SequenzID added.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentArtillery(NTMC_StateUpdateBuildComponentArtillery ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentArtillery msg = new NTMS_StateUpdateBuildComponentArtillery();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentArtillery = ntMsg.NTS_StateUpdateBuildComponentArtillery;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues artillery updates through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentArtillery(NTMS_StateUpdateBuildComponentArtillery ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentArtilleryAction);
    }

    /// <summary>
    /// Applies another player's artillery change to the component found by identity, if it exists
    /// on this client.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentArtilleryAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentArtillery NTMS_StateUpdateBuildComponentArtillery = (NTMS_StateUpdateBuildComponentArtillery)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentArtillery.OwnerID))
            return;

        BuildComponentArtillery BuildComponentArtillery = NTIdentityManager.GetObjectAs<BuildComponentArtillery>(NTMS_StateUpdateBuildComponentArtillery.NTS_StateUpdateBuildComponentArtillery.NTIdentityIDBuildComponent);
        if (BuildComponentArtillery != null)
        {
            BuildComponentArtillery.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentArtillery.NTS_StateUpdateBuildComponentArtillery);
        }
    }

    /// <summary>
    /// Relays craft state. The same payload can end up on either of two component types on the
    /// clients.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentCraft(NTMC_StateUpdateBuildComponentCraft ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentCraft msg = new NTMS_StateUpdateBuildComponentCraft();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentCraft = ntMsg.NTS_StateUpdateBuildComponentCraft;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for craft updates.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentCraft(NTMS_StateUpdateBuildComponentCraft ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentCraftAction);
    }

    /// <summary>
    /// Resolves one identity as both BuildComponentCraft and BuildComponentResourceBurner and
    /// applies the payload to each one that is found. If neither type matches, nothing happens.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentCraftAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentCraft NTMS_StateUpdateBuildComponentCraft = (NTMS_StateUpdateBuildComponentCraft)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentCraft.OwnerID))
            return;

        BuildComponentCraft BuildComponentCraft = NTIdentityManager.GetObjectAs<BuildComponentCraft>(NTMS_StateUpdateBuildComponentCraft.NTS_StateUpdateBuildComponentCraft.NTIdentityIDBuildComponent);
        // Both lookups run before either apply, so a state change made by the first apply cannot
        // affect whether the second lookup succeeds.
        BuildComponentResourceBurner BuildComponentResourceBurner = NTIdentityManager.GetObjectAs<BuildComponentResourceBurner>(NTMS_StateUpdateBuildComponentCraft.NTS_StateUpdateBuildComponentCraft.NTIdentityIDBuildComponent);
        if (BuildComponentCraft != null)
        {
            BuildComponentCraft.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentCraft.NTS_StateUpdateBuildComponentCraft);
        }

        // Checked independently of the craft branch, so an object that resolves as both types
        // receives the payload twice, once through each type's NTStateUpdateFromNTS.
        if (BuildComponentResourceBurner != null)
        {
            BuildComponentResourceBurner.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentCraft.NTS_StateUpdateBuildComponentCraft);
        }
    }

    /// <summary>
    /// Relays space program state in the standard way.
    /// </summary>
    public void OnNTMC_StateUpdateBuildComponentSpaceProgram(NTMC_StateUpdateBuildComponentSpaceProgram ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBuildComponentSpaceProgram msg = new NTMS_StateUpdateBuildComponentSpaceProgram();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBuildComponentSpaceProgram = ntMsg.NTS_StateUpdateBuildComponentSpaceProgram;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues space program updates through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentSpaceProgram(NTMS_StateUpdateBuildComponentSpaceProgram ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBuildComponentSpaceProgramAction);
    }

    /// <summary>
    /// Applies another player's space program change to the resolved component; the sender's echo
    /// only clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateBuildComponentSpaceProgramAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBuildComponentSpaceProgram NTMS_StateUpdateBuildComponentSpaceProgram = (NTMS_StateUpdateBuildComponentSpaceProgram)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBuildComponentSpaceProgram.OwnerID))
            return;

        BuildComponentSpaceProgram BuildComponentSpaceProgram = NTIdentityManager.GetObjectAs<BuildComponentSpaceProgram>(NTMS_StateUpdateBuildComponentSpaceProgram.NTS_StateUpdateBuildComponentSpaceProgram.NTIdentityIDBuildComponent);
        if (BuildComponentSpaceProgram != null)
        {
            BuildComponentSpaceProgram.NTStateUpdateFromNTS(NTMS_StateUpdateBuildComponentSpaceProgram.NTS_StateUpdateBuildComponentSpaceProgram);
        }
    }

    /// <summary>
    /// Relays the transport-type change with owner and sequence stamps, like the other sequenced
    /// topics.
    /// </summary>
    public void OnNTMC_StateUpdateItemContainerTransportType(NTMC_StateUpdateItemContainerTransportType ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateItemContainerTransportType msg = new NTMS_StateUpdateItemContainerTransportType();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateItemContainerTransportType = ntMsg.NTS_StateUpdateItemContainerTransportType;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for item container transport-type updates.
    /// </summary>
    public void OnNTMS_StateUpdateItemContainerTransportType(NTMS_StateUpdateItemContainerTransportType ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateItemContainerTransportTypeAction);
    }

    /// <summary>
    /// The only Action that does work on the sender's own echo: ReturnWhenOwner still clears
    /// IsWFSV, but its result picks a branch instead of ending the method.
    /// </summary>
    public void OnNTMS_StateUpdateItemContainerTransportTypeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateItemContainerTransportType NTMS_StateUpdateItemContainerTransportType = (NTMS_StateUpdateItemContainerTransportType)msg;

        // On the sender, the transport type is already set locally, so only the job check runs.
        if (ReturnWhenOwner(NTMS_StateUpdateItemContainerTransportType.OwnerID))
        {
            ItemFunctions.NTChangeItemContainerJobCheckServer(NTMS_StateUpdateItemContainerTransportType.NTS_StateUpdateItemContainerTransportType);
        }
        else
        {
            // Every other client first applies the forbid change and then runs the same job check,
            // so the check sees the new transport type.
            ItemFunctions.NTChangeItemContainerTransportTypeForbid(NTMS_StateUpdateItemContainerTransportType.NTS_StateUpdateItemContainerTransportType);
            ItemFunctions.NTChangeItemContainerJobCheckServer(NTMS_StateUpdateItemContainerTransportType.NTS_StateUpdateItemContainerTransportType);
        }
    }

    /// <summary>
    /// Relays a name change. Here the payload is assigned before OwnerID, which makes no difference
    /// to the message that is sent.
    /// </summary>
    public void OnNTMC_StateUpdateChangeName(NTMC_StateUpdateChangeName ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateChangeName msg = new NTMS_StateUpdateChangeName();
        msg.NTS_StateUpdateChangeName = ntMsg.NTS_StateUpdateChangeName;
        msg.OwnerID = msgInfo.ID;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for name changes.
    /// </summary>
    public void OnNTMS_StateUpdateChangeName(NTMS_StateUpdateChangeName ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateChangeNameAction);
    }

    /// <summary>
    /// After the echo check, the same payload is offered to the terrain zone manager, the Npc
    /// manager and the colony-name setter in turn. All three are called unconditionally, and each
    /// decides for itself whether the payload concerns it.
    /// </summary>
    public void OnNTMS_StateUpdateChangeNameAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_StateUpdateChangeName NTMS_StateUpdateChangeName = (NTMS_StateUpdateChangeName)msg;
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        if (ReturnWhenOwner(NTMS_StateUpdateChangeName.OwnerID))
            return;

        MainManager.TerrainZoneManager.TrySetTerrainZoneNameFromNTS(NTMS_StateUpdateChangeName.NTS_StateUpdateChangeName);
        MainManager.NpcManager.TrySetNpcNameFromNTS(NTMS_StateUpdateChangeName.NTS_StateUpdateChangeName);
        // Only the colony-name call also receives OwnerID, so that setter can tie the name to the
        // player who sent it.
        AIPlayerManager.TrySetColonyNameFromNTS(NTMS_StateUpdateChangeName.NTS_StateUpdateChangeName, NTMS_StateUpdateChangeName.OwnerID);
    }

    /// <summary>
    /// Relays Npc job section changes with the sender's ID and the next SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateNpcJobSections(NTMC_StateUpdateNpcJobSections ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcJobSections msg = new NTMS_StateUpdateNpcJobSections();
        msg.NTS_StateUpdateNpcJobSections = ntMsg.NTS_StateUpdateNpcJobSections;
        msg.OwnerID = msgInfo.ID;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for job section updates.
    /// </summary>
    public void OnNTMS_StateUpdateNpcJobSections(NTMS_StateUpdateNpcJobSections ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcJobSectionsAction);
    }

    /// <summary>
    /// Looks the Npc up by the payload's NpcID field, whereas the clothes, status and NpcCS
    /// handlers use NTIdentityIDNpc.
    /// </summary>
    public void OnNTMS_StateUpdateNpcJobSectionsAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_StateUpdateNpcJobSections NTMS_StateUpdateNpcJobSections = (NTMS_StateUpdateNpcJobSections)msg;
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        if (ReturnWhenOwner(NTMS_StateUpdateNpcJobSections.OwnerID))
            return;

        Npc Npc = NTIdentityManager.GetObjectAs<Npc>(NTMS_StateUpdateNpcJobSections.NTS_StateUpdateNpcJobSections.NpcID);
        // If the Npc is not found, the job sections are left unchanged on this client.
        if (Npc != null)
            Npc.NpcJobController.NTOnStateUpdateJobSections(NTMS_StateUpdateNpcJobSections.NTS_StateUpdateNpcJobSections);
    }

    /// <summary>
    /// Relays a job selection type change with the standard stamps.
    /// </summary>
    public void OnNTMC_StateUpdateNpcJobSectionType(NTMC_StateUpdateNpcJobSectionType ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcJobSectionType msg = new NTMS_StateUpdateNpcJobSectionType();
        msg.NTS_StateUpdateNpcJobSectionType = ntMsg.NTS_StateUpdateNpcJobSectionType;
        msg.OwnerID = msgInfo.ID;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for job selection type updates.
    /// </summary>
    public void OnNTMS_StateUpdateNpcJobSectionType(NTMS_StateUpdateNpcJobSectionType ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcJobSectionTypeAction);
    }

    /// <summary>
    /// Does no object lookup; the static NpcJobController call receives the payload together with
    /// the OwnerID of the player who made the change.
    /// </summary>
    public void OnNTMS_StateUpdateNpcJobSectionTypeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_StateUpdateNpcJobSectionType NTMS_StateUpdateNpcJobSectionType = (NTMS_StateUpdateNpcJobSectionType)msg;
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        if (ReturnWhenOwner(NTMS_StateUpdateNpcJobSectionType.OwnerID))
            return;

        NpcJobController.NTChangeJobSelectionTypeStateUpdate(NTMS_StateUpdateNpcJobSectionType.NTS_StateUpdateNpcJobSectionType, NTMS_StateUpdateNpcJobSectionType.OwnerID);
    }

    /// <summary>
    /// Relays an Npc schedule change with the sender's ID and the next SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateNpcSchedule(NTMC_StateUpdateNpcSchedule ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcSchedule msg = new NTMS_StateUpdateNpcSchedule();
        msg.NTS_StateUpdateNpcSchedule = ntMsg.NTS_StateUpdateNpcSchedule;
        msg.OwnerID = msgInfo.ID;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for schedule updates.
    /// </summary>
    public void OnNTMS_StateUpdateNpcSchedule(NTMS_StateUpdateNpcSchedule ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcScheduleAction);
    }

    /// <summary>
    /// Applies another player's schedule change to the status controller of the Npc found through
    /// the payload's NpcID.
    /// </summary>
    public void OnNTMS_StateUpdateNpcScheduleAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_StateUpdateNpcSchedule NTMS_StateUpdateNpcSchedule = (NTMS_StateUpdateNpcSchedule)msg;
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        if (ReturnWhenOwner(NTMS_StateUpdateNpcSchedule.OwnerID))
            return;

        Npc Npc = NTIdentityManager.GetObjectAs<Npc>(NTMS_StateUpdateNpcSchedule.NTS_StateUpdateNpcSchedule.NpcID);
        if (Npc != null)
            Npc.NpcStatusController.NT_ChangeStatusScheduleControllerFromNTS(NTMS_StateUpdateNpcSchedule.NTS_StateUpdateNpcSchedule);
    }

    /// <summary>
    /// Relays a clothes set change in the standard way.
    /// </summary>
    public void OnNTMC_StateUpdateNpcClothesSet(NTMC_StateUpdateNpcClothesSet ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcClothesSet msg = new NTMS_StateUpdateNpcClothesSet();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateNpcClothesSet = ntMsg.NTS_StateUpdateNpcClothesSet;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues clothes set updates through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateNpcClothesSet(NTMS_StateUpdateNpcClothesSet ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcClothesSetAction);
    }

    /// <summary>
    /// Applies another player's clothes change through the Npc's look controller; an unknown
    /// identity is ignored.
    /// </summary>
    public void OnNTMS_StateUpdateNpcClothesSetAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateNpcClothesSet NTMS_StateUpdateNpcClothesSet = (NTMS_StateUpdateNpcClothesSet)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateNpcClothesSet.OwnerID))
            return;

        Npc Npc = NTIdentityManager.GetObjectAs<Npc>(NTMS_StateUpdateNpcClothesSet.NTS_StateUpdateNpcClothesSet.NTIdentityIDNpc);
        if (Npc != null)
        {
            Npc.NpcLookController.NTStateUpdateFromNTS(NTMS_StateUpdateNpcClothesSet.NTS_StateUpdateNpcClothesSet);
        }
    }

    /// <summary>
    /// Relays Npc status settings with the standard owner and sequence stamps.
    /// </summary>
    public void OnNTMC_StateUpdateNpcStatusSettings(NTMC_StateUpdateNpcStatusSettings ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcStatusSettings msg = new NTMS_StateUpdateNpcStatusSettings();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateNpcStatusSettings = ntMsg.NTS_StateUpdateNpcStatusSettings;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for status settings.
    /// </summary>
    public void OnNTMS_StateUpdateNpcStatusSettings(NTMS_StateUpdateNpcStatusSettings ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcStatusSettingsAction);
    }

    /// <summary>
    /// Applies another player's status settings through the Npc's status controller, the same
    /// controller the schedule topic uses, but through a different method.
    /// </summary>
    public void OnNTMS_StateUpdateNpcStatusSettingsAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateNpcStatusSettings NTMS_StateUpdateNpcStatusSettings = (NTMS_StateUpdateNpcStatusSettings)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateNpcStatusSettings.OwnerID))
            return;

        Npc Npc = NTIdentityManager.GetObjectAs<Npc>(NTMS_StateUpdateNpcStatusSettings.NTS_StateUpdateNpcStatusSettings.NTIdentityIDNpc);
        if (Npc != null)
        {
            Npc.NpcStatusController.NTStateUpdateFromNTS(NTMS_StateUpdateNpcStatusSettings.NTS_StateUpdateNpcStatusSettings);
        }
    }

    /// <summary>
    /// Relays an NpcCS change with OwnerID and SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateNpcCS(NTMC_StateUpdateNpcCS ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateNpcCS msg = new NTMS_StateUpdateNpcCS();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateNpcCS = ntMsg.NTS_StateUpdateNpcCS;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Queues NpcCS updates through the sequencer.
    /// </summary>
    public void OnNTMS_StateUpdateNpcCS(NTMS_StateUpdateNpcCS ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateNpcCSAction);
    }

    /// <summary>
    /// Applies another player's NpcCS change through the Npc's CreatureCombatController; the
    /// sender's own echo only clears IsWFSV.
    /// </summary>
    public void OnNTMS_StateUpdateNpcCSAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateNpcCS NTMS_StateUpdateNpcCS = (NTMS_StateUpdateNpcCS)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateNpcCS.OwnerID))
            return;

        Npc Npc = NTIdentityManager.GetObjectAs<Npc>(NTMS_StateUpdateNpcCS.NTS_StateUpdateNpcCS.NTIdentityIDNpc);
        if (Npc != null)
        {
            Npc.CreatureCombatController.NTSetCSUpdateClient(NTMS_StateUpdateNpcCS.NTS_StateUpdateNpcCS);
        }

    }

    /// <summary>
    /// Relays a priority change. The carried identity can belong to a build component, a pre-build
    /// object or a terrain zone.
    /// </summary>
    public void OnNTMC_StateUpdateBCMPriority(NTMC_StateUpdateBCMPriority ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateBCMPriority msg = new NTMS_StateUpdateBCMPriority();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateBCMPriority = ntMsg.NTS_StateUpdateBCMPriority;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Sequenced entry point for priority updates.
    /// </summary>
    public void OnNTMS_StateUpdateBCMPriority(NTMS_StateUpdateBCMPriority ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateBCMPriorityAction);
    }

    /// <summary>
    /// Tries the one identity as BuildComponent, BuildComponentPre and TerrainZone. Each lookup is
    /// checked on its own, so every type that resolves gets the priority through its own
    /// BCMPriorityController.
    /// </summary>
    public void OnNTMS_StateUpdateBCMPriorityAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateBCMPriority NTMS_StateUpdateBCMPriority = (NTMS_StateUpdateBCMPriority)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateBCMPriority.OwnerID))
            return;

        BuildComponent BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority.NTIdentityIDBuildComponent);
        // A BuildComponent reaches its priority controller through BCM, while the other two types
        // expose BCMPriorityController directly.
        if (BuildComponent != null)
            BuildComponent.BCM.BCMPriorityController.NTSetBCMPriorityClient(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority);

        BuildComponentPre BuildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority.NTIdentityIDBuildComponent);
        if (BuildComponentPre != null)
            BuildComponentPre.BCMPriorityController.NTSetBCMPriorityClient(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority);

        TerrainZone TerrainZone = NTIdentityManager.GetObjectAs<TerrainZone>(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority.NTIdentityIDBuildComponent);
        if (TerrainZone != null)
            TerrainZone.BCMPriorityController.NTSetBCMPriorityClient(NTMS_StateUpdateBCMPriority.NTS_StateUpdateBCMPriority);

    }

    /// <summary>
    /// Unlike every other relay, this one adds no SequenzID, because its client handler below
    /// applies the message directly instead of going through the sequencer.
    /// </summary>
    public void OnNTMC_StateUpdateTerrainZoneItemsAllowed(NTMC_StateUpdateTerrainZoneItemsAllowed ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateTerrainZoneItemsAllowed msg = new NTMS_StateUpdateTerrainZoneItemsAllowed();
        msg.NTS_StateUpdateTerrainZoneItemsAllowed = ntMsg.NTS_StateUpdateTerrainZoneItemsAllowed;
        msg.OwnerID = msgInfo.ID;
        NetworkMsgManager.SendMsgToAllClients(msg);
    }

    /// <summary>
    /// Runs directly on receipt rather than as a sequencer Action, so terrain zone item updates are
    /// applied in arrival order, outside the shared numbering.
    /// </summary>
    public void OnNTMS_StateUpdateTerrainZoneItemsAllowed(NTMS_StateUpdateTerrainZoneItemsAllowed ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        // Still goes through ReturnWhenOwner, so the echo of a terrain zone send clears IsWFSV
        // just as the sequenced topics do.
        if (ReturnWhenOwner(ntMsg.OwnerID))
            return;
        // Applied through a static call on TerrainZoneItems, not through an object looked up by
        // identity.
        TerrainZoneItems.SetTerrainZoneItemsAllowedFromNTS(ntMsg.NTS_StateUpdateTerrainZoneItemsAllowed);
    }


    /// <summary>
    /// Host-only and not relayed. The sender's ID picks the AIPlayer whose stored settings are
    /// overwritten.
    /// </summary>
    public void OnNTMC_PlayerSettingsUpdate(NTMC_PlayerSettingsUpdate ntMsg, NTMsgInfo msgInfo)
    {
        AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(msgInfo.ID);
        // A sender with no matching AIPlayer is ignored.
        if (aiPlayer == null)
            return;

        // Settings arriving for the AIPlayer whose OwnerID equals NTSettings.MAIN_OWNER_ID are not
        // applied here.
        if (aiPlayer.OwnerID == NTSettings.MAIN_OWNER_ID)
            return;

        aiPlayer.AIPlayerSettings.UpdateFromNTS(ntMsg.NTS_PlayerSettingsUpdate);
    }

    /// <summary>
    /// Relays the AIMedicalManager payload with the sender as OwnerID and the next SequenzID.
    /// </summary>
    public void OnNTMC_StateUpdateAIMedicalManagerDI(NTMC_StateUpdateAIMedicalManagerDI ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTMS_StateUpdateAIMedicalManagerDI msg = new NTMS_StateUpdateAIMedicalManagerDI();
        msg.OwnerID = msgInfo.ID;
        msg.NTS_StateUpdateAIMedicalManagerDI = ntMsg.NTS_StateUpdateAIMedicalManagerDI;
        msg.SequenzID = NTSeqzenzControllerStateUpdates.CreateSequenzID();

        NetworkMsgManager.SendMsgToAllClients(msg);
    }
    /// <summary>
    /// Sequenced entry point for AIMedicalManager updates.
    /// </summary>
    public void OnNTMS_StateUpdateAIMedicalManagerDI(NTMS_StateUpdateAIMedicalManagerDI ntMsg, NTMsgInfo msgInfo)
    {
        NTSeqzenzControllerStateUpdates.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_StateUpdateAIMedicalManagerDIAction);
    }

    /// <summary>
    /// Applies another player's medical manager change through a static call that also receives
    /// OwnerID, so the receiver can tell which player the change belongs to.
    /// </summary>
    public void OnNTMS_StateUpdateAIMedicalManagerDIAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_StateUpdateAIMedicalManagerDI NTMS_StateUpdateAIMedicalManagerDI = (NTMS_StateUpdateAIMedicalManagerDI)msg;

        if (ReturnWhenOwner(NTMS_StateUpdateAIMedicalManagerDI.OwnerID))
            return;

        AIMedicalManager.NTStateUpdateFromNTSDI(NTMS_StateUpdateAIMedicalManagerDI.NTS_StateUpdateAIMedicalManagerDI, NTMS_StateUpdateAIMedicalManagerDI.OwnerID);
    }

    /// <summary>
    /// Shared by every client Action. It compares a relayed OwnerID with NTSettings.MAIN_OWNER_ID.
    /// On a match, it clears IsWFSV and returns true so the caller skips the change, which already
    /// exists locally. For example, with MAIN_OWNER_ID 3, a message with OwnerID 3 unblocks sending
    /// and returns true, while OwnerID 5 returns false and the state is applied.
    /// </summary>
    private bool ReturnWhenOwner(int ownerID)
    {
        if (ownerID == NTSettings.MAIN_OWNER_ID)
        {
            // This is the only place in the shown code where IsWFSV becomes false again. Without
            // it, the first state update sent would block every later one.
            IsWFSV = false;
            return true;
        }
        else
        {
            return false;
        }

    }

}
