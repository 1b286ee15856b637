using TMPro;
using UnityEngine;

/// <summary>
/// Steam part of the network panel: the state of the Steam lobby connection (offline, waiting,
/// connected) and the list of friends to invite, which only makes sense while connected.
/// </summary>
public class UINetworkSteamPanelScript : MonoBehaviour
{
    [SerializeField] public UINetworkSteamInvitePanelScript UINetworkSteamInvitePanelScript;
    [SerializeField] private TextMeshProUGUI textConnectionState = null;

    /// <summary>
    /// Shows the current connection state; called whenever it changes.
    /// </summary>
    public void ReInit()
    {
        STNetworkManager.CONNECTION_STATE state = STNetworkManager.ConnectionState;
        if (textConnectionState != null)
        {
            textConnectionState.text = LanguageManager.GetEntry("ui_network_steam_state_" + state.ToString().ToLower());
        }
        UINetworkSteamInvitePanelScript.gameObject.SetActive(state == STNetworkManager.CONNECTION_STATE.CONNECTED);
    }

    /// <summary>
    /// Opens a Steam lobby for the game the panel gathers players for; this machine hosts it.
    /// </summary>
    public void ButtonActionCreateLobby()
    {
        if (STNetworkManager.ConnectionState != STNetworkManager.CONNECTION_STATE.OFFLINE)
        {
            return;
        }
        STNetworkManager.CreateLobby();
        AudioKeys.Play("aui_ui_click00");
    }
}
