using TMPro;
using UnityEngine;

/// <summary>
/// Main-menu panel for starting a new world: holds the pages (scenario, world map, start items,
/// start colonists) and the players' ready panel, and shows the start settings. In a network game a client gets the host's settings and every player's start
/// position through ResetStartValuesClient.
/// </summary>
public class UINewGamePanelScript : MonoBehaviour
{
    [SerializeField] public UINewGameScenarioPanelScript UINewGameScenarioPanelScript;
    [SerializeField] public UINewGameWorldPanelScript UINewGameWorldPanelScript;
    [SerializeField] public UINewGameItemsPanelScript UINewGameItemsPanelScript;
    [SerializeField] public UINewGameColonistsPanelScript UINewGameColonistsPanelScript;
    /// <summary>
    /// The players' ready states for creating the world (set to READY_CREATE in the editor).
    /// </summary>
    [SerializeField] public UINetworkReadyPanelScript UINewGameReadyPanelScript;
    [SerializeField] private TextMeshProUGUI textDifficulty = null;
    [SerializeField] private TextMeshProUGUI textTechSpeed = null;
    [SerializeField] private TextMeshProUGUI textPeaceDays = null;

    /// <summary>
    /// The host's settings as last received.
    /// </summary>
    public int Difficulty;
    public byte TechSpeed;
    public int PeaceDays;

    /// <summary>
    /// Takes a player's start settings: the map redraws the start positions (the new one is already
    /// stored on the player's client data), and the host's settings replace the shown ones (a client
    /// cannot change them).
    /// </summary>
    public void ResetStartValuesClient(NTS_NewGameStartPositionsUpdate nts)
    {
        UINewGameWorldPanelScript.ResetStartPositions();
        if (!nts.IsHost)
        {
            return;
        }
        Difficulty = nts.Difficulty;
        TechSpeed = nts.TechSpeed;
        PeaceDays = nts.PeaceDays;
        if (textDifficulty != null)
        {
            textDifficulty.text = Difficulty.ToString();
        }
        if (textTechSpeed != null)
        {
            textTechSpeed.text = TechSpeed.ToString();
        }
        if (textPeaceDays != null)
        {
            textPeaceDays.text = PeaceDays.ToString();
        }
    }
}
