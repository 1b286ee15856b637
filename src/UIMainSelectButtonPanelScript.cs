/*
 * A general menu button that keeps a set of state flags and recomputes its panel and text colours
 * from them in UpdateSelected. The flags cover enabled, selected, red selected, disabled-selected,
 * highlight, invisible and pointer over. The flag setters, except SetImageSelectedRed, store their
 * value and then call UpdateSelected; the pointer enter/exit handlers do the same with the hover
 * flag. The IS_ style fields pick one of three colour families, and colorFactor is added as an
 * offset to most of their colours. Clicks run eventClick or eventClickRight only while the button
 * is enabled, visible and not disabled-selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIMainSelectButtonPanelScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [Serializable]
    private class ImageDisable
    {
        [SerializeField] public bool SetDisabledIconColored;
        [SerializeField] public bool SetEnabledUseWhiteDark;
        public Image Image;
        public Sprite SpriteEnabled;
        public Sprite SpriteDisabled;
        public ImageDisable(){}

        public void SetInvisible(bool isInvible)
        {
            if(Image != null)
            {
                Image.enabled = !isInvible;
            }
        }
    }

    /// <summary>
    /// IS_BORDERPX is checked before IS_BORDERPX_DARK, so it wins when both are set; with neither,
    /// the plain family is used. IS_DISABLED_DARK only matters while disabled, and IS_GREY_SELECTED
    /// only with IS_BORDERPX.
    /// </summary>
    public bool IS_BORDERPX = false;
    public bool IS_BORDERPX_DARK = false;
    public bool IS_DISABLED_DARK = false;
    public bool IS_GREY_SELECTED = false;

    [SerializeField] public UnityEvent eventClick = null;
    [SerializeField] public UnityEvent eventClickRight = null;
    [SerializeField] private Image imagePanel = null;
    /// <summary>
    /// Added channel by channel, alpha included, to the base colours. The default of zero in every
    /// channel leaves the base colours unchanged.
    /// </summary>
    [SerializeField] private Color colorFactor = new Color(0f, 0f, 0f, 0f);
    [SerializeField] private UILanguageText textButton = null;
    [SerializeField] private ImageDisable imageDisable = null;
    [SerializeField] private Image imageObject = null;
    [SerializeField] private Image imageObject2 = null;
    [SerializeField] private Image imageCheckMark = null;

    [SerializeField] public object ReferencedObject = null; //Can be used to store e.g. reference to colonistData
    public bool IsEnabled = true;
    public bool IsSelected = false;
    public bool IsSelectedRed = false;
    public bool IsDisabledSelected = false;
    public bool IsHighLightSelected = false;
    public bool IsInvisible = false;
    public bool IsImageSelectedRed = false;
    /// <summary>
    /// Set by OnPointerEnter, cleared by OnPointerExit and ResetPointerIn.
    /// </summary>
    private bool isPointerIn = false;



    // -------------------------------------
    // Vars
    // -------------------------------------
    public void SetSelected(bool isSelected)
    {
        this.IsSelected = isSelected;
        UpdateSelected();
    }

    public void SetInvisible(bool isInvisible)
    {
        this.IsInvisible = isInvisible;
        // The panel image also stops catching raycasts. OnPointerClick checks IsInvisible as well.
        imagePanel.raycastTarget = !isInvisible;
        imageDisable.SetInvisible(isInvisible);
        UpdateSelected();
    }

    public void SetSelectedRed(bool isSelectedRed)
    {
        this.IsSelectedRed = isSelectedRed;
        UpdateSelected();
    }

    public void SetHightLightSelected(bool isHighLightSelected)
    {
        this.IsHighLightSelected = isHighLightSelected;
        UpdateSelected();
    }

    public void SetImageSelectedRed(bool isImageSelectedRed)
    {
        // Only the icon is recoloured; the panel is not repainted. While disabled, the icon gets
        // the disabled white whatever the red flag says.
        IsImageSelectedRed = isImageSelectedRed;
        if(IsEnabled)
        {
            if(imageDisable.Image != null)
            {
                imageDisable.Image.color = IsImageSelectedRed ? MainManager.Constants.COLOR_ICON_RED_SELECTED : (imageDisable.SetEnabledUseWhiteDark ? MainManager.Constants.COLOR_ICON_WHITE_ENABLED_DARK : MainManager.Constants.COLOR_ICON_WHITE_ENABLED);
            }
        }
        else
        {
            if(imageDisable.Image != null)
            {
                imageDisable.Image.color = MainManager.Constants.COLOR_ICON_WHITE_DISABLED;
            }
        }
    }

    public virtual void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        // The icon is updated first, then the panel is repainted. In sprite-swap mode the icon's
        // colour is left as it is.
        if(imageDisable.Image != null)
        {
            if(imageDisable.SetDisabledIconColored)
            {
                imageDisable.Image.color = isEnabled ? (imageDisable.SetEnabledUseWhiteDark ? MainManager.Constants.COLOR_ICON_WHITE_ENABLED_DARK : MainManager.Constants.COLOR_ICON_WHITE_ENABLED) : MainManager.Constants.COLOR_ICON_WHITE_DISABLED;
            }
            else
            {
                imageDisable.Image.sprite = IsEnabled ? imageDisable.SpriteEnabled : imageDisable.SpriteDisabled;
            }
        }
        UpdateSelected();
    }

    public void SetIsDisabledSelected(bool isDisabledSelected)
    {
        IsDisabledSelected = isDisabledSelected;
        UpdateSelected();
    }

    public void UpdateSelectedFromStart()
    {
        // The Is... fields are public, so code that sets them directly needs this call to repaint.
        UpdateSelected();
    }

    // -------------------------------------
    // OnChanged
    // -------------------------------------
    private void UpdateSelected() //Should be called at onpointerin and onenabled
    {
        // Invisible
        if(IsInvisible)
        {
            // Branches run in priority order: invisible, disabled-selected, disabled, hovered,
            // idle. An invisible button is fully transparent whatever its other flags.
            imagePanel.color = new Color(0f, 0f, 0f, 0f);
            if(textButton != null)
            {
                textButton.SetColor(new Color(0f, 0f, 0f, 0f));
            }
        }
        // Disabled selected
        else if(IsDisabledSelected)
        {
            // Checked before IsEnabled, so a button that is both disabled and disabled-selected
            // shows the selected colour, and hover has no effect.
            if(IS_BORDERPX)
            {
                imagePanel.color = IS_GREY_SELECTED ? MainManager.Constants.COLOR_PANEL_DEFAULT_60 : MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED + colorFactor;
            }
            else
            {
                imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED;
            }

            if(textButton != null)
            {
                textButton.SetColor(MainManager.Constants.COLOR_TEXT_GENERAL);
            }
        }
        // is not enabled (and not disabled selected cause else)
        else if(!IsEnabled)
        {
            // IS_DISABLED_DARK changes only the panel colour; the text gets the same disabled
            // colour either way.
            if(IS_DISABLED_DARK)
            {
                imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_10;
                if(textButton != null)
                {
                    textButton.SetColor(MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED);
                }
            }
            else
            {
                imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_DISABLED;
                if(textButton != null)
                {
                    textButton.SetColor(MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED);
                }
            }
        }
        //is enabled and not isDisabledSelected
        else if(isPointerIn)
        {
            // Within each family the order is selected, then red selected, then plain. The plain
            // colour is the idle base plus COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC. Example with border
            // pixel style: idle unselected is DEFAULT_40 + colorFactor, and hovered it becomes
            // DEFAULT_40 + HIGHLIGHTFAC + colorFactor.
            if(IS_BORDERPX)
            {
                if(IsSelected)
                {
                    // Because + binds tighter than ?:, colorFactor is added only to the
                    // PX_SELECTED arm. The grey DEFAULT_60 is used as it is.
                    imagePanel.color = IS_GREY_SELECTED ? MainManager.Constants.COLOR_PANEL_DEFAULT_60 : MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40 + MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC + colorFactor;
                }
            }
            else if(IS_BORDERPX_DARK)
            {
                if(IsSelected)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_20 + MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC + colorFactor;
                }
            }
            else
            {
                if(IsSelected)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_NORMAL + MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC + colorFactor;
                }
            }

            // Selected or red-selected buttons get the hover highlight only when
            // IsHighLightSelected is set. The plain arms above already include it. This runs after
            // the family colour for all three families.
            if(IsHighLightSelected)
            {
                if(IsSelected|| IsSelectedRed)
                {
                    imagePanel.color += MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC;
                }
            }

            if(textButton != null)
            {
                textButton.SetColor(MainManager.Constants.COLOR_TEXT_GENERAL);
            }
        }
        else //enabled & not disabled selected & not pointerin
        {
            // Same families and order as the hover branch, but without HIGHLIGHTFAC.
            if(IS_BORDERPX)
            {
                if(IsSelected)
                {
                    imagePanel.color = IS_GREY_SELECTED ? MainManager.Constants.COLOR_PANEL_DEFAULT_60 : MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_PX_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40 + colorFactor;
                }
            }
            else if(IS_BORDERPX_DARK)
            {
                if(IsSelected)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_20 + colorFactor;
                }
            }
            else
            {
                if(IsSelected)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED + colorFactor;
                }
                else if(IsSelectedRed)
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED_RED + colorFactor;
                }
                else
                {
                    imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_NORMAL + colorFactor;
                }
            }

            if(textButton != null)
            {
                textButton.SetColor(MainManager.Constants.COLOR_TEXT_GENERAL);
            }
        }
    }

    // -------------------------------------
    // UIButtons
    // -------------------------------------
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if(IsEnabled && !IsDisabledSelected && !IsInvisible)
        {
            // With no right-click event, any mouse button runs eventClick. With both events set,
            // the left button runs eventClick and every other button runs eventClickRight.
            if(eventClickRight == null && eventClick != null)
            {
                eventClick.Invoke();
            }
            else
            {
                if(eventData.button == PointerEventData.InputButton.Left)
                {
                    eventClick.Invoke();
                }
                else
                {
                    eventClickRight.Invoke();
                }
            }

        }
        // Repaints after the handler, and also when the click was ignored.
        UpdateSelected();
    }

    public void SetText(string text)
    {
        if(textButton != null)
        {
            textButton.SetText(text);
        }
    }

    public void SetKey(string key)
    {
        if(textButton != null)
        {
            textButton.SetKey(key);
        }
    }

    public void SetObjectImage(Sprite sprite)
    {
        if(imageObject != null)
        {
            imageObject.sprite = sprite;
        }
    }

    public void SetObjectImageColor(Color color)
    {
        if(imageObject != null)
        {
            imageObject.color = color;
        }
    }

    public void SetObjectImage2(Sprite sprite)
    {
        if(imageObject2 != null)
        {
            // Assigning a second sprite also makes imageObject2 visible, until
            // SwitchObjectImage(true) hides it.
            imageObject2.enabled = true;
            imageObject2.sprite = sprite;
        }
    }

    public void SwitchObjectImage(bool firstImage)
    {
        // Shows one of the two object images and hides the other.
        imageObject.enabled = firstImage;
        imageObject2.enabled = !firstImage;
    }

    public void SetCheckMarkEnabled(bool isEnabled)
    {
        if(imageCheckMark != null)
        {
            imageCheckMark.enabled = isEnabled;
        }
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
        UpdateSelected();
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        UpdateSelected();
    }

    public void ResetPointerIn()
    {
        // Clears hover and repaints without waiting for OnPointerExit.
        isPointerIn = false;
        UpdateSelected();
    }
}
