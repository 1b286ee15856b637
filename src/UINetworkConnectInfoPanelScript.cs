using Steamworks;
using TMPro;
using UnityEngine;

/// <summary>
/// Dialog about the network connection: shown while connecting to a host or lobby, and when a
/// connection failed or was lost. The SetPanel* calls are static so that network code can raise it
/// without a reference; they reach the panel held by MainManager.UIManager. Waiting messages have
/// no close button; errors do.
/// </summary>
public class UINetworkConnectInfoPanelScript : MonoBehaviour
{
    [SerializeField] private UIShiftHider uiShiftHider = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonClose = null;

    public bool IsActive;
    public bool IsError;

    // -------------------------------------
    // Static entries
    // -------------------------------------
    public static void SetPanelTryConnect()
    {
        Show(false, "ui_network_connectinfo_title_connecting", LanguageManager.GetEntry("ui_network_connectinfo_msg_tryconnect"));
    }

    public static void SetPanelTryConnectLobby()
    {
        Show(false, "ui_network_connectinfo_title_connecting", LanguageManager.GetEntry("ui_network_connectinfo_msg_tryconnectlobby"));
    }

    public static void SetPanelSteamLobbyIDInvalid()
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_lobbyid_invalid"));
    }

    public static void SetPanelSteamFailOnEnterLobby(EChatRoomEnterResponse reason)
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntryAndReplaceValues("ui_network_connectinfo_msg_enterlobby_failed", reason.ToString()));
    }

    public static void SetPanelSteamFailOnP2PSessionRequestTimeExpired()
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_p2psession_timeout"));
    }

    public static void SetPanelErrorOccuredClientDisconnectInGame()
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_disconnect_ingame"));
    }

    public static void SetPanelErrorOccuredClientDisconnectLoadingScreen()
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_disconnect_loading"));
    }

    public static void SetPanelErrorOccuredClientDisconnectMainMenu()
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_disconnect_mainmenu"));
    }

    public static void SetPanelErrorOccuredClientRegisterInvalid(NetworkClientManager.REGISTER_INVALID_REASON reason)
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntryAndReplaceValues("ui_network_connectinfo_msg_register_invalid", reason.ToString()));
    }

    /// <summary>
    /// The exception message is shown as it is, after the language text.
    /// </summary>
    public static void SetPanelErrorOccuredInLoadingScreen(string msg)
    {
        Show(true, "ui_network_connectinfo_title_error", LanguageManager.GetEntry("ui_network_connectinfo_msg_error_loading") + "\n" + msg);
    }

    public static void SetPanelErrorOccuredFatal(string msg)
    {
        Show(true, "ui_network_connectinfo_title_fatal", LanguageManager.GetEntry("ui_network_connectinfo_msg_error_fatal") + "\n" + msg);
    }

    /// <summary>
    /// Without a UI (e.g. during the first load) the message only goes to the log.
    /// </summary>
    private static void Show(bool isError, string titleKey, string msg)
    {
        Log.Writeln(Log.NTWORK, "NetworkConnectInfo: " + msg);
        if (MainManager.UIManager == null || MainManager.UIManager.UINetworkConnectInfoPanelScript == null)
        {
            return;
        }
        MainManager.UIManager.UINetworkConnectInfoPanelScript.ReInit(isError, LanguageManager.GetEntry(titleKey), msg);
    }

    // -------------------------------------
    // Panel
    // -------------------------------------
    private void ReInit(bool isError, string title, string msg)
    {
        IsActive = true;
        IsError = isError;
        if (textTitle != null)
        {
            textTitle.text = title;
        }
        if (textMsg != null)
        {
            textMsg.text = msg;
        }
        if (uiButtonClose != null)
        {
            uiButtonClose.gameObject.SetActive(isError);
        }
        uiShiftHider.SetActive(true);
    }

    public void ButtonActionClose()
    {
        SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetNull()
    {
        IsActive = false;
        IsError = false;
        uiShiftHider.SetActive(false);
    }
}
