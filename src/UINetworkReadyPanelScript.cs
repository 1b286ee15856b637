using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The "ready" part of the lobby, new-game and load menus: a line per player with their ready
/// state and this player's ready button. ReadyType tells which ready state the menu is for. In a
/// single-player game the button toggles the host's own flag in the load manager; in a network
/// game it asks the host to change this client's state. The host starts the game once all are
/// ready.
/// </summary>
public class UINetworkReadyPanelScript : MonoBehaviour
{
    [SerializeField] public UIMainSelectButtonPanelScript uiSelectButtonReady = null;
    [SerializeField] private List<TextMeshProUGUI> textsPlayers = new List<TextMeshProUGUI>();
    [SerializeField] private NTClient.STATUS_READY ReadyType = NTClient.STATUS_READY.READY_NETWORK;

    public void Init()
    {
        UpdateFromNTClients();
        UpdatePanelEnabled();
    }

    /// <summary>
    /// Redraws the player lines and the button from the players' ready states.
    /// </summary>
    public void UpdateFromNTClients()
    {
        int i = 0;
        if (!NTSettings.IsSinglePlayer() && MainManager.NetworkMainManager.NetworkMainClient != null)
        {
            foreach (KeyValuePair<int, NTClient> kvp in MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients)
            {
                if (i >= textsPlayers.Count)
                {
                    break;
                }
                bool isReady = kvp.Value.StatusReady == ReadyType;
                textsPlayers[i].enabled = true;
                textsPlayers[i].text = kvp.Value.Name + ": " + LanguageManager.GetEntry(isReady ? "ui_general_ready_title" : "ui_general_notready_title");
                i++;
            }
        }
        for (; i < textsPlayers.Count; i++)
        {
            textsPlayers[i].enabled = false;
        }

        if (uiSelectButtonReady != null)
        {
            uiSelectButtonReady.SetSelected(IsMainReady());
        }
    }

    /// <summary>
    /// Loading needs a chosen save file on the host; clients can always mark themselves ready.
    /// </summary>
    public void UpdatePanelEnabled()
    {
        if (uiSelectButtonReady == null)
        {
            return;
        }
        bool isEnabled = true;
        if (ReadyType == NTClient.STATUS_READY.READY_LOAD && !NTSettings.IsClient())
        {
            isEnabled = SaveAndLoadManager.CurrentSaveFileInfo != null;
        }
        uiSelectButtonReady.SetEnabled(isEnabled);
    }

    public void ButtonActionReady()
    {
        if (NTSettings.IsSinglePlayer())
        {
            if (ReadyType == NTClient.STATUS_READY.READY_CREATE)
            {
                MainManager.NetworkMainManager.NetworkMainLoadManager.ChangeReadyCreateSinglePlayer();
            }
            else if (ReadyType == NTClient.STATUS_READY.READY_LOAD)
            {
                MainManager.NetworkMainManager.NetworkMainLoadManager.ChangeReadyLoadSinglePlayer();
            }
        }
        else
        {
            NTClient main = MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient;
            if (main == null || main.StatusReadyChangeWaiting)
            {
                return;
            }
            main.StatusReadyChangeWaiting = true;
            MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToHost(new NTMC_NTClientStatusReadyChange
            {
                StatusReady = main.StatusReady == ReadyType ? NTClient.STATUS_READY.NULL : ReadyType,
            });
        }
        UpdateFromNTClients();
        AudioKeys.Play("aui_ui_click00");
    }

    private bool IsMainReady()
    {
        if (NTSettings.IsSinglePlayer())
        {
            switch (ReadyType)
            {
                case NTClient.STATUS_READY.READY_CREATE: return MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyCreate;
                case NTClient.STATUS_READY.READY_LOAD: return MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyLoad;
                default: return false;
            }
        }
        if (MainManager.NetworkMainManager.NetworkMainClient == null)
        {
            return false;
        }
        NTClient main = MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient;
        return main != null && main.StatusReady == ReadyType;
    }
}
