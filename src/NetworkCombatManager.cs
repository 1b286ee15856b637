using UnityEngine;

/// <summary>
/// Combat effects the server decides and the clients only show: projectiles that stay where they
/// hit, explosions, and rockets fired by animals. The server has spawned them already, so the
/// messages go to every other player, numbered so they are replayed in order.
/// </summary>
public class NetworkCombatManager : MonoBehaviour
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
    /// Server: a projectile stays where it hit.
    /// </summary>
    public void SendCombatPOProjectileStayServer(NTS_CombatPOProjectileStay nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CombatPOProjectileStay { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CombatPOProjectileStay = nts });
    }

    public void OnNTMS_CombatPOProjectileStay(NTMS_CombatPOProjectileStay ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CombatPOProjectileStayAction);
    }

    private void OnNTMS_CombatPOProjectileStayAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CombatManager.TrySpawnPOProjectileStayClient(((NTMS_CombatPOProjectileStay)msg).NTS_CombatPOProjectileStay);
    }

    /// <summary>
    /// Server: an explosion that hit no build component (those come with the build destroy).
    /// </summary>
    public void SendCombatSpawnExplosion(NTS_CombatSpawnExplosion nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CombatSpawnExplosion { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CombatSpawnExplosion = nts });
    }

    public void OnNTMS_CombatSpawnExplosion(NTMS_CombatSpawnExplosion ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CombatSpawnExplosionAction);
    }

    private void OnNTMS_CombatSpawnExplosionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CombatManager.NTSpawnExplosionClient(((NTMS_CombatSpawnExplosion)msg).NTS_CombatSpawnExplosion);
    }

    /// <summary>
    /// Server: an animal fired a rocket.
    /// </summary>
    public void SendCombatSpawnRocketServer(NTS_CombatSpawnRocket nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CombatSpawnRocket { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CombatSpawnRocket = nts });
    }

    public void OnNTMS_CombatSpawnRocket(NTMS_CombatSpawnRocket ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CombatSpawnRocketAction);
    }

    private void OnNTMS_CombatSpawnRocketAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CombatSpawnRocket nts = ((NTMS_CombatSpawnRocket)msg).NTS_CombatSpawnRocket;
        Animal animal = NTIdentityManager.GetObjectAs<Animal>(nts.NTIdentityNpc);
        if (animal == null || animal.AnimalRangeAttackController == null)
        {
            Log.Writeln(Log.NTERR, "Rocket of animal " + nts.NTIdentityNpc + ": animal not found");
            return;
        }
        animal.AnimalRangeAttackController.NTShootRocketClient(nts);
    }
}
