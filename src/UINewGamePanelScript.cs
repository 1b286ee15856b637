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
    /// The colony name typed on the page; it is given to the colony when the world starts.
    /// </summary>
    public string ColonyName = string.Empty;

    /// <summary>
    /// The pages open for a new world: the scenario presets are applied, the start marks are set
    /// and the difficulty shown applies.
    /// </summary>
    public void ReInit()
    {
        UINewGameScenarioPanelScript.ReInit();
        UINewGameScenarioPanelScript.SelectColonists(UINewGameScenarioPanelScript.CurrentIndexColonists);
        UINewGameScenarioPanelScript.SelectItems(UINewGameScenarioPanelScript.CurrentIndexItems);
        UINewGameScenarioPanelScript.SelectTechnologies(UINewGameScenarioPanelScript.CurrentIndexTechnologies);
        UINewGameWorldPanelScript.UINewGameWorldTerrainMapPanelScript.ReInitNewGame();
        ColonyName = string.Empty;
        ButtonActionDifficulty((int)AIDifficultyManager.CURRRENT_DIFFICULTY);
        ButtonActionPeaceDays(AIDifficultyManager.CURRENT_PEACETIME_DAYS);
    }

    public void ButtonActionPeaceDays(int days)
    {
        AIDifficultyManager.ResetPeaceTimeDays(days);
        MainManager.NetworkMainManager.NetworkMainLoadManager.TriggerNewGameUpdate();
        SetText(textPeaceDays, AIDifficultyManager.CURRENT_PEACETIME_DAYS.ToString());
    }

    /// <summary>
    /// 0 easy, 1 normal, 2 hard, 3 a colony; sent with the start position to the other players.
    /// </summary>
    public void ButtonActionDifficulty(int value)
    {
        AIDifficultyManager.SetDifficultyNewGameMenu(value);
        MainManager.NetworkMainManager.NetworkMainLoadManager.TriggerNewGameUpdate();
        SetText(textDifficulty, AIDifficultyManager.CURRRENT_DIFFICULTY.ToString());
    }

    public void InputFieldActionColonyName(string colonyName)
    {
        ColonyName = colonyName.Length > Settings.MAXCHARLIMIT_COLONYNAME ? colonyName.Substring(0, Settings.MAXCHARLIMIT_COLONYNAME) : colonyName;
    }

    public void ButtonActionColonistCount(int value)
    {
        NpcMainManager.ChangeCounStartAndReInit(value);
    }

    public void ButtonActionAddStartItem()
    {
        NpcMainManager.AddNewItemUnit();
    }

    /// <summary>
    /// Ready only with colonists and start items within their budgets.
    /// </summary>
    public void ButtonActionReady()
    {
        if (NpcMainManager.IsAllStartSkillsValid() && NpcMainManager.IsStartItemsValid())
        {
            UINewGameReadyPanelScript.ButtonActionReady();
        }
    }

    private static void SetText(TextMeshProUGUI text, string value)
    {
        if (text != null)
        {
            text.text = value;
        }
    }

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
        if (NTSettings.IsClient())
        {
            AIDifficultyManager.SetDifficultyNewGameMenu(Difficulty);
        }
        SetText(textDifficulty, ((AIDifficultyManager.DIFFICULTY)Difficulty).ToString());
        SetText(textTechSpeed, TechSpeed.ToString());
        SetText(textPeaceDays, PeaceDays.ToString());
    }
}
