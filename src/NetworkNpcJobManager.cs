using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Messages that start and steer the jobs of npcs and animals. A job request (Send... with an
/// NTS_...Init) made on the server - by the AI or the host's player - is checked and started at
/// once, so the creature has its job in the same frame; made on a client it goes to the server as
/// an NTMC_ message and is checked there for the client's owner id. A started job goes to every
/// other machine as the NTMS_ message of its type, numbered so every machine starts the jobs in
/// the same order; there the job class's CreateFromNTS starts it the same way. A rejected request
/// goes back, as NTMS_NpcJobInvalid, to whoever asked. Updates of running jobs (paths, aiming,
/// jumps, off states) are applied by the server before they are sent here (Send...Server).
/// </summary>
public class NetworkNpcJobManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the numbered NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
    }

    #region Invalid

    /// <summary>
    /// Server: a job request for the creature at ntIdentityIDCreature was rejected. A remote player
    /// is told (networkConnectionRequest); on the server itself the creature stops waiting at once.
    /// </summary>
    private void SendNpcJobInvalid(int ntIdentityIDCreature, JVF.INVALID invalid, NetworkConnection networkConnectionRequest)
    {
        NTS_NpcJobInvalid nts = new NTS_NpcJobInvalid { NTIdentityID = ntIdentityIDCreature, Invalid = invalid };
        if (networkConnectionRequest == null)
        {
            NpcJobInvalid(nts);
            return;
        }
        NetworkMsgManager.SendMsgToClient(networkConnectionRequest, new NTMS_NpcJobInvalid { NTS_NpcJobInvalid = nts });
    }

    /// <summary>
    /// A rejection is for one player only and not numbered: handled at once.
    /// </summary>
    public void OnNTMS_NpcJobInvalid(NTMS_NpcJobInvalid ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobInvalid(ntMsg.NTS_NpcJobInvalid);
    }

    /// <summary>
    /// The creature no longer waits for the server's answer to its job request.
    /// </summary>
    private static void NpcJobInvalid(NTS_NpcJobInvalid nts)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityID);
        Log.Writeln(Log.NTINFO, "Job rejected for " + nts.NTIdentityID + ": " + nts.Invalid);
        if (creature == null)
        {
            return;
        }
        CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
        if (creatureJobController != null)
        {
            creatureJobController.Unlock_ISWFSV();
        }
    }

    #endregion Invalid

    #region CreatureJobInteractInit

    /// <summary>
    /// Job request: interact with a creature or a build component (talk, trade, love); isPlayerCommand
    /// marks a command the player gave. On the server it starts at once, on a client it goes to the
    /// server.
    /// </summary>
    public void SendCreatureJobInteractInit(NTS_CreatureJobInteractInit nts, bool isPlayerCommand)
    {
        if (NTSettings.IsServer())
        {
            StartCreatureJobInteractInitServer(nts, isPlayerCommand, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureJobInteractInit { IsPlayerCommand = isPlayerCommand, NTS_CreatureJobInteractInit = nts });
    }

    public void OnNTMC_CreatureJobInteractInit(NTMC_CreatureJobInteractInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartCreatureJobInteractInitServer(ntMsg.NTS_CreatureJobInteractInit, ntMsg.IsPlayerCommand, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: like the other job requests; while the job starts, NpcJobManager.IS_PLAYER_COMMAND
    /// tells whether the player commanded it.
    /// </summary>
    private void StartCreatureJobInteractInitServer(NTS_CreatureJobInteractInit nts, bool isPlayerCommand, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!CreatureJobInteract.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        bool isPlayerCommandBefore = NpcJobManager.IS_PLAYER_COMMAND;
        NpcJobManager.IS_PLAYER_COMMAND = isPlayerCommand;
        try
        {
            CreatureJobInteract.CreateFromNTS(nts);
        }
        finally
        {
            NpcJobManager.IS_PLAYER_COMMAND = isPlayerCommandBefore;
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobInteractInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobInteractInit = nts });
    }

    public void OnNTMS_CreatureJobInteractInit(NTMS_CreatureJobInteractInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobInteractInitAction);
    }

    private void OnNTMS_CreatureJobInteractInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobInteract.CreateFromNTS(((NTMS_CreatureJobInteractInit)msg).NTS_CreatureJobInteractInit);
    }

    #endregion CreatureJobInteractInit

    #region NpcJobCombatRangeTargetUpdate

    /// <summary>
    /// Request: a ranged fighter takes another target. On the server it is applied at once, on a
    /// client it goes to the server.
    /// </summary>
    public void SendNpcJobCombatRangeTargetUpdate(NTS_NpcJobCombatRangeTargetUpdate nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobCombatRangeTargetUpdateServer(nts, GetOwnerIDOfCreature(nts.NTIdentityCreature), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobCombatRangeTargetUpdate { NTS_NpcJobCombatRangeTargetUpdate = nts });
    }

    public void OnNTMC_NpcJobCombatRangeTargetUpdate(NTMC_NpcJobCombatRangeTargetUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobCombatRangeTargetUpdateServer(ntMsg.NTS_NpcJobCombatRangeTargetUpdate, msgInfo.ID, msgInfo.NetworkConnection);
    }

    private void StartNpcJobCombatRangeTargetUpdateServer(NTS_NpcJobCombatRangeTargetUpdate nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobCombatRange.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTIdentityCreature, invalid, networkConnectionRequest);
            return;
        }
        NpcJobCombatRange npcJobCombatRange = GetCurrentJob<NpcJobCombatRange>(nts.NTIdentityCreature);
        if (npcJobCombatRange == null)
        {
            SendNpcJobInvalid(nts.NTIdentityCreature, JVF.INVALID.WRONG_JOB, networkConnectionRequest);
            return;
        }
        npcJobCombatRange.NTTargetUpdate(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobCombatRangeTargetUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCombatRangeTargetUpdate = nts });
    }

    public void OnNTMS_NpcJobCombatRangeTargetUpdate(NTMS_NpcJobCombatRangeTargetUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobCombatRangeTargetUpdateAction);
    }

    private void OnNTMS_NpcJobCombatRangeTargetUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_NpcJobCombatRangeTargetUpdate nts = ((NTMS_NpcJobCombatRangeTargetUpdate)msg).NTS_NpcJobCombatRangeTargetUpdate;
        NpcJobCombatRange npcJobCombatRange = GetCurrentJob<NpcJobCombatRange>(nts.NTIdentityCreature);
        if (npcJobCombatRange != null)
        {
            npcJobCombatRange.NTTargetUpdate(nts);
        }
    }

    #endregion NpcJobCombatRangeTargetUpdate

    #region NpcSetCombatState

    /// <summary>
    /// Request: an npc goes into or out of combat state. On the server it is decided at once, on a
    /// client it goes to the server.
    /// </summary>
    public void SendNpcSetCombatStateClient(NTS_NpcSetCombatState nts)
    {
        if (NTSettings.IsServer())
        {
            CombatManager.NTSetNpcCombatStateServer(nts);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcSetCombatState { NTS_NpcSetCombatState = nts });
    }

    /// <summary>
    /// Server: only the owner of the npc may change its combat state.
    /// </summary>
    public void OnNTMC_NpcSetCombatState(NTMC_NpcSetCombatState ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_NpcSetCombatState nts = ntMsg.NTS_NpcSetCombatState;
        if (GetOwnerIDOfCreature(nts.NTIdentityIDNpc) != msgInfo.ID)
        {
            nts.InvalidType = 3;
            NetworkMsgManager.SendMsgToClient(msgInfo.NetworkConnection, new NTMS_NpcSetCombatState { NTS_NpcSetCombatState = nts });
            return;
        }
        CombatManager.NTSetNpcCombatStateServer(nts);
    }

    /// <summary>
    /// Server: the decision on a combat state request (InvalidType 0 when it was carried out). A
    /// rejection is applied here too, so the server's own waiting flag is cleared.
    /// </summary>
    public void SendNpcSetCombatStateServer(NTS_NpcSetCombatState nts)
    {
        if (nts.InvalidType != 0 && NTSettings.IsServer())
        {
            CombatManager.NTSetNpcCombatStateClient(nts);
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcSetCombatState { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcSetCombatState = nts });
    }

    /// <summary>
    /// A rejection sent to one player only is not numbered (SequenzID 0 on an invalid answer that
    /// was never counted): handled at once; the others in order.
    /// </summary>
    public void OnNTMS_NpcSetCombatState(NTMS_NpcSetCombatState ntMsg, NTMsgInfo msgInfo)
    {
        if (ntMsg.NTS_NpcSetCombatState.InvalidType == 3)
        {
            OnNTMS_NpcSetCombatStateAction(ntMsg, msgInfo);
            return;
        }
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcSetCombatStateAction);
    }

    private void OnNTMS_NpcSetCombatStateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_NpcSetCombatState nts = ((NTMS_NpcSetCombatState)msg).NTS_NpcSetCombatState;
        if (NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDNpc) == null)
        {
            return;
        }
        CombatManager.NTSetNpcCombatStateClient(nts);
    }

    #endregion NpcSetCombatState

    #region Updates of running jobs (server)

    /// <summary>
    /// Server: creatures whose jobs broke off walk to where they stand, and creatures whose paths
    /// broke get new ones. Started here and on every other machine.
    /// </summary>
    public void SendCreatureJobBreakUpAndPathInit(NTS_CreatureJobBreakUpAndPathInit nts)
    {
        CreatureJobGoToTerrainBlock.CreateFromBreakUpNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobBreakUpAndPathInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobBreakUpAndPathInit = nts });
    }

    public void OnNTMS_CreatureJobBreakUpAndPathInit(NTMS_CreatureJobBreakUpAndPathInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobBreakUpAndPathInitAction);
    }

    private void OnNTMS_CreatureJobBreakUpAndPathInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobGoToTerrainBlock.CreateFromBreakUpNTS(((NTMS_CreatureJobBreakUpAndPathInit)msg).NTS_CreatureJobBreakUpAndPathInit);
    }

    /// <summary>
    /// Server: a melee fighter's controller took a new random seed (applied already).
    /// </summary>
    public void SendCreatureJobCombatMeleeControllerSyncServer(NTS_CreatureJobCombatMeleeControllerSync nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobCombatMeleeControllerSync { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobCombatMeleeControllerSync = nts });
    }

    public void OnNTMS_CreatureJobCombatMeleeControllerSync(NTMS_CreatureJobCombatMeleeControllerSync ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobCombatMeleeControllerSyncAction);
    }

    private void OnNTMS_CreatureJobCombatMeleeControllerSyncAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CreatureJobCombatMeleeControllerSync nts = ((NTMS_CreatureJobCombatMeleeControllerSync)msg).NTS_CreatureJobCombatMeleeControllerSync;
        CreatureJobCombatMelee creatureJobCombatMelee = GetCurrentJob<CreatureJobCombatMelee>(nts.NTIdentityIDCreature);
        if (creatureJobCombatMelee != null)
        {
            creatureJobCombatMelee.NTSyncMelleControllerClient(nts);
        }
    }

    /// <summary>
    /// Server: a creature went into an off state (lying, sleeping in a bed; started already).
    /// </summary>
    public void SendCreatureJobOffStateInitServer(NTS_CreatureJobOffStateInit nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobOffStateInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobOffStateInit = nts });
    }

    public void OnNTMS_CreatureJobOffStateInit(NTMS_CreatureJobOffStateInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobOffStateInitAction);
    }

    private void OnNTMS_CreatureJobOffStateInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CreatureJobOffStateInit nts = ((NTMS_CreatureJobOffStateInit)msg).NTS_CreatureJobOffStateInit;
        if (NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature) == null)
        {
            return;
        }
        CreatureJobOffState.CreateFromNTS(nts);
    }

    /// <summary>
    /// Server: a creature in an off state was moved to another block (applied already).
    /// </summary>
    public void SendNTMS_CreatureChangePositionServer(NTS_CreatureChangePosition nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureChangePosition { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureChangePosition = nts });
    }

    public void OnNTMS_CreatureChangePosition(NTMS_CreatureChangePosition ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureChangePositionAction);
    }

    private void OnNTMS_CreatureChangePositionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CreatureChangePosition nts = ((NTMS_CreatureChangePosition)msg).NTS_CreatureChangePosition;
        if (NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature) == null)
        {
            return;
        }
        CreatureJobOffState.ChangePositionClient(nts);
    }

    /// <summary>
    /// Server: a creature fell out of a destroyed bed onto a block (applied already).
    /// </summary>
    public void SendJobGoToTerrainBlockInstantInitServer(NTS_JobGoToTerrainBlockInstantInit nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_JobGoToTerrainBlockInstantInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_JobGoToTerrainBlockInstantInit = nts });
    }

    public void OnNTMS_JobGoToTerrainBlockInstantInit(NTMS_JobGoToTerrainBlockInstantInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_JobGoToTerrainBlockInstantInitAction);
    }

    private void OnNTMS_JobGoToTerrainBlockInstantInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_JobGoToTerrainBlockInstantInit nts = ((NTMS_JobGoToTerrainBlockInstantInit)msg).NTS_JobGoToTerrainBlockInstantInit;
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature);
        TerrainBlock terrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockAfterDestroyed);
        if (creature == null || terrainBlock == null)
        {
            return;
        }
        AIF.ExecuteFallOutBedAfterDestroy(creature, terrainBlock);
    }

    /// <summary>
    /// Server: an animal jumps off its static position (applied already).
    /// </summary>
    public void SendJobGoToTerrainBlockJumpStartServer(NTS_JobGoToTerrainBlockJumpStart nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_JobGoToTerrainBlockJumpStart { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_JobGoToTerrainBlockJumpStart = nts });
    }

    public void OnNTMS_JobGoToTerrainBlockJumpStart(NTMS_JobGoToTerrainBlockJumpStart ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_JobGoToTerrainBlockJumpStartAction);
    }

    private void OnNTMS_JobGoToTerrainBlockJumpStartAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_JobGoToTerrainBlockJumpStart nts = ((NTMS_JobGoToTerrainBlockJumpStart)msg).NTS_JobGoToTerrainBlockJumpStart;
        if (NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature) == null)
        {
            return;
        }
        CreatureJobGoToTerrainBlock.NTJumpStart(nts);
    }

    /// <summary>
    /// Server: an animal landed after its jump (applied already).
    /// </summary>
    public void SendJobGoToTerrainBlockJumpFinishServer(NTS_JobGoToTerrainBlockJumpFinish nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_JobGoToTerrainBlockJumpFinish { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_JobGoToTerrainBlockJumpFinish = nts });
    }

    public void OnNTMS_JobGoToTerrainBlockJumpFinish(NTMS_JobGoToTerrainBlockJumpFinish ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_JobGoToTerrainBlockJumpFinishAction);
    }

    private void OnNTMS_JobGoToTerrainBlockJumpFinishAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_JobGoToTerrainBlockJumpFinish nts = ((NTMS_JobGoToTerrainBlockJumpFinish)msg).NTS_JobGoToTerrainBlockJumpFinish;
        if (NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature) == null)
        {
            return;
        }
        CreatureJobGoToTerrainBlock.NTJumpFinish(nts);
    }

    /// <summary>
    /// Server: a melee fighter or an interacting creature follows its moving target on a new path
    /// (applied already); Type tells which of the two jobs it is.
    /// </summary>
    public void SendNpcJobCombatMeleePathUpdateServer(NTS_NpcJobCombatMeleePathUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobCombatMeleePathUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCombatMeleePathUpdate = nts });
    }

    public void OnNTMS_CreatureJobCombatMeleePathUpdate(NTMS_CreatureJobCombatMeleePathUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobCombatMeleePathUpdateAction);
    }

    private void OnNTMS_CreatureJobCombatMeleePathUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_NpcJobCombatMeleePathUpdate nts = ((NTMS_CreatureJobCombatMeleePathUpdate)msg).NTS_NpcJobCombatMeleePathUpdate;
        int ntIdentityIDCreature = nts.NTS_CreatureJobNpcInit.NTIdentityID;
        if (nts.Type == NTS_NpcJobCombatMeleePathUpdate.TYPE.INTERACT)
        {
            CreatureJobInteract creatureJobInteract = GetCurrentJob<CreatureJobInteract>(ntIdentityIDCreature);
            if (creatureJobInteract != null)
            {
                creatureJobInteract.NTSPathUpdateAction(nts);
            }
            return;
        }
        CreatureJobCombatMelee creatureJobCombatMelee = GetCurrentJob<CreatureJobCombatMelee>(ntIdentityIDCreature);
        if (creatureJobCombatMelee != null)
        {
            creatureJobCombatMelee.NTSPathUpdateAction(nts);
        }
    }

    /// <summary>
    /// Server: a ranged fighter moves to another firing position (applied already).
    /// </summary>
    public void SendNpcJobCombatRangePathUpdateServer(NTS_NpcJobCombatRangePathUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobCombatRangePathUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCombatRangePathUpdate = nts });
    }

    public void OnNTMS_NpcJobCombatRangePathUpdate(NTMS_NpcJobCombatRangePathUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobCombatRangePathUpdateAction);
    }

    private void OnNTMS_NpcJobCombatRangePathUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_NpcJobCombatRangePathUpdate nts = ((NTMS_NpcJobCombatRangePathUpdate)msg).NTS_NpcJobCombatRangePathUpdate;
        NpcJobCombatRange npcJobCombatRange = GetCurrentJob<NpcJobCombatRange>(nts.NTS_CreatureJobNpcInit.NTIdentityID);
        if (npcJobCombatRange != null)
        {
            npcJobCombatRange.NTSPathUpdateAction(nts);
        }
    }

    /// <summary>
    /// Server: a ranged fighter starts or stops aiming (applied already).
    /// </summary>
    public void SendNpcJobCombatRangeAimingUpdateServer(NTS_NpcJobCombatRangeAimingUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobCombatRangeAimingUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCombatRangeAimingUpdate = nts });
    }

    public void OnNTMS_NpcJobCombatRangeAimingUpdate(NTMS_NpcJobCombatRangeAimingUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobCombatRangeAimingUpdateAction);
    }

    private void OnNTMS_NpcJobCombatRangeAimingUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_NpcJobCombatRangeAimingUpdate nts = ((NTMS_NpcJobCombatRangeAimingUpdate)msg).NTS_NpcJobCombatRangeAimingUpdate;
        NpcJobCombatRange npcJobCombatRange = GetCurrentJob<NpcJobCombatRange>(nts.NTIdentityCreature);
        if (npcJobCombatRange != null)
        {
            npcJobCombatRange.NTAimingUpdateClient(nts);
        }
    }

    #endregion Updates of running jobs (server)

    /// <summary>
    /// Owner of the creature at ntIdentityID: the one a job made by the server acts for. The main
    /// owner when the creature is unknown (the check then rejects the job).
    /// </summary>
    private static int GetOwnerIDOfCreature(int ntIdentityID)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(ntIdentityID);
        return creature == null ? NTSettings.MAIN_OWNER_ID : creature.NTIdentity.OwnerID;
    }

    /// <summary>
    /// The running job of the creature at ntIdentityID if it is a T, else null (logged).
    /// </summary>
    private static T GetCurrentJob<T>(int ntIdentityID) where T : JobBase
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(ntIdentityID);
        CreatureJobController creatureJobController = creature == null ? null : Creature.TryGetCreatureJobController(creature);
        T job = creatureJobController == null ? null : creatureJobController.CurrentJob as T;
        if (job == null)
        {
            Log.Writeln(Log.NTERR, "Creature " + ntIdentityID + " has no running " + typeof(T).Name);
        }
        return job;
    }

    #region JobGoToTerrainBlock

    /// <summary>
    /// Job request: go to a terrain block. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendJobGoToTerrainBlock(NTS_CreatureJobGoToTerrainBlockInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartJobGoToTerrainBlockServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureJobGoToTerrainBlockInit { NTS_CreatureJobGoToTerrainBlockInit = nts });
    }

    public void OnNTMC_CreatureJobGoToTerrainBlockInit(NTMC_CreatureJobGoToTerrainBlockInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartJobGoToTerrainBlockServer(ntMsg.NTS_CreatureJobGoToTerrainBlockInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartJobGoToTerrainBlockServer(NTS_CreatureJobGoToTerrainBlockInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!CreatureJobGoToTerrainBlock.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        CreatureJobGoToTerrainBlock.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_JobGoToTerrainBlockInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobGoToTerrainBlockInit = nts });
    }

    public void OnNTMS_JobGoToTerrainBlockInit(NTMS_JobGoToTerrainBlockInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_JobGoToTerrainBlockInitAction);
    }

    private void OnNTMS_JobGoToTerrainBlockInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobGoToTerrainBlock.CreateFromNTS(((NTMS_JobGoToTerrainBlockInit)msg).NTS_CreatureJobGoToTerrainBlockInit);
    }

    #endregion JobGoToTerrainBlock

    #region CreatureJobCombatMeleeInit

    /// <summary>
    /// Job request: melee combat. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendCreatureJobCombatMeleeInit(NTS_CreatureJobCombatMeleeInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartCreatureJobCombatMeleeInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureJobCombatMeleeInit { NTS_CreatureJobCombatMeleeInit = nts });
    }

    public void OnNTMC_CreatureJobCombatMeleeInit(NTMC_CreatureJobCombatMeleeInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartCreatureJobCombatMeleeInitServer(ntMsg.NTS_CreatureJobCombatMeleeInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartCreatureJobCombatMeleeInitServer(NTS_CreatureJobCombatMeleeInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!CreatureJobCombatMelee.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        CreatureJobCombatMelee.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobCombatMeleeInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobCombatMeleeInit = nts });
    }

    public void OnNTMS_CreatureJobCombatMeleeInit(NTMS_CreatureJobCombatMeleeInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobCombatMeleeInitAction);
    }

    private void OnNTMS_CreatureJobCombatMeleeInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobCombatMelee.CreateFromNTS(((NTMS_CreatureJobCombatMeleeInit)msg).NTS_CreatureJobCombatMeleeInit);
    }

    #endregion CreatureJobCombatMeleeInit

    #region CreatureJobConsumeInit

    /// <summary>
    /// Job request: eat or drink (or feed another). On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendCreatureJobConsumeInit(NTS_CreatureJobConsumeInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartCreatureJobConsumeInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureJobConsumeInit { NTS_CreatureJobConsumeInit = nts });
    }

    public void OnNTMC_CreatureJobConsumeInit(NTMC_CreatureJobConsumeInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartCreatureJobConsumeInitServer(ntMsg.NTS_CreatureJobConsumeInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartCreatureJobConsumeInitServer(NTS_CreatureJobConsumeInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!CreatureJobConsume.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        CreatureJobConsume.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobConsumeInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobEatInit = nts });
    }

    public void OnNTMS_CreatureJobConsumeInit(NTMS_CreatureJobConsumeInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobConsumeInitAction);
    }

    private void OnNTMS_CreatureJobConsumeInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobConsume.CreateFromNTS(((NTMS_CreatureJobConsumeInit)msg).NTS_CreatureJobEatInit);
    }

    #endregion CreatureJobConsumeInit

    #region CreatureJobStayInit

    /// <summary>
    /// Job request: stay (sleep, sit, rest) at a place. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendCreatureJobStayInit(NTS_CreatureJobStayInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartCreatureJobStayInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureJobStayInit { NTS_CreatureJobStayInit = nts });
    }

    public void OnNTMC_CreatureJobStayInit(NTMC_CreatureJobStayInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartCreatureJobStayInitServer(ntMsg.NTS_CreatureJobStayInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartCreatureJobStayInitServer(NTS_CreatureJobStayInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!CreatureJobStay.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        CreatureJobStay.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureJobStayInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureJobStayInit = nts });
    }

    public void OnNTMS_CreatureJobStayInit(NTMS_CreatureJobStayInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureJobStayInitAction);
    }

    private void OnNTMS_CreatureJobStayInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CreatureJobStay.CreateFromNTS(((NTMS_CreatureJobStayInit)msg).NTS_CreatureJobStayInit);
    }

    #endregion CreatureJobStayInit

    #region NpcJobBuildBuildComponentPreInit

    /// <summary>
    /// Job request: build a planned build component. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobBuildBuildComponentPreInit(NTS_NpcJobBuildBuildComponentPreInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobBuildBuildComponentPreInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobBuildBuildComponentPreInit { NTS_NpcJobBuildBuildComponentPreInit = nts });
    }

    public void OnNTMC_NpcJobBuildBuildComponentPreInit(NTMC_NpcJobBuildBuildComponentPreInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobBuildBuildComponentPreInitServer(ntMsg.NTS_NpcJobBuildBuildComponentPreInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobBuildBuildComponentPreInitServer(NTS_NpcJobBuildBuildComponentPreInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobBuildBuildComponentPre.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobBuildBuildComponentPre.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobBuildBuildComponentPreInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobBuildBuildComponentPreInit = nts });
    }

    public void OnNTMS_NpcJobBuildBuildComponentPreInit(NTMS_NpcJobBuildBuildComponentPreInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobBuildBuildComponentPreInitAction);
    }

    private void OnNTMS_NpcJobBuildBuildComponentPreInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobBuildBuildComponentPre.CreateFromNTS(((NTMS_NpcJobBuildBuildComponentPreInit)msg).NTS_NpcJobBuildBuildComponentPreInit);
    }

    #endregion NpcJobBuildBuildComponentPreInit

    #region NpcJobBuildClearItemsInit

    /// <summary>
    /// Job request: clear items off a planned build component. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobBuildClearItemsInit(NTS_NpcJobBuildClearItemsInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobBuildClearItemsInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobBuildClearItemsInit { NTS_NpcJobBuildClearItemsInit = nts });
    }

    public void OnNTMC_NpcJobBuildClearItemsInit(NTMC_NpcJobBuildClearItemsInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobBuildClearItemsInitServer(ntMsg.NTS_NpcJobBuildClearItemsInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobBuildClearItemsInitServer(NTS_NpcJobBuildClearItemsInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobBuildClearItems.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobBuildClearItems.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobBuildClearItemsInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobBuildClearItemsInit = nts });
    }

    public void OnNTMS_NpcJobBuildClearItemsInit(NTMS_NpcJobBuildClearItemsInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobBuildClearItemsInitAction);
    }

    private void OnNTMS_NpcJobBuildClearItemsInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobBuildClearItems.CreateFromNTS(((NTMS_NpcJobBuildClearItemsInit)msg).NTS_NpcJobBuildClearItemsInit);
    }

    #endregion NpcJobBuildClearItemsInit

    #region NpcJobBuildComponentAction

    /// <summary>
    /// Job request: work at a build component (craft). On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobBuildComponentAction(NTS_NpcJobBuildComponentActionInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobBuildComponentActionServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobBuildComponentActionInit { NTS_NpcJobBuildComponentActionInit = nts });
    }

    public void OnNTMC_NpcJobBuildComponentActionInit(NTMC_NpcJobBuildComponentActionInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobBuildComponentActionServer(ntMsg.NTS_NpcJobBuildComponentActionInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobBuildComponentActionServer(NTS_NpcJobBuildComponentActionInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobBuildComponentAction.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobBuildComponentAction.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobCraftInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCraftInit = nts });
    }

    public void OnNTMS_NpcJobCraftInit(NTMS_NpcJobCraftInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobCraftInitAction);
    }

    private void OnNTMS_NpcJobCraftInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobBuildComponentAction.CreateFromNTS(((NTMS_NpcJobCraftInit)msg).NTS_NpcJobCraftInit);
    }

    #endregion NpcJobBuildComponentAction

    #region NpcJobCombatRangeInit

    /// <summary>
    /// Job request: ranged combat. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobCombatRangeInit(NTS_NpcJobCombatRangeInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobCombatRangeInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobCombatRangeInit { NTS_NpcJobCombatRangeInit = nts });
    }

    public void OnNTMC_NpcJobCombatRangeInit(NTMC_NpcJobCombatRangeInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobCombatRangeInitServer(ntMsg.NTS_NpcJobCombatRangeInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobCombatRangeInitServer(NTS_NpcJobCombatRangeInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobCombatRange.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobCombatRange.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobCombatRangeInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobCombatRangeInit = nts });
    }

    public void OnNTMS_NpcJobCombatRangeInit(NTMS_NpcJobCombatRangeInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobCombatRangeInitAction);
    }

    private void OnNTMS_NpcJobCombatRangeInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobCombatRange.CreateFromNTS(((NTMS_NpcJobCombatRangeInit)msg).NTS_NpcJobCombatRangeInit);
    }

    #endregion NpcJobCombatRangeInit

    #region NpcJobEquipInit

    /// <summary>
    /// Job request: equip a weapon or ammo. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobEquip(NTS_NpcJobEquipInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobEquipInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobEquipInit { NTS_NpcJobEquipInit = nts });
    }

    public void OnNTMC_NpcJobEquipInit(NTMC_NpcJobEquipInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobEquipInitServer(ntMsg.NTS_NpcJobEquipInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobEquipInitServer(NTS_NpcJobEquipInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobEquip.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobEquip.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobEquipInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobEquipInit = nts });
    }

    public void OnNTMS_NpcJobEquipInit(NTMS_NpcJobEquipInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobEquipInitAction);
    }

    private void OnNTMS_NpcJobEquipInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobEquip.CreateFromNTS(((NTMS_NpcJobEquipInit)msg).NTS_NpcJobEquipInit);
    }

    #endregion NpcJobEquipInit

    #region NpcJobMakeScienceInit

    /// <summary>
    /// Job request: do science. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobMakeScienceInit(NTS_NpcJobMakeScienceInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobMakeScienceInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobMakeScienceInit { NTS_NpcJobMakeScienceInit = nts });
    }

    public void OnNTMC_NpcJobMakeScienceInit(NTMC_NpcJobMakeScienceInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobMakeScienceInitServer(ntMsg.NTS_NpcJobMakeScienceInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobMakeScienceInitServer(NTS_NpcJobMakeScienceInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobMakeScience.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobMakeScience.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobMakeScienceInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobMakeScienceInit = nts });
    }

    public void OnNTMS_NpcJobMakeScienceInit(NTMS_NpcJobMakeScienceInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobMakeScienceInitAction);
    }

    private void OnNTMS_NpcJobMakeScienceInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobMakeScience.CreateFromNTS(((NTMS_NpcJobMakeScienceInit)msg).NTS_NpcJobMakeScienceInit);
    }

    #endregion NpcJobMakeScienceInit

    #region NpcJobMedicateInit

    /// <summary>
    /// Job request: medicate a patient. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobMedicateInit(NTS_NpcJobMedicateInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobMedicateInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobMedicateInit { NTS_NpcJobMedicateInit = nts });
    }

    public void OnNTMC_NpcJobMedicateInit(NTMC_NpcJobMedicateInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobMedicateInitServer(ntMsg.NTS_NpcJobMedicateInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobMedicateInitServer(NTS_NpcJobMedicateInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobMedicate.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobMedicate.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobMedicateInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobMedicateInit = nts });
    }

    public void OnNTMS_NpcJobMedicateInit(NTMS_NpcJobMedicateInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobMedicateInitAction);
    }

    private void OnNTMS_NpcJobMedicateInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobMedicate.CreateFromNTS(((NTMS_NpcJobMedicateInit)msg).NTS_NpcJobMedicateInit);
    }

    #endregion NpcJobMedicateInit

    #region NpcJobTerrainPlantHarvestInit

    /// <summary>
    /// Job request: harvest a plant. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTerrainPlantHarvest(NTS_NpcJobTerrainPlantHarvestInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTerrainPlantHarvestInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTerrainPlantHarvestInit { NTS_NpcJobTerrainPlantHarvestInit = nts });
    }

    public void OnNTMC_NpcJobTerrainPlantHarvestInit(NTMC_NpcJobTerrainPlantHarvestInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTerrainPlantHarvestInitServer(ntMsg.NTS_NpcJobTerrainPlantHarvestInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTerrainPlantHarvestInitServer(NTS_NpcJobTerrainPlantHarvestInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTerrainPlantHarvest.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTerrainPlantHarvest.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTerrainPlantHarvestInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTerrainPlantHarvestInit = nts });
    }

    public void OnNTMS_NpcJobTerrainPlantHarvestInit(NTMS_NpcJobTerrainPlantHarvestInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTerrainPlantHarvestInitAction);
    }

    private void OnNTMS_NpcJobTerrainPlantHarvestInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTerrainPlantHarvest.CreateFromNTS(((NTMS_NpcJobTerrainPlantHarvestInit)msg).NTS_NpcJobTerrainPlantHarvestInit);
    }

    #endregion NpcJobTerrainPlantHarvestInit

    #region NpcJobTerrainPlantPrepareInit

    /// <summary>
    /// Job request: prepare a plant slot. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTerrainPlantPrepare(NTS_NpcJobTerrainPlantPrepareInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTerrainPlantPrepareInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTerrainPlantPrepareInit { NTS_NpcJobTerrainPlantPrepareInit = nts });
    }

    public void OnNTMC_NpcJobTerrainPlantPrepareInit(NTMC_NpcJobTerrainPlantPrepareInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTerrainPlantPrepareInitServer(ntMsg.NTS_NpcJobTerrainPlantPrepareInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTerrainPlantPrepareInitServer(NTS_NpcJobTerrainPlantPrepareInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTerrainPlantPrepare.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTerrainPlantPrepare.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTerrainPlantPrepareInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTerrainPlantPrepareInit = nts });
    }

    public void OnNTMS_NpcJobTerrainPlantPrepareInit(NTMS_NpcJobTerrainPlantPrepareInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTerrainPlantPrepareInitAction);
    }

    private void OnNTMS_NpcJobTerrainPlantPrepareInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTerrainPlantPrepare.CreateFromNTS(((NTMS_NpcJobTerrainPlantPrepareInit)msg).NTS_NpcJobTerrainPlantPrepareInit);
    }

    #endregion NpcJobTerrainPlantPrepareInit

    #region NpcJobTransportFuelToBuildComponentInit

    /// <summary>
    /// Job request: carry fuel to a build component. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTransportFuelToBuildComponent(NTS_NpcJobTransportFuelToBuildComponentInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTransportFuelToBuildComponentInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTransportFuelToBuildComponentInit { NTS_NpcJobTransportFuelToBuildComponentInit = nts });
    }

    public void OnNTMC_NpcJobTransportFuelToBuildComponentInit(NTMC_NpcJobTransportFuelToBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTransportFuelToBuildComponentInitServer(ntMsg.NTS_NpcJobTransportFuelToBuildComponentInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTransportFuelToBuildComponentInitServer(NTS_NpcJobTransportFuelToBuildComponentInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTransportFuelToBuildComponent.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTransportFuelToBuildComponent.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTransportFuelToBuildComponentInit { SequenzID = NTSequenzedController.CreateSequenzID(), NpcJobTransportFuelToBuildComponentInit = nts });
    }

    public void OnNTMS_NpcJobTransportFuelToBuildComponentInit(NTMS_NpcJobTransportFuelToBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTransportFuelToBuildComponentInitAction);
    }

    private void OnNTMS_NpcJobTransportFuelToBuildComponentInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTransportFuelToBuildComponent.CreateFromNTS(((NTMS_NpcJobTransportFuelToBuildComponentInit)msg).NpcJobTransportFuelToBuildComponentInit);
    }

    #endregion NpcJobTransportFuelToBuildComponentInit

    #region NpcJobTransportItemFromBuildComponentInit

    /// <summary>
    /// Job request: carry an item out of a build component. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTransportItemFromBuildComponent(NTS_NpcJobTransportItemFromBuildComponentInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTransportItemFromBuildComponentInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTransportItemFromBuildComponentInit { NTS_NpcJobTransportItemFromBuildComponentInit = nts });
    }

    public void OnNTMC_NpcJobTransportItemFromBuildComponentInit(NTMC_NpcJobTransportItemFromBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTransportItemFromBuildComponentInitServer(ntMsg.NTS_NpcJobTransportItemFromBuildComponentInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTransportItemFromBuildComponentInitServer(NTS_NpcJobTransportItemFromBuildComponentInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTransportItemFromBuildComponent.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTransportItemFromBuildComponent.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTransportItemFromBuildComponentInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTransportItemFromBuildComponentInit = nts });
    }

    public void OnNTMS_NpcJobTransportItemFromBuildComponentInit(NTMS_NpcJobTransportItemFromBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTransportItemFromBuildComponentInitAction);
    }

    private void OnNTMS_NpcJobTransportItemFromBuildComponentInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTransportItemFromBuildComponent.CreateFromNTS(((NTMS_NpcJobTransportItemFromBuildComponentInit)msg).NTS_NpcJobTransportItemFromBuildComponentInit);
    }

    #endregion NpcJobTransportItemFromBuildComponentInit

    #region NpcJobTransportItemToBuildComponentInit

    /// <summary>
    /// Job request: carry an item into a build component. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTransportItemToBuildComponent(NTS_NpcJobTransportItemToBuildComponentInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTransportItemToBuildComponentInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTransportItemToBuildComponentInit { NTS_NpcJobTransportItemToBuildComponentInit = nts });
    }

    public void OnNTMC_NpcJobTransportItemToBuildComponentInit(NTMC_NpcJobTransportItemToBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTransportItemToBuildComponentInitServer(ntMsg.NTS_NpcJobTransportItemToBuildComponentInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTransportItemToBuildComponentInitServer(NTS_NpcJobTransportItemToBuildComponentInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTransportItemToBuildComponent.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTransportItemToBuildComponent.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTransportItemToBuildComponentInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTransportItemToBuildComponentInit = nts });
    }

    public void OnNTMS_NpcJobTransportItemToBuildComponentInit(NTMS_NpcJobTransportItemToBuildComponentInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTransportItemToBuildComponentInitAction);
    }

    private void OnNTMS_NpcJobTransportItemToBuildComponentInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTransportItemToBuildComponent.CreateFromNTS(((NTMS_NpcJobTransportItemToBuildComponentInit)msg).NTS_NpcJobTransportItemToBuildComponentInit);
    }

    #endregion NpcJobTransportItemToBuildComponentInit

    #region NpcJobTransportItemToBuildComponentPreInit

    /// <summary>
    /// Job request: carry building material to planned build components. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTransportItemToBuildComponentPreInit(NTS_NpcJobTransportItemToBuildComponentPreInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTransportItemToBuildComponentPreInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTransportItemToBuildComponentPreInit { NTS_NpcJobTransportItemToBuildComponentPreInit = nts });
    }

    public void OnNTMC_NpcJobTransportItemToBuildComponentPreInit(NTMC_NpcJobTransportItemToBuildComponentPreInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTransportItemToBuildComponentPreInitServer(ntMsg.NTS_NpcJobTransportItemToBuildComponentPreInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTransportItemToBuildComponentPreInitServer(NTS_NpcJobTransportItemToBuildComponentPreInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTransportItemToBuildComponentsPre.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTransportItemToBuildComponentsPre.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTransportItemToBuildComponentPreInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTransportItemToBuildComponentPreInit = nts });
    }

    public void OnNTMS_NpcJobTransportItemToBuildComponentPreInit(NTMS_NpcJobTransportItemToBuildComponentPreInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTransportItemToBuildComponentPreInitAction);
    }

    private void OnNTMS_NpcJobTransportItemToBuildComponentPreInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTransportItemToBuildComponentsPre.CreateFromNTS(((NTMS_NpcJobTransportItemToBuildComponentPreInit)msg).NTS_NpcJobTransportItemToBuildComponentPreInit);
    }

    #endregion NpcJobTransportItemToBuildComponentPreInit

    #region NpcJobTransportItemToZoneInit

    /// <summary>
    /// Job request: carry an item to a zone. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobTransportItemToZone(NTS_NpcJobTransportItemToZoneInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobTransportItemToZoneInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobTransportItemToZoneInit { NTS_NpcJobTransportItemToZoneInit = nts });
    }

    public void OnNTMC_NpcJobTransportItemToZoneInit(NTMC_NpcJobTransportItemToZoneInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobTransportItemToZoneInitServer(ntMsg.NTS_NpcJobTransportItemToZoneInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobTransportItemToZoneInitServer(NTS_NpcJobTransportItemToZoneInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobTransportItemToZone.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobTransportItemToZone.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobTransportItemToZoneInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobTransportItemToZoneInit = nts });
    }

    public void OnNTMS_NpcJobTransportItemToZoneInit(NTMS_NpcJobTransportItemToZoneInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobTransportItemToZoneInitAction);
    }

    private void OnNTMS_NpcJobTransportItemToZoneInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobTransportItemToZone.CreateFromNTS(((NTMS_NpcJobTransportItemToZoneInit)msg).NTS_NpcJobTransportItemToZoneInit);
    }

    #endregion NpcJobTransportItemToZoneInit

    #region NpcJobUseArtilleryInit

    /// <summary>
    /// Job request: man an artillery piece. On the server it starts at once, on a client it goes to the server.
    /// </summary>
    public void SendNpcJobUseArtilleryInit(NTS_NpcJobUseArtilleryInit nts)
    {
        if (NTSettings.IsServer())
        {
            StartNpcJobUseArtilleryInitServer(nts, GetOwnerIDOfCreature(nts.NTS_NpcJobNpcInit.NTIdentityID), null);
            return;
        }
        NetworkMsgManager.SendMsgToHost(new NTMC_NpcJobUseArtilleryInit { NTS_NpcJobUseArtilleryInit = nts });
    }

    public void OnNTMC_NpcJobUseArtilleryInit(NTMC_NpcJobUseArtilleryInit ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        StartNpcJobUseArtilleryInitServer(ntMsg.NTS_NpcJobUseArtilleryInit, msgInfo.ID, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: checks the request for ownerID and starts the job here and on every other machine;
    /// a rejected request goes back to whoever asked (networkConnectionRequest, null for the host).
    /// </summary>
    private void StartNpcJobUseArtilleryInitServer(NTS_NpcJobUseArtilleryInit nts, int ownerID, NetworkConnection networkConnectionRequest)
    {
        JVF.INVALID invalid = JVF.INVALID.NULL;
        if (!NpcJobUseArtillery.CheckNTSValidServer(ref nts, ref invalid, ownerID))
        {
            SendNpcJobInvalid(nts.NTS_NpcJobNpcInit.NTIdentityID, invalid, networkConnectionRequest);
            return;
        }
        NpcJobUseArtillery.CreateFromNTS(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcJobUseArtilleryInit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcJobUseArtilleryInit = nts });
    }

    public void OnNTMS_NpcJobUseArtilleryInit(NTMS_NpcJobUseArtilleryInit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcJobUseArtilleryInitAction);
    }

    private void OnNTMS_NpcJobUseArtilleryInitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcJobUseArtillery.CreateFromNTS(((NTMS_NpcJobUseArtilleryInit)msg).NTS_NpcJobUseArtilleryInit);
    }

    #endregion NpcJobUseArtilleryInit
}
