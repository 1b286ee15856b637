using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Main-menu panel of a network game: opened for hosting or joining (NTSettings.MenuMode), it lists
/// the connected players and holds their ready panel and the Steam lobby part.
/// </summary>
public class UINetworkPanelScript : MonoBehaviour
{
    [SerializeField] public UINetworkReadyPanelScript UINetworkReadyPanelScript;
    [SerializeField] public UINetworkSteamPanelScript UINetworkSteamPanelScript;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    /// <summary>
    /// One line per player slot.
    /// </summary>
    [SerializeField] private List<TextMeshProUGUI> textsClients = new List<TextMeshProUGUI>();

    /// <summary>
    /// Fills the panel for the current menu mode and connection.
    /// </summary>
    public void ReInit()
    {
        if (textTitle != null)
        {
            textTitle.text = LanguageManager.GetEntry("ui_network_title_" + NTSettings.MenuMode.ToString().ToLower());
        }
        ReInitNTClients();
        UINetworkSteamPanelScript.ReInit();
        UINetworkReadyPanelScript.Init();
    }

    /// <summary>
    /// Lists the names of the connected players; unused lines are hidden.
    /// </summary>
    public void ReInitNTClients()
    {
        int i = 0;
        if (!NTSettings.IsSinglePlayer() && MainManager.NetworkMainManager.NetworkMainClient != null)
        {
            foreach (KeyValuePair<int, NTClient> kvp in MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients)
            {
                if (i >= textsClients.Count)
                {
                    break;
                }
                textsClients[i].enabled = true;
                textsClients[i].text = kvp.Value.Name;
                i++;
            }
        }
        for (; i < textsClients.Count; i++)
        {
            textsClients[i].enabled = false;
            textsClients[i].text = string.Empty;
        }
    }
}
