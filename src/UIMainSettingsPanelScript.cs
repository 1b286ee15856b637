/*
 * Runs the main settings panel: a language dropdown, a two-value UI colour layout, a jump to the
 * in-game settings menu, and a demo mode toggle with its own confirmation panel. Language and
 * layout changes apply at once and are written through ItemLoader.SaveInitFile. Switching demo
 * mode saves the flipped setting and then quits the application. Showing the panel goes through
 * SetActive, which also refreshes the in-game button and opens the top settings panel.
 */
using UnityEngine;

public class UIMainSettingsPanelScript : MonoBehaviour
{
    [SerializeField] public UIShiftHider uiShiftHider = null;
    [SerializeField] private UIDropDownPanelScript DropDownLanguage = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiMainSelectButtonIngameSettings = null;
    [SerializeField] private GameObject gameObjectDemoMode = null;

    [SerializeField] public GameObject goDemoModePanel = null;
    [SerializeField] public UIMainSelectButtonPanelScript uiButtonDemoModeState = null;
    [SerializeField] public UIMainSelectButtonPanelScript uiButtonDemoModeSwitch = null;

    // -------------------------------------
    // Init / ReInit
    // -------------------------------------
    public void Init()
    {
        // The dropdown first gets its callback, then the saved layout and demo labels are applied.
        // The dropdown value is set last without firing the action, so start-up doesn't save the
        // file or reload languages again.
        DropDownLanguage.Init(MakeDropDownLanguageAction);
        // The theme kept in init.json (Settings.UI_LAYOUT); value 1 selects ColorLinesDark.
        MakeDropDownActionUILayout(Settings.UI_LAYOUT); //Dark by default
        InitDemoMode();
        DropDownLanguage.SetValueWithoutAction((int)LanguageManager.CurrentLanguageType);
        gameObjectDemoMode.SetActive(false);
    }

    private void MakeDropDownActionUILayout(int ddValue)
    {
        // Values other than 0 and 1 change no colours and log nothing.
        switch(ddValue)
        {
            case 0: MainManager.UIManager.SetAllColors(MainManager.UIManager.ColorLinesNormal);
                Log.Writeln(Log.INFO, "UILayout settet to: Normal"); break;
            case 1: MainManager.UIManager.SetAllColors(MainManager.UIManager.ColorLinesDark);
                Log.Writeln(Log.INFO, "UILayout settet to: Dark");break;
        }
    }


    private void MakeDropDownLanguageAction(int ddValue)
    {
        // Dropdown index maps in fixed order: 0 EN, 1 DE, 2 SC, 3 RU, 4 FR, 5 SP, 6 JP. An index
        // outside 0-6 keeps the current language but still saves and reloads.
        switch(ddValue)
        {
            case 0: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.EN; break;
            case 1: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.DE; break;
            case 2: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.SC; break;
            case 3: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.RU; break;
            case 4: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.FR; break;
            case 5: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.SP; break;
            case 6: LanguageManager.CurrentLanguageType = LanguageManager.LANGUAGE_TYPE.JP; break;
        }
        ItemLoader.SaveInitFile();
        LanguageManager.ReloadAll();
        // The demo labels are set as plain text from LanguageManager.GetEntry, not by key, so they
        // must be fetched again after ReloadAll.
        InitDemoMode();
        Log.Writeln(Log.INFO, "Language set to: " + LanguageManager.CurrentLanguageType);
        AudioKeys.Play("aui_ui_checkbox00");
    }

    // -------------------------------------
    // Actions
    // -------------------------------------
    public void ButtonActionExit()
    {
        MainManager.UIManager.UIMainPanelScript.ExitAllPanels();
        AudioKeys.Play("aui_ui_click00");
    }
        
    public void SetActive(bool isActive)
    {
        // The in-game button is refreshed on both show and hide, so it follows
        // NTSettings.IS_SCENE_LOADED at that moment.
        ResetInGameButton();
        uiShiftHider.SetActive(isActive);
        if(isActive)
        {
            // Only when showing: InitAtIngameParent(false) is called before the top settings panel
            // is activated.
            MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.InitAtIngameParent(false);
            MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.SetActive(true);
        }
    }

    public void ResetInGameButton()
    {
        uiMainSelectButtonIngameSettings.SetEnabled(NTSettings.IS_SCENE_LOADED);
    }

    /// <summary>
    /// Hooked to the UI layout buttons in the scene with their value (0 Normal, 1 Dark); saved right
    /// away like the language.
    /// </summary>
    public void ButtonActionUILayout(int ddValue)
    {
        // The value is stored before SaveInitFile, so the file holds it. Values other than 0 and 1
        // are still stored even though no colours change.
        Settings.UI_LAYOUT = ddValue;
        MakeDropDownActionUILayout(ddValue);
        ItemLoader.SaveInitFile();
        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionIngameMenu()
    {
        MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.JumpToIngameMenu();
        AudioKeys.Play("aui_ui_click00");
    }

    private void InitDemoMode()
    {
        uiButtonDemoModeState.SetText(LanguageManager.GetEntry(Settings.IS_DEMOMODE ? "ui_demomodeswitch_msg_enabled" : "ui_demomodeswitch_msg_disabled"));
        uiButtonDemoModeSwitch.SetText(LanguageManager.GetEntry(Settings.IS_DEMOMODE ? "ui_demomodeswitch_msg_button_disable" : "ui_demomodeswitch_msg_button_enable"));
    }

    public void ButtonActionDemoModeState()
    {
        goDemoModePanel.gameObject.SetActive(true);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionDemoModeSwitch()
    {
        // Order: flip the flag, save, close the confirmation panel, then quit. Saving comes before
        // Application.Quit so the new flag is written first. In the Unity editor Application.Quit
        // does nothing, so only the panel closes there.
        Settings.SET_DEMO(!Settings.IS_DEMOMODE);
        ItemLoader.SaveInitFile();
        goDemoModePanel.gameObject.SetActive(false);
        Application.Quit();
    }

    public void ButtonActionDemoModeClose()
    {
        goDemoModePanel.gameObject.SetActive(false);
        AudioKeys.Play("aui_ui_click00");
    }
}
