using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI panels in serialized fields, as MainManager holds the managers, so that code
/// reaches every panel through MainManager.UIManager. It switches between the main-menu UI and the
/// in-game UI, blocks input while a world loads, and closes or resets the panels around loading
/// and leaving a world.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum UIMODE { MAIN, GAME }

    /// <summary>
    /// A colour theme for the panel lines and backgrounds (see SetAllColors).
    /// </summary>
    [Serializable]
    public class ColorLines
    {
        public Color ColorLine = Color.white;
        public Color ColorPanel = Color.white;
    }

    // Anchored x and y of a panel, with its height in z.
    public static readonly Vector3 POSITION_ITEMCONTAINERMENU_NORMAL = new Vector3(-480f, 0f, 269f);
    public static readonly Vector3 POSITION_ITEMZONEMENU_NORMAL = new Vector3(-480f, 0f, 269f);
    public static readonly Vector3 POSITION_BUILDCOMPONENTPREMENU_NORMAL = new Vector3(-480f, 0f, 269f);
    public static readonly Vector3 POSITION_PLANTINFOMENU_NORMAL = new Vector3(-480f, 0f, 269f);
    public static readonly Vector3 POSITION_PLANTZONEMENU_OUT = new Vector3(-960f, 0f, 269f);
    public static readonly Vector3 POSITION_ITEM_MENU_CRAFT_INFO = new Vector3(-960f, 0f, 269f);

    #region LinkedPanels
    [SerializeField] public UIMainPanelScript UIMainPanelScript;
    [SerializeField] public UILoadingScreenPanelScript UILoadingScreenPanelScript;
    [SerializeField] public UITopMainPanelScript UITopMainPanelScript;
    [SerializeField] public UIMainActionMenusPanelScript UIMainActionMenusPanelScript;
    [SerializeField] public UINpcActionPanelScript UINpcActionPanelScript;
    /// <summary>
    /// The info panel of the creature the player has selected.
    /// </summary>
    [SerializeField] public UICreatureGEOverviewPanelScript UICreatureGEOverviewPanelScript;
    [SerializeField] public UIIconsOverviewPanel UIIconsOverviewPanel;
    [SerializeField] public UIItemInfoPanelScript UIItemInfoPanelScript;
    [SerializeField] public UIItemSelectionPanelScript UIItemSelectionPanelScript;
    [SerializeField] public UINpcSelectionPanelScript UINpcSelectionPanelScript;
    [SerializeField] public UITradeMainPanelScript UITradeMainPanelScript;
    [SerializeField] public UIQuestMainPanelScript UIQuestMainPanelScript;
    [SerializeField] public UIEventInfoPanelScript UIEventInfoPanelScript;
    [SerializeField] public UIPriorityStatsPanelScript UIPriorityStatsPanelScript;
    [SerializeField] public UINameChangePanelScript UINameChangePanelScript;
    [SerializeField] public UISurePanelScript UIIngameSurePanelScript;
    [SerializeField] public UIMainSurePanelScript UIMainSurePanelScript;
    [SerializeField] public UIIngameInfoMsgMenuPanelScript UIIngameInfoMsgMenuPanelScript;
    [SerializeField] public UIMainSavePatternPanelScript UIMainSavePatternPanelScript;
    [SerializeField] public UISavingInfoPanelScript UISavingInfoPanelScript;
    [SerializeField] public UITutorialPanelScript UITutorialPanelScript;
    [SerializeField] public UILogPanelScript UILogPanelScript;
    [SerializeField] public UINetworkConnectInfoPanelScript UINetworkConnectInfoPanelScript;
    [SerializeField] public UINetworkReadyInfoPanelScript UINetworkReadyInfoPanelScript;
    [SerializeField] public UICreatureFoodSleepPanelScript UICreatureFoodSleepPanelScript;
    [SerializeField] public UICreatureSESettingsPanelScript UICreatureSESettingsPanelScript;
    [SerializeField] public UIMPControlPanelScript UIMPControlPanelScript;
    [SerializeField] public UICreatureCSActionsPanelScript UICreatureCSActionsPanelScript;
    #endregion

    [SerializeField] private GameObject goMainUI = null;
    [SerializeField] private GameObject goGameUI = null;
    /// <summary>
    /// Full-screen raycast blocker shown while a world is created, loaded or left.
    /// </summary>
    [SerializeField] private GameObject goBlockUI = null;
    /// <summary>
    /// Debug panels, shown only with the console command "enable debug true".
    /// </summary>
    [SerializeField] private List<GameObject> goDebugPanels = new List<GameObject>();

    [SerializeField] public ColorLines ColorLinesNormal = new ColorLines();
    [SerializeField] public ColorLines ColorLinesDark = new ColorLines();
    [SerializeField] private List<Image> imagesLines = new List<Image>();
    [SerializeField] private List<Image> imagesPanels = new List<Image>();

    public UIMODE CurrentUIMode = UIMODE.MAIN;
    public ColorLines CurrentColorLines;
    public bool IsUIBlocked;
    public bool IsDebug;

    // -------------------------------------
    // Init
    // -------------------------------------
    /// <summary>
    /// Runs once during the main load, after the item database (the log panel is set up before).
    /// </summary>
    public void Init()
    {
        UIMainPanelScript.Init();
        UITopMainPanelScript.Init();
        UIMainActionMenusPanelScript.Init();
        UICreatureGEOverviewPanelScript.Init();
        UICreatureGEOverviewPanelScript.gameObject.SetActive(false);
        UIItemInfoPanelScript.Init();
        UIItemSelectionPanelScript.Init();
        UINpcSelectionPanelScript.Init();
        UITradeMainPanelScript.Init();
        UIEventInfoPanelScript.Init();
        UIMainSavePatternPanelScript.Init();
        UICreatureSESettingsPanelScript.Init();
        UIMPControlPanelScript.Init();
        UICreatureCSActionsPanelScript.Init();

        RGS(false);
        BlockUI(false);
        ResetToStart();
    }

    /// <summary>
    /// Runs at the very end of the main load, when every manager is ready: the main menu is shown.
    /// </summary>
    public void InitAfter()
    {
        SetUIMode(UIMODE.MAIN);
        UIMainPanelScript.SetMainMenuMode(UIMainPanelScript.MAIN_MENU_MODE.MAIN_MENU);
        ResetLanguages();
    }

    /// <summary>
    /// Looks every language text under the UI up again, e.g. after the language files were
    /// reloaded.
    /// </summary>
    public void ResetLanguages()
    {
        foreach (UILanguageText text in GetComponentsInChildren<UILanguageText>(true))
        {
            text.ResetLanguage();
        }
    }

    // -------------------------------------
    // Modes
    // -------------------------------------
    public void SetUIMode(UIMODE mode)
    {
        CurrentUIMode = mode;
        if (goMainUI != null)
        {
            goMainUI.SetActive(mode == UIMODE.MAIN);
        }
        if (goGameUI != null)
        {
            goGameUI.SetActive(mode == UIMODE.GAME);
        }
    }

    public void BlockUI(bool isBlocked)
    {
        IsUIBlocked = isBlocked;
        if (goBlockUI != null)
        {
            goBlockUI.SetActive(isBlocked);
        }
    }

    /// <summary>
    /// Shows or hides the debug panels.
    /// </summary>
    public void RGS(bool isDebug)
    {
        IsDebug = isDebug;
        foreach (GameObject go in goDebugPanels)
        {
            if (go != null)
            {
                go.SetActive(isDebug);
            }
        }
    }

    public void SetAllColors(ColorLines colorLines)
    {
        if (colorLines == null)
        {
            return;
        }
        CurrentColorLines = colorLines;
        foreach (Image image in imagesLines)
        {
            if (image != null)
            {
                image.color = colorLines.ColorLine;
            }
        }
        foreach (Image image in imagesPanels)
        {
            if (image != null)
            {
                image.color = colorLines.ColorPanel;
            }
        }
    }

    // -------------------------------------
    // Reset
    // -------------------------------------
    /// <summary>
    /// Before a world is created or loaded: every in-game menu and dialog is closed, so nothing of
    /// an earlier world stays open.
    /// </summary>
    public void ResetToStart()
    {
        CloseIngamePanels();
        UIMainActionMenusPanelScript.SetAllButtonsSelectedFalse();
    }

    /// <summary>
    /// After the saved world was read: menus opened while loading are closed again.
    /// </summary>
    public void ResetAfterLoadGame()
    {
        CloseIngamePanels();
    }

    /// <summary>
    /// When play starts in a created or loaded world: the game UI is shown with all menus closed
    /// and the colonist bar up to date.
    /// </summary>
    public void ResetAfterGameStarted()
    {
        SetUIMode(UIMODE.GAME);
        CloseIngamePanels();
        UIMainActionMenusPanelScript.SetAllButtonsSelectedFalse();
        UITopMainPanelScript.UpdateTopNpcsInfoSlot();
        UITopMainPanelScript.UITopStatisticsWorldPanelScript.ReInitButtonsOnNewGame();
    }

    /// <summary>
    /// When the world is destroyed: the panels drop what they showed of it.
    /// </summary>
    public void DestroyAll()
    {
        CloseIngamePanels();
        UITopMainPanelScript.ButtonActionCloseAll();
        UIMainActionMenusPanelScript.SetAllButtonsSelectedFalse();
    }

    private void CloseIngamePanels()
    {
        UIItemInfoPanelScript.SetNull();
        UIItemSelectionPanelScript.SetNull();
        UINpcSelectionPanelScript.SetNull();
        UINameChangePanelScript.SetNull();
        UIIngameSurePanelScript.SetNull();
        UITradeMainPanelScript.SetNull();
        UIQuestMainPanelScript.SetNull();
        UIEventInfoPanelScript.SetNull();
        UIMainSavePatternPanelScript.SetNull();
        UITutorialPanelScript.SetNull();
    }
}
