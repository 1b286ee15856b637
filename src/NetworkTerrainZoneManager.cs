using UnityEngine;

/// <summary>
/// Messages about terrain zones: zones made, extended and cut, and which plant a plant zone grows. A player's choice goes to the
/// server, which applies it (TerrainZonePlants.NTSetPlantServer / NTClearPlantServer) and sends it
/// on to every other player, numbered so the changes are replayed in order.
/// </summary>
public class NetworkTerrainZoneManager : MonoBehaviour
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
    /// Client: asks to make, extend or cut a zone.
    /// </summary>
    public void SendTerrainZoneInfoTotalClient(NTS_TerrainZoneInfoTotal nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_TerrainZoneInfoTotal { NTS_TerrainZoneInfoTotal = nts });
    }

    public void OnNTMC_TerrainZoneInfoTotal(NTMC_TerrainZoneInfoTotal ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        MainManager.TerrainZoneManager.NTTerrainZoneInfoTotalServer(ntMsg.NTS_TerrainZoneInfoTotal);
    }

    /// <summary>
    /// Server: a zone was made, extended or cut.
    /// </summary>
    public void SendTerrainZoneInfoTotalServer(NTS_TerrainZoneInfoTotal nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_TerrainZoneInfoTotal { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_TerrainZoneInfoTotal = nts });
    }

    public void OnNTMS_TerrainZoneInfoTotal(NTMS_TerrainZoneInfoTotal ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_TerrainZoneInfoTotalAction);
    }

    private void OnNTMS_TerrainZoneInfoTotalAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.TerrainZoneManager.NTTerrainZoneInfoTotalClient(((NTMS_TerrainZoneInfoTotal)msg).NTS_TerrainZoneInfoTotal);
    }

    /// <summary>
    /// Client: asks to grow a plant in a plant zone.
    /// </summary>
    public void SendSetPlantClient(NTS_TerrainZonePlantsSetPlant nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_TerrainZonePlantsSetPlant { NTS_TerrainZonePlantsSetPlant = nts });
    }

    public void OnNTMC_TerrainZonePlantsSetPlant(NTMC_TerrainZonePlantsSetPlant ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainZonePlants terrainZonePlants = GetTerrainZonePlants(ntMsg.NTS_TerrainZonePlantsSetPlant.NTIdentityIdZone);
        if (terrainZonePlants != null)
        {
            terrainZonePlants.NTSetPlantServer(ntMsg.NTS_TerrainZonePlantsSetPlant);
        }
    }

    /// <summary>
    /// Server: a plant zone grows another plant now.
    /// </summary>
    public void SendSetPlantServer(NTS_TerrainZonePlantsSetPlant nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_TerrainZonePlantsSetPlant { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_TerrainZonePlantsSetPlant = nts });
    }

    public void OnNTMS_TerrainZonePlantsSetPlant(NTMS_TerrainZonePlantsSetPlant ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_TerrainZonePlantsSetPlantAction);
    }

    private void OnNTMS_TerrainZonePlantsSetPlantAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_TerrainZonePlantsSetPlant nts = ((NTMS_TerrainZonePlantsSetPlant)msg).NTS_TerrainZonePlantsSetPlant;
        TerrainZonePlants terrainZonePlants = GetTerrainZonePlants(nts.NTIdentityIdZone);
        if (terrainZonePlants != null)
        {
            terrainZonePlants.NTSetPlantClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to stop growing plants in a plant zone.
    /// </summary>
    public void SendClearPlantClient(NTS_TerrainZonePlantsClearPlant nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_TerrainZonePlantsClearPlant { NTS_TerrainZonePlantsClearPlant = nts });
    }

    public void OnNTMC_TerrainZonePlantsClearPlant(NTMC_TerrainZonePlantsClearPlant ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        TerrainZonePlants terrainZonePlants = GetTerrainZonePlants(ntMsg.NTS_TerrainZonePlantsClearPlant.NTIdentityIdZone);
        if (terrainZonePlants != null)
        {
            terrainZonePlants.NTClearPlantServer(ntMsg.NTS_TerrainZonePlantsClearPlant);
        }
    }

    /// <summary>
    /// Server: a plant zone grows no plant any more.
    /// </summary>
    public void SendClearPlantServer(NTS_TerrainZonePlantsClearPlant nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_TerrainZonePlantsClearPlant { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_TerrainZonePlantsClearPlant = nts });
    }

    public void OnNTMS_TerrainZonePlantsClearPlant(NTMS_TerrainZonePlantsClearPlant ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_TerrainZonePlantsClearPlantAction);
    }

    private void OnNTMS_TerrainZonePlantsClearPlantAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_TerrainZonePlantsClearPlant nts = ((NTMS_TerrainZonePlantsClearPlant)msg).NTS_TerrainZonePlantsClearPlant;
        TerrainZonePlants terrainZonePlants = GetTerrainZonePlants(nts.NTIdentityIdZone);
        if (terrainZonePlants != null)
        {
            terrainZonePlants.NTClearPlantClient(nts);
        }
    }

    private static TerrainZonePlants GetTerrainZonePlants(int ntIdentityID)
    {
        TerrainZonePlants terrainZonePlants = NTIdentityManager.GetObjectAs<TerrainZonePlants>(ntIdentityID);
        if (terrainZonePlants == null)
        {
            Log.Writeln(Log.NTERR, "Plant zone " + ntIdentityID + " not found");
        }
        return terrainZonePlants;
    }
}
