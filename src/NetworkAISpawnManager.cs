using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages about the AI parties in the world: AI npcs and groups spawned, converted, turned
/// hostile, bought, sold, handed over or gone, and the players' radio messages. The server decides
/// and applies these (AINpcManager, AIControllerNpcGroup, AIRadioMessageManager) and every other
/// player replays them in the order sent. A client reports back once it has spawned the creatures,
/// so the server knows they exist everywhere (Creature.IsNTInitServer). The sending side is static
/// because its callers are; NetworkMainManager holds the instance that receives.
/// </summary>
public class NetworkAISpawnManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager (shared by the sending side).
    /// </summary>
    public static NTSequenzedControllerNormal NTSequenzedControllerSend = new NTSequenzedControllerNormal();

    /// <summary>
    /// Order in which this machine replays the received messages.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerReceive = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedControllerSend.ResetToNull();
        NTSequenzedControllerReceive.ResetToNull();
    }

    #region Radio messages (requests)

    /// <summary>
    /// Client: asks to set, change or remove a radio message of its player. The host's own player
    /// asks the server directly.
    /// </summary>
    public static void SendAIRadioMessageUpdateClient(NTS_AIRadioMessageUpdate nts)
    {
        if (NTSettings.IsServer())
        {
            AIRadioMessageManager.NT_AIPlayerRadioMessageInfoServer(nts, NTSettings.MAIN_OWNER_ID);
            return;
        }
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToHost(new NTMC_AIRadioMessageUpdate { NTS_AIRadioMessageUpdate = nts });
    }

    /// <summary>
    /// Server: the request acts for the player who sent it.
    /// </summary>
    public void OnNTMC_AIRadioMessageUpdate(NTMC_AIRadioMessageUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        AIRadioMessageManager.NT_AIPlayerRadioMessageInfoServer(ntMsg.NTS_AIRadioMessageUpdate, msgInfo.ID);
    }

    #endregion Radio messages (requests)

    #region Spawn reports

    /// <summary>
    /// Client: the creature ntIdentityID the server spawned exists here now.
    /// </summary>
    public static void SendAISpawnCreaturesFinishedClient(int ntIdentityID)
    {
        SendAISpawnCreaturesFinishedClient(new int[] { ntIdentityID });
    }

    /// <summary>
    /// Client: the creatures ntIdentityIDs the server spawned exist here now.
    /// </summary>
    public static void SendAISpawnCreaturesFinishedClient(List<int> ntIdentityIDs)
    {
        SendAISpawnCreaturesFinishedClient(ntIdentityIDs == null ? new int[0] : ntIdentityIDs.ToArray());
    }

    private static void SendAISpawnCreaturesFinishedClient(int[] ntIdentityIDs)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null || ntIdentityIDs.Length == 0)
        {
            return;
        }
        networkMsgManager.SendMsgToHost(new NTMC_AISpawnCreaturesFinished { NTS_AISpawnCreaturesFinished = new NTS_AISpawnCreaturesFinished { NTIdentityIds = ntIdentityIDs } });
    }

    /// <summary>
    /// Server: each creature reported counts as started on one more machine.
    /// </summary>
    public void OnNTMC_AISpawnCreaturesFinished(NTMC_AISpawnCreaturesFinished ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        int[] ntIdentityIDs = ntMsg.NTS_AISpawnCreaturesFinished.NTIdentityIds;
        if (ntIdentityIDs == null)
        {
            return;
        }
        for (int i = 0; i < ntIdentityIDs.Length; i++)
        {
            Creature creature = NTIdentityManager.GetObjectAs<Creature>(ntIdentityIDs[i]);
            if (creature == null)
            {
                Log.Writeln(Log.NTERR, "Spawned creature " + ntIdentityIDs[i] + " reported by " + msgInfo.ID + " not found");
                continue;
            }
            creature.IncreaseNTCountServer();
        }
    }

    #endregion Spawn reports

    #region Server decisions

    /// <summary>
    /// Server: an AI group is gone (applied here already).
    /// </summary>
    public static void SendAIDestroyGroupServer(NTS_AIDestroyGroup nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIDestroyGroup { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIDestroyGroup = nts });
    }

    public void OnNTMS_AIDestroyGroup(NTMS_AIDestroyGroup ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIDestroyGroupAction);
    }

    private void OnNTMS_AIDestroyGroupAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAIDestroyGroupClient(((NTMS_AIDestroyGroup)msg).NTS_AIDestroyGroup);
    }

    /// <summary>
    /// Server: an AI npc was spawned (applied here already).
    /// </summary>
    public static void SendAISpawnNpcServer(NTS_AISpawnNpc nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AISpawnNpc { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISpawnNpc = nts });
    }

    public void OnNTMS_AISpawnNpc(NTMS_AISpawnNpc ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISpawnNpcAction);
    }

    private void OnNTMS_AISpawnNpcAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAISpawnNpcClient(((NTMS_AISpawnNpc)msg).NTS_AISpawnNpc);
    }

    /// <summary>
    /// Server: an attacking AI group was spawned (applied here already).
    /// </summary>
    public static void SendAISpawnNpcAttackServer(NTS_AISpawnNpcAttack nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AISpawnNpcAttack { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISpawnNpcAttack = nts });
    }

    public void OnNTMS_AISpawnNpcAttack(NTMS_AISpawnNpcAttack ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISpawnNpcAttackAction);
    }

    private void OnNTMS_AISpawnNpcAttackAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAISpawnNpcAttackClient(((NTMS_AISpawnNpcAttack)msg).NTS_AISpawnNpcAttack);
    }

    /// <summary>
    /// Server: an AI group turned into an attacking group (applied here already).
    /// </summary>
    public static void SendAIConvertNpcGroupToNpcAttackServer(NTS_AIConvertNpcGroupToNpcAttack nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIConvertNpcGroupToNpcAttack { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIConvertNpcGroupToNpcAttack = nts });
    }

    public void OnNTMS_AIConvertNpcGroupToNpcAttack(NTMS_AIConvertNpcGroupToNpcAttack ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIConvertNpcGroupToNpcAttackAction);
    }

    private void OnNTMS_AIConvertNpcGroupToNpcAttackAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAIConvertNpcGroupToNpcAttackClient(((NTMS_AIConvertNpcGroupToNpcAttack)msg).NTS_AIConvertNpcGroupToNpcAttack);
    }

    /// <summary>
    /// Server: an AI group was spawned (applied here already).
    /// </summary>
    public static void SendAISpawnNpcGroupServer(NTS_AISpawnNpcGroup nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AISpawnNpcGroup { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISpawnNpcGroup = nts });
    }

    public void OnNTMS_AISpawnNpcGroup(NTMS_AISpawnNpcGroup ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISpawnNpcGroupAction);
    }

    private void OnNTMS_AISpawnNpcGroupAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAISpawnNpcGroupClient(((NTMS_AISpawnNpcGroup)msg).NTS_AISpawnNpcGroup);
    }

    /// <summary>
    /// Server: an animal herd was spawned in play (applied here already).
    /// </summary>
    public static void SendAIAnimalHerdSpawnServer(NTS_AIAnimalHerdSpawn nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIAnimalHerdSpawn { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIAnimalHerdSpawn = nts });
    }

    public void OnNTMS_AIAnimalHerdSpawn(NTMS_AIAnimalHerdSpawn ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIAnimalHerdSpawnAction);
    }

    private void OnNTMS_AIAnimalHerdSpawnAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIAnimalManager.NTAIAnimalHerdSpawnClient(((NTMS_AIAnimalHerdSpawn)msg).NTS_AIAnimalHerdSpawn);
    }

    /// <summary>
    /// Server: an AI group turned hostile (applied here already).
    /// </summary>
    public static void SendAINpcGroupTurnHostileServer(NTS_AINpcGroupTurnHostile nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AINpcGroupTurnHostile { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AINpcGroupTurnHostile = nts });
    }

    public void OnNTMS_AINpcGroupTurnHostile(NTMS_AINpcGroupTurnHostile ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AINpcGroupTurnHostileAction);
    }

    private void OnNTMS_AINpcGroupTurnHostileAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NTAINpcGroupTurnHostileClient(((NTMS_AINpcGroupTurnHostile)msg).NTS_AINpcGroupTurnHostile);
    }

    /// <summary>
    /// Server: npcs were bought from an AI group (applied here already).
    /// </summary>
    public static void SendAIBuyNpcsServer(NTS_AIBuyNpcs nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIBuyNpcs { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIBuyNpcs = nts });
    }

    public void OnNTMS_AIBuyNpcs(NTMS_AIBuyNpcs ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIBuyNpcsAction);
    }

    private void OnNTMS_AIBuyNpcsAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NT_AIBuyNpcsClient(((NTMS_AIBuyNpcs)msg).NTS_AIBuyNpcs);
    }

    /// <summary>
    /// Server: npcs were sold to an AI group (applied here already).
    /// </summary>
    public static void SendAISellNpcsServer(NTS_AISellNpcs nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AISellNpcs { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISellNpcs = nts });
    }

    public void OnNTMS_AISellNpcs(NTMS_AISellNpcs ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISellNpcsAction);
    }

    private void OnNTMS_AISellNpcsAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NT_AISellNpcsClient(((NTMS_AISellNpcs)msg).NTS_AISellNpcs);
    }

    /// <summary>
    /// Server: npcs went to another owner (applied here already).
    /// </summary>
    public static void SendAIReAssignNpcsOwnerServer(NTS_AIReAssignNpcsOwner nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIReAssignNpcsOwner { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIReAssignNpcsOwner = nts });
    }

    public void OnNTMS_AIReAssignNpcsOwner(NTMS_AIReAssignNpcsOwner ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIReAssignNpcsOwnerAction);
    }

    private void OnNTMS_AIReAssignNpcsOwnerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NT_AIReAssignNpcsOwnerClient(((NTMS_AIReAssignNpcsOwner)msg).NTS_AIReAssignNpcsOwner);
    }

    /// <summary>
    /// Server: creatures left the world (applied here already).
    /// </summary>
    public static void SendAIDespawnCreaturesServer(NTS_AIDespawnCreatures nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIDespawnCreatures { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIDespawnCreatures = nts });
    }

    public void OnNTMS_AIDespawnCreatures(NTMS_AIDespawnCreatures ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIDespawnCreaturesAction);
    }

    private void OnNTMS_AIDespawnCreaturesAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AINpcManager.NT_AIDespawnCreaturesClient(((NTMS_AIDespawnCreatures)msg).NTS_AIDespawnCreatures);
    }

    /// <summary>
    /// Server: an AI group switched between attacking and defending (applied here already).
    /// </summary>
    public static void SendAINpcGroupAttackStateUpdateServer(NTS_AINpcGroupAttackStateUpdate nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AINpcGroupAttackStateUpdate { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AINpcGroupAttackStateUpdate = nts });
    }

    public void OnNTMS_AINpcGroupAttackStateUpdate(NTMS_AINpcGroupAttackStateUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AINpcGroupAttackStateUpdateAction);
    }

    private void OnNTMS_AINpcGroupAttackStateUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIControllerNpcGroup.NTAINpcGroupAttackStateUpdateClient(((NTMS_AINpcGroupAttackStateUpdate)msg).NTS_AINpcGroupAttackStateUpdate);
    }

    /// <summary>
    /// Server: a radio message of a player changed (or a request was rejected) (applied here already).
    /// </summary>
    public static void SendAIRadioMessageUpdateServer(NTS_AIRadioMessageUpdate nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIRadioMessageUpdate { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIRadioMessageUpdate = nts });
    }

    public void OnNTMS_AIRadioMessageUpdate(NTMS_AIRadioMessageUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIRadioMessageUpdateAction);
    }

    private void OnNTMS_AIRadioMessageUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIRadioMessageManager.NT_AIPlayerRadioMessageInfoClient(((NTMS_AIRadioMessageUpdate)msg).NTS_AIRadioMessageUpdate);
    }
    #endregion Server decisions

    private static NetworkMsgManager GetNetworkMsgManager()
    {
        return MainManager.NetworkMainManager == null ? null : MainManager.NetworkMainManager.NetworkMsgManager;
    }
}
