using TMPro;
using UnityEngine;

/// <summary>
/// The in-game top bar and the panels it opens: the actions bar, the colonists' work overview,
/// the info shown after a world was loaded, the tutorial, diplomacy, research, world statistics and settings. Only one
/// of the opened panels is up at a time; ButtonActionCloseAll closes them all.
/// </summary>
public class UITopMainPanelScript : MonoBehaviour
{
    [SerializeField] public UITopActionsPanelScript UITopActionsPanelScript;
    [SerializeField] public UITopWorkPanelScript UITopWorkPanelScript;
    [SerializeField] public UITopAfterLoadInfoPanelScript UITopAfterLoadInfoPanelScript;
    [SerializeField] public UITopTutorialPanelScript UITopTutorialPanelScript;
    [SerializeField] public UITopDiplomacyPanelScript UITopDiplomacyPanelScript;
    [SerializeField] public UITopSciencePanelScript UITopSciencePanelScript;
    [SerializeField] public UITopStatisticsWorldPanelScript UITopStatisticsWorldPanelScript;
    [SerializeField] public UITopSettingsPanelScript UITopSettingsPanelScript;

    /// <summary>
    /// Number of the main player's colonists, shown in the top bar.
    /// </summary>
    [SerializeField] private TextMeshProUGUI textNpcsCount = null;

    public void Init()
    {
        UITopWorkPanelScript.Init();
        UITopAfterLoadInfoPanelScript.Init();
        UITopTutorialPanelScript.Init();
        UITopStatisticsWorldPanelScript.Init();
        ButtonActionCloseAll();
    }

    /// <summary>
    /// A new world starts with the tutorial open.
    /// </summary>
    public void ActivateTutorialPanelOnStart()
    {
        ButtonActionCloseAll();
        UITopTutorialPanelScript.SetFirstPage();
        UITopTutorialPanelScript.SetActive(true);
    }

    /// <summary>
    /// After the main player's colonists changed: the count in the top bar and the height of the
    /// work overview follow.
    /// </summary>
    public void UpdateTopNpcsInfoSlot()
    {
        if (textNpcsCount != null)
        {
            textNpcsCount.text = NpcManager.NpcsMainPlayer.Count.ToString();
        }
        UITopWorkPanelScript.RecalculateScrollRectContentHeight();
    }

    /// <summary>
    /// The top bar's statistics button: the world statistics open (the other panels close), or
    /// close when they are open.
    /// </summary>
    public void ButtonActionStatistics()
    {
        bool isOpen = UITopStatisticsWorldPanelScript.gameObject.activeSelf;
        ButtonActionCloseAll();
        if (!isOpen)
        {
            UITopStatisticsWorldPanelScript.gameObject.SetActive(true);
            UITopStatisticsWorldPanelScript.UpdatePanel();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// The top bar's tutorial button: the tutorial opens (the other panels close), or closes when
    /// it is open.
    /// </summary>
    public void ButtonActionTutorial()
    {
        bool isOpen = UITopTutorialPanelScript.IS_ACTIVE;
        ButtonActionCloseAll();
        if (!isOpen)
        {
            UITopTutorialPanelScript.SetActive(true);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// The top bar's diplomacy button: every player with the main player's relation to him opens
    /// (the other panels close), or closes when it is open.
    /// </summary>
    public void ButtonActionDiplomacy()
    {
        bool isOpen = UITopDiplomacyPanelScript.uiShiftHider.IS_ACTIVE;
        ButtonActionCloseAll();
        if (!isOpen)
        {
            UITopDiplomacyPanelScript.SetActive(true);
            UITopDiplomacyPanelScript.ReInit();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// The top bar's research button: the fields of the technology panels open (the other panels
    /// close), or close when they are open.
    /// </summary>
    public void ButtonActionScience()
    {
        bool isOpen = UITopSciencePanelScript.uiShiftHider.IS_ACTIVE;
        ButtonActionCloseAll();
        if (!isOpen)
        {
            UITopSciencePanelScript.SetActive(true);
            UITopSciencePanelScript.ReInit();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// While the world statistics are open they follow the game.
    /// </summary>
    private void Update()
    {
        if (UITopStatisticsWorldPanelScript.gameObject.activeSelf)
        {
            UITopStatisticsWorldPanelScript.UpdatePanel();
        }
    }

    /// <summary>
    /// Closes every panel opened from the top bar (the close buttons of those panels come here).
    /// </summary>
    public void ButtonActionCloseAll()
    {
        UITopTutorialPanelScript.SetActive(false);
        UITopDiplomacyPanelScript.SetActive(false);
        UITopSciencePanelScript.SetActive(false);
        UITopStatisticsWorldPanelScript.gameObject.SetActive(false);
        UITopSettingsPanelScript.SetActive(false);
        UITopWorkPanelScript.SetModeNull();
    }
}
