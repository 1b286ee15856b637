/*
 * Routes terrain job marks between the players and the server in two legs. On a client,
 * SendTerrainJobsClient and SendTerrainJobDestroyBuildComponentClient build a create or remove
 * request for the local owner id and send it to the host. On the server, the OnNTMC_ handlers pass
 * the request's owner id and targets to TerrainJobManager. SendTerrainJobsServer numbers each
 * outgoing result with the one NTSequenzedController, and the OnNTMS_ handlers on the clients
 * unpack it and hand it to Replay, which runs it through that same controller. Destroy requests
 * have no server-to-client message in this class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages about the terrain jobs players mark with the terrain job tools (cut trees, mine blocks,
/// cut plants, hunt animals; TerrainJobManager). A player's marks (or their removal) go to the
/// server, which applies them for the player's owner id and sends the marks made or taken back on
/// to every other player, with the new jobs' ids, numbered so the changes are replayed in order.
/// The targets are named by id: trees and animals by their own, rocks and plants by their block's.
/// A client's marks of build components to be taken down go to the server likewise, which marks them
/// for the client's owner id; the components taken down reach the clients as the server's destroys
/// (NetworkBuildingManager).
/// </summary>
public class NetworkTerrainJobManager : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; every send and every log line goes through it, so Init must run before any
    /// message moves.
    /// </summary>
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    /// <summary>
    /// Resets the one controller that both numbers the outgoing NTMS_ messages and orders the
    /// incoming ones, so both start again from the same state.
    /// </summary>
    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
    }

    /// <summary>
    /// Client: asks to mark the targets (kind: TerrainJobManager.KIND_*) for the local player, or to take its marks back.
    /// </summary>
    public void SendTerrainJobsClient(int kind, int[] ids, bool isRemove)
    {
        // The request carries this machine's main owner id. The server handlers below read the
        // owner back from the message's OwnerID field.
        int ownerID = NTSettings.MAIN_OWNER_ID;
        // One type byte per id, all left at zero; for example, three ids give {0, 0, 0}.
        byte[] types = new byte[ids.Length];
        // KIND_CUT_TREE, KIND_MINE_BLOCKS and KIND_CUT_PLANT each get their own messages. Any
        // other kind value falls to the default and is sent as a hunt-animal request.
        switch (kind)
        {
            case TerrainJobManager.KIND_CUT_TREE:
                // The cast to NTMessageBase gives the conditional expression a type, since its two
                // branches are different message classes. A create request sends an empty job id
                // array; job ids reach the clients only in the server's create messages.
                NetworkMsgManager.SendMsgToHost(isRemove ? (NTMessageBase)new NTMC_TerrainJobCutTreeRemove { NTS_TerrainJobCutTreeRemove = new NTS_TerrainJobCutTreeRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMC_TerrainJobCutTreeCreate { NTS_TerrainJobCutTreeCreate = new NTS_TerrainJobCutTreeCreate { OwnerID = ownerID, NTIdentityIDsTrees = ids, NTIdentityIDsJobs = new int[0], Types = types } });
                break;
            case TerrainJobManager.KIND_MINE_BLOCKS:
                NetworkMsgManager.SendMsgToHost(isRemove ? (NTMessageBase)new NTMC_TerrainJobMineBlocksRemove { NTS_TerrainJobMineBlocksRemove = new NTS_TerrainJobMineBlocksRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMC_TerrainJobMineBlocksCreate { NTS_TerrainJobMineBlocksCreate = new NTS_TerrainJobMineBlocksCreate { OwnerID = ownerID, NTIdentityIDsBlocks = ids, NTIdentityIDsJobs = new int[0], Types = types } });
                break;
            case TerrainJobManager.KIND_CUT_PLANT:
                NetworkMsgManager.SendMsgToHost(isRemove ? (NTMessageBase)new NTMC_TerrainJobCutPlantRemove { NTS_TerrainJobCutPlantRemove = new NTS_TerrainJobCutPlantRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMC_TerrainJobCutPlantCreate { NTS_TerrainJobCutPlantCreate = new NTS_TerrainJobCutPlantCreate { OwnerID = ownerID, NTIdentityIDsPlants = ids, NTIdentityIDsJobs = new int[0], Types = types } });
                break;
            default:
                NetworkMsgManager.SendMsgToHost(isRemove ? (NTMessageBase)new NTMC_TerrainJobHuntAnimalRemove { NTS_TerrainJobHuntAnimalRemove = new NTS_TerrainJobHuntAnimalRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMC_TerrainJobHuntAnimalCreate { NTS_TerrainJobHuntAnimalCreate = new NTS_TerrainJobHuntAnimalCreate { OwnerID = ownerID, NTIdentityIDsAnimals = ids, NTIdentityIDsJobs = new int[0], Types = types } });
                break;
        }
    }

    /// <summary>
    /// Each server handler logs the request, then passes on the kind fixed by its message class,
    /// the request's OwnerID and ids, and false for create or true for remove. The job ids field of
    /// a create request is never read here.
    /// </summary>
    public void OnNTMC_TerrainJobCutTreeCreate(NTMC_TerrainJobCutTreeCreate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_CUT_TREE, ntMsg.NTS_TerrainJobCutTreeCreate.OwnerID, ntMsg.NTS_TerrainJobCutTreeCreate.NTIdentityIDsTrees, false);
    }

    /// <summary>
    /// Remove requests carry only the target ids and the owner, so only these reach
    /// TerrainJobManager.
    /// </summary>
    public void OnNTMC_TerrainJobCutTreeRemove(NTMC_TerrainJobCutTreeRemove ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_CUT_TREE, ntMsg.NTS_TerrainJobCutTreeRemove.OwnerID, ntMsg.NTS_TerrainJobCutTreeRemove.NTIdentityIDs, true);
    }

    public void OnNTMC_TerrainJobMineBlocksCreate(NTMC_TerrainJobMineBlocksCreate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_MINE_BLOCKS, ntMsg.NTS_TerrainJobMineBlocksCreate.OwnerID, ntMsg.NTS_TerrainJobMineBlocksCreate.NTIdentityIDsBlocks, false);
    }

    public void OnNTMC_TerrainJobMineBlocksRemove(NTMC_TerrainJobMineBlocksRemove ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_MINE_BLOCKS, ntMsg.NTS_TerrainJobMineBlocksRemove.OwnerID, ntMsg.NTS_TerrainJobMineBlocksRemove.NTIdentityIDs, true);
    }

    public void OnNTMC_TerrainJobCutPlantCreate(NTMC_TerrainJobCutPlantCreate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_CUT_PLANT, ntMsg.NTS_TerrainJobCutPlantCreate.OwnerID, ntMsg.NTS_TerrainJobCutPlantCreate.NTIdentityIDsPlants, false);
    }

    public void OnNTMC_TerrainJobCutPlantRemove(NTMC_TerrainJobCutPlantRemove ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_CUT_PLANT, ntMsg.NTS_TerrainJobCutPlantRemove.OwnerID, ntMsg.NTS_TerrainJobCutPlantRemove.NTIdentityIDs, true);
    }

    public void OnNTMC_TerrainJobHuntAnimalCreate(NTMC_TerrainJobHuntAnimalCreate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_HUNT_ANIMAL, ntMsg.NTS_TerrainJobHuntAnimalCreate.OwnerID, ntMsg.NTS_TerrainJobHuntAnimalCreate.NTIdentityIDsAnimals, false);
    }

    public void OnNTMC_TerrainJobHuntAnimalRemove(NTMC_TerrainJobHuntAnimalRemove ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobsServer(TerrainJobManager.KIND_HUNT_ANIMAL, ntMsg.NTS_TerrainJobHuntAnimalRemove.OwnerID, ntMsg.NTS_TerrainJobHuntAnimalRemove.NTIdentityIDs, true);
    }

    /// <summary>
    /// Client: asks to mark the build components to be taken down for the local player, or to take
    /// its marks back (TerrainJobManager.NTSendTerrainJobDestroyBuildComponent*Client).
    /// </summary>
    public void SendTerrainJobDestroyBuildComponentClient(List<BuildComponentBase> buildComponents, bool isRemove)
    {
        // As in SendTerrainJobsClient, the owner is this machine's main owner id and the types are
        // zero bytes, one per id.
        int ownerID = NTSettings.MAIN_OWNER_ID;
        // Each component is turned into its identity id in list order, so ids[i] names
        // buildComponents[i].
        int[] ids = buildComponents.ConvertAll(NTIdentityManager.GetIDOfObject).ToArray();
        byte[] types = new byte[ids.Length];
        NetworkMsgManager.SendMsgToHost(isRemove ? (NTMessageBase)new NTMC_TerrainJobDestroyBuildComponentRemove { NTS_TerrainJobDestroyBuildComponentRemove = new NTS_TerrainJobDestroyBuildComponentRemove { OwnerID = ownerID, NTIdentityIDs = ids, Typed = types } }
            : new NTMC_TerrainJobDestroyBuildComponentCreate { NTS_TerrainJobDestroyBuildComponentCreate = new NTS_TerrainJobDestroyBuildComponentCreate { OwnerID = ownerID, NTIdentityIDsBuildComponents = ids, NTIdentityIDsJobs = new int[0], Types = types } });
    }

    public void OnNTMC_TerrainJobDestroyBuildComponentCreate(NTMC_TerrainJobDestroyBuildComponentCreate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // The server turns the ids back into components. An id unknown there leaves a null entry,
        // and the list is handed on as it is, together with the request's OwnerID.
        TerrainJobManager.NTTerrainJobDestroyBuildComponentCreateServer(GetBuildComponents(ntMsg.NTS_TerrainJobDestroyBuildComponentCreate.NTIdentityIDsBuildComponents), ntMsg.NTS_TerrainJobDestroyBuildComponentCreate.OwnerID);
    }

    public void OnNTMC_TerrainJobDestroyBuildComponentRemove(NTMC_TerrainJobDestroyBuildComponentRemove ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainJobManager.NTTerrainJobDestroyBuildComponentRemoveServer(GetBuildComponents(ntMsg.NTS_TerrainJobDestroyBuildComponentRemove.NTIdentityIDs), ntMsg.NTS_TerrainJobDestroyBuildComponentRemove.OwnerID);
    }

    /// <summary>
    /// The build components (blueprints too) with the ids; null for an id this machine has not.
    /// </summary>
    private static List<BuildComponentBase> GetBuildComponents(int[] ids)
    {
        // The ids are copied into a List<int> only so that ConvertAll can map them. The result
        // keeps their order and length; for example, ids {5, 9} with 9 unknown give {component 5,
        // null}.
        return new List<int>(ids).ConvertAll(NTIdentityManager.GetObjectAs<BuildComponentBase>);
    }

    /// <summary>
    /// Server: ownerID's marks on the targets were made (with their jobs' ids) or taken back.
    /// </summary>
    public void SendTerrainJobsServer(int kind, int ownerID, int[] ids, int[] jobIDs, bool isRemove)
    {
        // One number per call, taken before the kind is chosen. All four kinds, both create and
        // remove, share one sequence, and clients replay them in the order this method was called.
        int sequenzID = NTSequenzedController.CreateSequenzID();
        // Zero-filled, one byte per id, as on the client side.
        byte[] types = new byte[ids.Length];
        switch (kind)
        {
            case TerrainJobManager.KIND_CUT_TREE:
                // Only create messages carry jobIDs, as the caller passed them; the remove
                // messages leave them out.
                NetworkMsgManager.SendMsgToAllClientsExceptMain(isRemove ? (NTMessageBase)new NTMS_TerrainJobCutTreeRemove { SequenzID = sequenzID, NTS_TerrainJobCutTreeRemove = new NTS_TerrainJobCutTreeRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMS_TerrainJobCutTreeCreate { SequenzID = sequenzID, NTS_TerrainJobCutTreeCreate = new NTS_TerrainJobCutTreeCreate { OwnerID = ownerID, NTIdentityIDsTrees = ids, NTIdentityIDsJobs = jobIDs, Types = types } });
                break;
            case TerrainJobManager.KIND_MINE_BLOCKS:
                NetworkMsgManager.SendMsgToAllClientsExceptMain(isRemove ? (NTMessageBase)new NTMS_TerrainJobMineBlocksRemove { SequenzID = sequenzID, NTS_TerrainJobMineBlocksRemove = new NTS_TerrainJobMineBlocksRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMS_TerrainJobMineBlocksCreate { SequenzID = sequenzID, NTS_TerrainJobMineBlocksCreate = new NTS_TerrainJobMineBlocksCreate { OwnerID = ownerID, NTIdentityIDsBlocks = ids, NTIdentityIDsJobs = jobIDs, Types = types } });
                break;
            case TerrainJobManager.KIND_CUT_PLANT:
                NetworkMsgManager.SendMsgToAllClientsExceptMain(isRemove ? (NTMessageBase)new NTMS_TerrainJobCutPlantRemove { SequenzID = sequenzID, NTS_TerrainJobCutPlantRemove = new NTS_TerrainJobCutPlantRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMS_TerrainJobCutPlantCreate { SequenzID = sequenzID, NTS_TerrainJobCutPlantCreate = new NTS_TerrainJobCutPlantCreate { OwnerID = ownerID, NTIdentityIDsPlants = ids, NTIdentityIDsJobs = jobIDs, Types = types } });
                break;
            default:
                // As on the client side, any kind other than the first three is sent as a
                // hunt-animal message.
                NetworkMsgManager.SendMsgToAllClientsExceptMain(isRemove ? (NTMessageBase)new NTMS_TerrainJobHuntAnimalRemove { SequenzID = sequenzID, NTS_TerrainJobHuntAnimalRemove = new NTS_TerrainJobHuntAnimalRemove { OwnerID = ownerID, NTIdentityIDs = ids, Types = types } }
                    : new NTMS_TerrainJobHuntAnimalCreate { SequenzID = sequenzID, NTS_TerrainJobHuntAnimalCreate = new NTS_TerrainJobHuntAnimalCreate { OwnerID = ownerID, NTIdentityIDsAnimals = ids, NTIdentityIDsJobs = jobIDs, Types = types } });
                break;
        }
    }

    /// <summary>
    /// Each client handler unpacks its payload and passes Replay the kind fixed by its message
    /// class. Create handlers pass the server's job ids; remove handlers pass null for them.
    /// </summary>
    public void OnNTMS_TerrainJobCutTreeCreate(NTMS_TerrainJobCutTreeCreate ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobCutTreeCreate nts = ntMsg.NTS_TerrainJobCutTreeCreate;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_CUT_TREE, nts.OwnerID, nts.NTIdentityIDsTrees, nts.NTIdentityIDsJobs, false);
    }

    public void OnNTMS_TerrainJobCutTreeRemove(NTMS_TerrainJobCutTreeRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobCutTreeRemove nts = ntMsg.NTS_TerrainJobCutTreeRemove;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_CUT_TREE, nts.OwnerID, nts.NTIdentityIDs, null, true);
    }

    public void OnNTMS_TerrainJobMineBlocksCreate(NTMS_TerrainJobMineBlocksCreate ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobMineBlocksCreate nts = ntMsg.NTS_TerrainJobMineBlocksCreate;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_MINE_BLOCKS, nts.OwnerID, nts.NTIdentityIDsBlocks, nts.NTIdentityIDsJobs, false);
    }

    public void OnNTMS_TerrainJobMineBlocksRemove(NTMS_TerrainJobMineBlocksRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobMineBlocksRemove nts = ntMsg.NTS_TerrainJobMineBlocksRemove;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_MINE_BLOCKS, nts.OwnerID, nts.NTIdentityIDs, null, true);
    }

    public void OnNTMS_TerrainJobCutPlantCreate(NTMS_TerrainJobCutPlantCreate ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobCutPlantCreate nts = ntMsg.NTS_TerrainJobCutPlantCreate;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_CUT_PLANT, nts.OwnerID, nts.NTIdentityIDsPlants, nts.NTIdentityIDsJobs, false);
    }

    public void OnNTMS_TerrainJobCutPlantRemove(NTMS_TerrainJobCutPlantRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobCutPlantRemove nts = ntMsg.NTS_TerrainJobCutPlantRemove;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_CUT_PLANT, nts.OwnerID, nts.NTIdentityIDs, null, true);
    }

    public void OnNTMS_TerrainJobHuntAnimalCreate(NTMS_TerrainJobHuntAnimalCreate ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobHuntAnimalCreate nts = ntMsg.NTS_TerrainJobHuntAnimalCreate;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_HUNT_ANIMAL, nts.OwnerID, nts.NTIdentityIDsAnimals, nts.NTIdentityIDsJobs, false);
    }

    public void OnNTMS_TerrainJobHuntAnimalRemove(NTMS_TerrainJobHuntAnimalRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTS_TerrainJobHuntAnimalRemove nts = ntMsg.NTS_TerrainJobHuntAnimalRemove;
        Replay(ntMsg.SequenzID, ntMsg, msgInfo, TerrainJobManager.KIND_HUNT_ANIMAL, nts.OwnerID, nts.NTIdentityIDs, null, true);
    }

    /// <summary>
    /// The client replays the server's marks in order, its jobs under the server's ids.
    /// </summary>
    private void Replay(int sequenzID, NTMessageBase ntMsg, NTMsgInfo msgInfo, int kind, int ownerID, int[] ids, int[] jobIDs, bool isRemove)
    {
        // The lambda ignores its message argument and uses the values captured from the handler.
        // Whenever Execute invokes it, it acts on what was unpacked when the message arrived.
        NTSequenzedController.Execute(sequenzID, ntMsg, msgInfo, (msg, info) =>
        {
            NetworkMsgManager.PrintMsgLogClient(info);
            // jobIDs is null for remove messages, so only creates supply ids here; the same kind,
            // owner and target ids the server applied are replayed.
            TerrainJobManager.NTTerrainJobs(kind, ownerID, ids, jobIDs, isRemove, null);
        });
    }
}
