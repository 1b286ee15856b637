using UnityEngine;

/// <summary>
/// Game settings the server decides for everybody: the AI difficulty, the end of the time of
/// peace, the game speed and the weather. AIDifficultyManager (NTSpeedInterruptManager for the
/// speed, WeatherManager for the weather) applies a change on the server and sends it here; the other players replay it, in order. The sending side is static
/// because AIDifficultyManager is; NetworkMainManager holds the instance that receives.
/// </summary>
public class NetworkSettingsManager : MonoBehaviour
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

    /// <summary>
    /// Server: the time of peace is over.
    /// </summary>
    public static void SendAISettingsChangePeaceModeServer(NTS_AISettingsChangePeaceMode nts)
    {
        SendToClients(new NTMS_AISettingsChangePeaceMode { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISettingsChangePeaceMode = nts });
    }

    /// <summary>
    /// Server: the AI difficulty changed.
    /// </summary>
    public static void SendAISettingsChangeDifficultyServer(NTS_AISettingsChangeDifficulty nts)
    {
        SendToClients(new NTMS_AISettingsChangeDifficulty { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AISettingsChangeDifficulty = nts });
    }

    /// <summary>
    /// Server: the game runs at another speed now.
    /// </summary>
    public static void SendSetSpeedModeServer(NTS_SetSpeedMode nts)
    {
        SendToClients(new NTMS_SetSpeedMode { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_SetSpeedMode = nts });
    }

    /// <summary>
    /// Server: the weather was set at once (the weather command).
    /// </summary>
    public static void SendWeatherChangeServer(NTS_WeatherChange nts)
    {
        SendToClients(new NTMS_WeatherChange { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_WeatherChange = nts });
    }

    /// <summary>
    /// The server applied the change already: every other player gets it.
    /// </summary>
    private static void SendToClients(NTMessageBase msg)
    {
        if (MainManager.NetworkMainManager == null || MainManager.NetworkMainManager.NetworkMsgManager == null)
        {
            return;
        }
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToAllClientsExceptMain(msg);
    }

    public void OnNTMS_AISettingsChangePeaceMode(NTMS_AISettingsChangePeaceMode ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISettingsChangePeaceModeAction);
    }

    private void OnNTMS_AISettingsChangePeaceModeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIDifficultyManager.NTSetTimeOfPeaceOverClient(((NTMS_AISettingsChangePeaceMode)msg).NTS_AISettingsChangePeaceMode);
    }

    public void OnNTMS_AISettingsChangeDifficulty(NTMS_AISettingsChangeDifficulty ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AISettingsChangeDifficultyAction);
    }

    private void OnNTMS_AISettingsChangeDifficultyAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIDifficultyManager.NTSetDifficultyClient(((NTMS_AISettingsChangeDifficulty)msg).NTS_AISettingsChangeDifficulty);
    }

    public void OnNTMS_SetSpeedMode(NTMS_SetSpeedMode ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SetSpeedModeAction);
    }

    private void OnNTMS_SetSpeedModeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTTimeManager.CurrentSpeedMode = ((NTMS_SetSpeedMode)msg).NTS_SetSpeedMode.SpeedMode;
    }

    public void OnNTMS_WeatherChange(NTMS_WeatherChange ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_WeatherChangeAction);
    }

    private void OnNTMS_WeatherChangeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.WeatherManager.NTSetWeatherClient(((NTMS_WeatherChange)msg).NTS_WeatherChange);
    }
}
