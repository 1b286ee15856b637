using UnityEngine;

/// <summary>
/// Health of objects other than creatures (build components, plants) as the server computes it
/// after damage: the server has set it already and sends the new value to every other player,
/// numbered so the values arrive in order.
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
}
