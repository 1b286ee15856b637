using UnityEngine;

/// <summary>
/// The main menu: its buttons open the network lobby for a new or a loaded game, the save/load
/// panel and the settings. MainMenuMode tells the sub-panels what the menu is open for; the same
/// save/load panel serves loading from the main menu and saving during a game.
/// </summary>
public class UIMainPanelScript : MonoBehaviour
{
    public enum MAIN_MENU_MODE { MAIN_MENU, NEW_GAME, LOAD_GAME, SAVE_GAME }

    [SerializeField] public UINetworkPanelScript UINetworkPanelScript;
    [SerializeField] public UINewGamePanelScript UINewGamePanelScript;
    [SerializeField] public UISaveLoadPanelScript UISaveLoadPanelScript;
    [SerializeField] public UIMainSettingsPanelScript UIMainSettingsPanelScript;

    /// <summary>
    /// The main buttons and the menu background; hidden while a game runs.
    /// </summary>
    [SerializeField] private GameObject goMainMenu = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonNewGame = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonLoadGame = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSettings = null;

    public MAIN_MENU_MODE MainMenuMode = MAIN_MENU_MODE.MAIN_MENU;
    public bool IsInGame = false;

    // -------------------------------------
    // Init / Modes
    // -------------------------------------
    public void Init()
    {
        gameObject.SetActive(true);
        UISaveLoadPanelScript.Init();
        UIMainSettingsPanelScript.Init();
        SetMain();
        ExitAllPanels();
    }

    /// <summary>
    /// Opens the sub-panel of mode and closes the others; MAIN_MENU closes them all. While the
    /// players of a network game are gathered, the network panel stands for the mode's panel.
    /// </summary>
    public void SetMainMenuMode(MAIN_MENU_MODE mode)
    {
        MainMenuMode = mode;
        bool isGathering = mode != MAIN_MENU_MODE.MAIN_MENU && NTSettings.IS_IN_CONNECTING_MENU && !NTSettings.IsSinglePlayer();

        UIMainSettingsPanelScript.SetActive(false);
        UINetworkPanelScript.gameObject.SetActive(isGathering);
        if (isGathering)
        {
            UINetworkPanelScript.ReInit();
        }
        UINewGamePanelScript.gameObject.SetActive(mode == MAIN_MENU_MODE.NEW_GAME && !isGathering);
        bool isSaveLoad = (mode == MAIN_MENU_MODE.LOAD_GAME || mode == MAIN_MENU_MODE.SAVE_GAME) && !isGathering;
        UISaveLoadPanelScript.SetActive(isSaveLoad);
        if (isSaveLoad)
        {
            UISaveLoadPanelScript.ReInitFromMode(mode);
        }

        ResetButtons();
    }

    /// <summary>
    /// Back to the plain main menu (or, in a game, back to the game with every menu closed).
    /// </summary>
    public void ExitAllPanels()
    {
        NTSettings.IS_IN_CONNECTING_MENU = false;
        SetMainMenuMode(MAIN_MENU_MODE.MAIN_MENU);
        if (IsInGame)
        {
            MainManager.UIManager.SetUIMode(UIManager.UIMODE.GAME);
        }
    }

    /// <summary>
    /// Leaving the load menu of a network game leaves its lobby too, so the other players are not
    /// left waiting; a single-player game only closes the panels.
    /// </summary>
    public void ExitAllPanelsNetworkQuestion()
    {
        if (!NTSettings.IsSinglePlayer() && !IsInGame)
        {
            STNetworkManager.DisconnectLobby(true);
        }
        ExitAllPanels();
    }

    /// <summary>
    /// A game that failed to load goes back to the main menu: the menu is shown again before the
    /// world is torn down.
    /// </summary>
    public void ForceExitGameFromMainManu()
    {
        SetMain();
        ExitAllPanels();
    }

    /// <summary>
    /// All players of the lobby are there: the new-game settings open.
    /// </summary>
    public void ReInitNewGame()
    {
        SetMainMenuMode(MAIN_MENU_MODE.NEW_GAME);
        UINewGamePanelScript.ReInit();
    }

    /// <summary>
    /// All players of the lobby are there: the save files to load from open.
    /// </summary>
    public void ReInitLoadGame()
    {
        SetMainMenuMode(MAIN_MENU_MODE.LOAD_GAME);
    }

    /// <summary>
    /// A game runs: the main buttons and background are hidden; the menu is used for saving only.
    /// </summary>
    public void SetGame()
    {
        IsInGame = true;
        if (goMainMenu != null)
        {
            goMainMenu.SetActive(false);
        }
        ResetButtons();
    }

    public void SetMain()
    {
        IsInGame = false;
        if (goMainMenu != null)
        {
            goMainMenu.SetActive(true);
        }
        ResetButtons();
    }

    private void ResetButtons()
    {
        if (uiButtonNewGame != null)
        {
            uiButtonNewGame.SetSelected(MainMenuMode == MAIN_MENU_MODE.NEW_GAME);
            uiButtonNewGame.SetEnabled(!IsInGame);
        }
        if (uiButtonLoadGame != null)
        {
            uiButtonLoadGame.SetSelected(MainMenuMode == MAIN_MENU_MODE.LOAD_GAME);
            uiButtonLoadGame.SetEnabled(!IsInGame);
        }
        if (uiButtonSettings != null)
        {
            uiButtonSettings.SetSelected(false);
        }
    }

    // -------------------------------------
    // UIButtons
    // -------------------------------------
    /// <summary>
    /// New and loaded games first gather their players in the network panel; when it is done the
    /// network code calls ReInitNewGame or ReInitLoadGame.
    /// </summary>
    public void ButtonActionNewGame()
    {
        OpenNetworkPanel(NTSettings.MENU_MODE.NEW_GAME);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionLoadGame()
    {
        OpenNetworkPanel(NTSettings.MENU_MODE.LOAD_GAME);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionSettings()
    {
        ExitAllPanels();
        UIMainSettingsPanelScript.SetActive(true);
        if (uiButtonSettings != null)
        {
            uiButtonSettings.SetSelected(true);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionQuit()
    {
        AudioKeys.Play("aui_ui_click00");
        Application.Quit();
    }

    private void OpenNetworkPanel(NTSettings.MENU_MODE menuMode)
    {
        ExitAllPanels();
        NTSettings.MenuMode = menuMode;
        NTSettings.IS_IN_CONNECTING_MENU = true;
        UINetworkPanelScript.gameObject.SetActive(true);
        UINetworkPanelScript.ReInit();
    }
}
