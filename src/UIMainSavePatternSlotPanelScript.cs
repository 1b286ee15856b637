/*
 * One row in the save pattern list, showing a pattern name or an "empty" placeholder and coloured
 * by its enabled, hover and selected state. Clicking it hands the row to the main save pattern
 * panel. That panel then makes it the only selected row and stores its name and pool position as
 * the current pattern.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMainSavePatternSlotPanelScript : UIButton
{
    [SerializeField] private Image imagePanel = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;

    public string Name;
    private bool IsSelected;

    public void ReInit(string name)
    {
        this.Name = name;
        // A null name gets the empty colours for both panel and text. A real name sets only the
        // text colour, leaving the panel colour to UpdateSelected.
        if(name == null) // Empty
        {
            imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_15;
            textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL_EMPTY;
            textTitle.text = "empty";
        }
        else
        {
            textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            textTitle.text = name;
        }
    }

    public void SetSelected(bool isSelected)
    {
        this.IsSelected = isSelected;
        UpdateSelected();
    }

    public override void UpdateSelected()
    {
        // Rows with no name keep the colours set in ReInit; hover and selection don't change them.
        if(Name == null) { return; }

        if(!IsEnabled)
        {
            imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_15;
            if(textTitle != null) { textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL_EMPTY; }
        }
        else if(isPointerIn)
        {
            // While hovered, a selected row keeps the selected colour and an unselected row uses
            // DEFAULT_50 instead of the idle DEFAULT_40.
            imagePanel.color = IsSelected ? MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED : MainManager.Constants.COLOR_PANEL_DEFAULT_50;
            if(textTitle != null) { textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL; }
        }
        else
        {
            imagePanel.color = IsSelected ? MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED : MainManager.Constants.COLOR_PANEL_DEFAULT_40;
            if(textTitle != null) { textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL; }
        }
    }

    // -------------------------------------
    // UIButtons
    // -------------------------------------
    public void ButtonActionSelect()
    {
        // ButtonActionSelectPattern resets every row and marks this one selected before this
        // repaint.
        MainManager.UIManager.UIMainSavePatternPanelScript.ButtonActionSelectPattern(this);
        UpdateSelected();
    }
}
