using UnityEngine;

/// <summary>
/// Health of objects other than creatures (build components, plants) as the server computes it
/// after damage, and a creature's main state (normal, immobilized, dead, with the piles it drops):
/// the server has set it already and sends it to every other player, numbered so the changes
/// arrive in order.
/// </summary>
public class NetworkStatusManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager.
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

    /// <summary>
    /// Server: the health of an object after damage.
    /// </summary>
    public void SendDamageStatusControllerServer(NTS_DamageStatusControllerServer nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_DamageStatusControllerServer { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_DamageStatusControllerServer = nts });
    }

    public void OnNTMS_DamageStatusControllerServer(NTMS_DamageStatusControllerServer ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_DamageStatusControllerServerAction);
    }

    private void OnNTMS_DamageStatusControllerServerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CombatManager.NT_DamageStatusController(((NTMS_DamageStatusControllerServer)msg).NTS_DamageStatusControllerServer);
    }

    /// <summary>
    /// Server: a creature's main state changed (StatusManager applied it), with the piles it dropped.
    /// </summary>
    public void SendCreatureMainStatusUpdateServer(NTS_CreatureMainStatusUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureMainStatusUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureMainStatusUpdate = nts });
    }

    public void OnNTMS_CreatureMainStatusUpdate(NTMS_CreatureMainStatusUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureMainStatusUpdateAction);
    }

    private void OnNTMS_CreatureMainStatusUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CreatureMainStatusUpdate nts = ((NTMS_CreatureMainStatusUpdate)msg).NTS_CreatureMainStatusUpdate;
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature);
        if (creature != null)
        {
            Creature.TryGetStatusControllerOfCreature(creature).State = (StatusController.STATE)nts.NTS_CreatureStatusState.Type;
            MainManager.NpcManager.SetCreatureMainStatusUpdate(creature, nts.NTS_CreatureStatusState);
        }
        ItemCreator.SpawnItemContrainersClient(ref nts.NTS_ItemContainersSpawn);
    }
}
