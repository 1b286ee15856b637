/*
 * One save-file slot in the save/load list. It shows the save's name, or "empty", and colors
 * itself by its enabled, hovered and selected state. ReInit binds a SaveFileInfo. SetEnabled,
 * SetSelected and the pointer enter and exit handlers each change one flag and then call
 * UpdateSelected, which picks the panel and text colors. Clicking an enabled slot selects the save
 * file through SaveAndLoadManager and copies its name into the save/load panel's input field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UISaveLoadSlotPanelScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image imagePanel;
    [SerializeField]
    private Color colorFactor;
    [SerializeField]
    private TextMeshProUGUI textTitla;

    /// <summary>
    /// Starts as true, so a new slot reacts to clicks and hover until SetEnabled(false) is called.
    /// </summary>
    private bool IsEnabled = true;
    public SaveFileInfo SaveInfo;
    private bool IsSelected;
    protected bool isPointerIn;

    public void ReInit(SaveFileInfo saveInfo)
    {
        SaveInfo = saveInfo;  

        // An empty slot gets its default color here. UpdateSelected returns at once for a null
        // save, so empty slots never take hover, selected or disabled colors.
        SetPanelColor();
        if (SaveInfo == null)
        {
            textTitla.color = MainManager.Constants.COLOR_TEXT_GENERAL_EMPTY;
            textTitla.text = "empty";
        }
        else
        {
            textTitla.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            textTitla.text = SaveInfo.SaveHead.Name;
        }
        UpdateSelected();
    }

    private void SetPanelColor()
    {
        if (SaveInfo == null)
        {
            imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_15;
        }
        else
        {

        }
        UpdateSelected();
    }

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        UpdateSelected();
    }

    public void SetSelected(bool isSelected)
    {
        IsSelected = isSelected;
        SetPanelColor();
        UpdateSelected();
    }

    public void UpdateSelected()
    {
        if (this.SaveInfo == null)
        {
            return;
        }

        // The order of checks is disabled, then hovered, then plain. In both enabled cases the
        // selected color wins. For example: selected and hovered gives PX_SELECTED, unselected and
        // hovered gives DEFAULT_50, and unselected and not hovered gives DEFAULT_40.
        if (!IsEnabled)
        {
            imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_15;

            if (textTitla != null)
            {
                textTitla.color = MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;
            }
        }
        else if (isPointerIn)
        {
            imagePanel.color = IsSelected ? MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED : MainManager.Constants.COLOR_PANEL_DEFAULT_50;
            if (textTitla != null)
            {
                textTitla.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            }
        }
        else
        {
            imagePanel.color = IsSelected ? MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED : MainManager.Constants.COLOR_PANEL_DEFAULT_40;
            if (textTitla != null)
            {
                textTitla.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            }
        }
    }

    public void ButtonActionSelect()
    {
        SaveAndLoadManager.SelectSaveFile(this.SaveInfo);
        // For an empty slot the input field is given null instead of a name.
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.SetInputFieldText(SaveInfo == null ? null : SaveInfo.SaveHead.Name);
        UpdateSelected();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Disabled slots ignore clicks here. ButtonActionSelect itself has no enabled check when it is
    /// called directly.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (IsEnabled)
        {
            this.ButtonActionSelect();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.isPointerIn = true;
        this.UpdateSelected();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.isPointerIn = false;
        this.UpdateSelected();
    }
}
