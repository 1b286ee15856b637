using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial screen; it has no setup of its own. It shows one page of a tutorial section at a time
/// (texts from the language, the section's key with _title and with _ and the page number), and
/// the player pages through the listed sections. A section whose last page was shown is read.
/// </summary>
public class UITopTutorialPanelScript : UIShiftOutObject {
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textPage = null;
    [SerializeField] private TextMeshProUGUI textPageNumber = null;
    [SerializeField] private TextMeshProUGUI textRead = null;

    private TutorialManager.TutorialSection currentSection;
    private int currentPageIndex;

    public void Init()
    {

    }

    /// <summary>
    /// Opening shows the current page (the first listed section's first page when none was shown).
    /// </summary>
    public override void SetActive(bool isActive)
    {
        base.SetActive(isActive);
        if (isActive)
        {
            if (currentSection == null)
            {
                currentSection = TutorialManager.GetVisibleTutorialSection(null, 0);
                currentPageIndex = 0;
            }
            ShowPage();
        }
    }

    /// <summary>
    /// At the start of a game the tutorial opens on its first page.
    /// </summary>
    public void SetFirstPage()
    {
        currentSection = null;
        currentPageIndex = 0;
    }

    /// <summary>
    /// A section just triggered: the tutorial opens on its first page.
    /// </summary>
    public void ShowSection(TutorialManager.TutorialSection tutorialSection)
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
        currentSection = tutorialSection;
        currentPageIndex = 0;
        SetActive(true);
    }

    public void ButtonActionNextPage()
    {
        if (currentSection == null)
        {
            return;
        }
        if (currentPageIndex < currentSection.Pages - 1)
        {
            currentPageIndex++;
        }
        else
        {
            TutorialManager.TutorialSection next = currentSection.IsAllowNextSection ? TutorialManager.GetVisibleTutorialSection(currentSection, 1) : null;
            if (next == null)
            {
                return;
            }
            currentSection = next;
            currentPageIndex = 0;
        }
        ShowPage();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionPrevPage()
    {
        if (currentSection == null)
        {
            return;
        }
        if (currentPageIndex > 0)
        {
            currentPageIndex--;
        }
        else
        {
            TutorialManager.TutorialSection prev = currentSection.IsAllowPrevSection ? TutorialManager.GetVisibleTutorialSection(currentSection, -1) : null;
            if (prev == null)
            {
                return;
            }
            currentSection = prev;
            currentPageIndex = Mathf.Max(prev.Pages - 1, 0);
        }
        ShowPage();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Shows whether the section was read before this page; its last page marks it read.
    /// </summary>
    private void ShowPage()
    {
        if (currentSection == null)
        {
            textTitle.text = string.Empty;
            textPage.text = string.Empty;
            textPageNumber.text = string.Empty;
            textRead.text = string.Empty;
            return;
        }
        textTitle.text = LanguageManager.GetEntry(currentSection.Key + "_title");
        textPage.text = LanguageManager.GetEntry(currentSection.Key + "_" + currentPageIndex);
        textPageNumber.text = (currentPageIndex + 1) + " / " + currentSection.Pages;
        textRead.text = LanguageManager.GetEntry(TutorialManager.IsSectionRead(currentSection) ? "ui_tutorial_read" : "ui_tutorial_new");
        if (currentPageIndex >= currentSection.Pages - 1)
        {
            TutorialManager.SetSectionRead(currentSection);
        }
    }

    /// <summary>
    /// Closes every top panel, not just this one.
    /// </summary>
    public void ButtonActionClose()
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
    }
}
