using UnityEngine;

/// <summary>
/// The settings panel of the top bar. The same panel also serves the main menu's settings: it is
/// moved under the main menu's parent (InitAtIngameParent(false)) or the in-game parent
/// (InitAtIngameParent(true)) before it opens. It holds the general page and the in-game menu page.
/// </summary>
public class UITopSettingsPanelScript : UIShiftOutObject
{
    [SerializeField] public UITopSettingsGeneralPanelScript UITopSettingsGeneralPanelScript;
    [SerializeField] private Transform parentIngame = null;
    [SerializeField] private Transform parentMainMenu = null;
    [SerializeField] private GameObject goPageGeneral = null;
    [SerializeField] private GameObject goPageIngameMenu = null;

    public bool IsAtIngameParent;

    public void InitAtIngameParent(bool isIngame)
    {
        IsAtIngameParent = isIngame;
        Transform parent = isIngame ? parentIngame : parentMainMenu;
        if (parent != null)
        {
            transform.SetParent(parent, false);
        }
        SetPage(false);
        UITopSettingsGeneralPanelScript.UpdateDifficulty();
        UITopSettingsGeneralPanelScript.UpdatePeaceTime();
        UITopSettingsGeneralPanelScript.UpdateSettings();
    }

    /// <summary>
    /// Opens the in-game menu page (from the main menu's settings while a world is loaded).
    /// </summary>
    public void JumpToIngameMenu()
    {
        SetActive(true);
        SetPage(true);
    }

    /// <summary>
    /// The in-game menu's save button: the main menu's save page opens over the game.
    /// </summary>
    public void ButtonActionSaveGame()
    {
        SetActive(false);
        MainManager.UIManager.SetUIMode(UIManager.UIMODE.MAIN);
        MainManager.UIManager.UIMainPanelScript.SetMainMenuMode(UIMainPanelScript.MAIN_MENU_MODE.SAVE_GAME);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionQuickSave()
    {
        SaveAndLoadManager.SaveGameQuick();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Back to the main menu: the game is saved on exit first, then the world is left.
    /// </summary>
    public void ButtonActionExitToMainMenu()
    {
        SetActive(false);
        SaveAndLoadManager.SaveGameExit();
        MainManager.StartExitWorld();
        AudioKeys.Play("aui_ui_click00");
    }

    private void SetPage(bool isIngameMenu)
    {
        if (goPageGeneral != null)
        {
            goPageGeneral.SetActive(!isIngameMenu);
        }
        if (goPageIngameMenu != null)
        {
            goPageIngameMenu.SetActive(isIngameMenu);
        }
    }
}
