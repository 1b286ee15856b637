using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-state button (on/off) as used for the panel section toggles. The owner sets the state with
/// SetOnOff after acting on a press; the button itself does not flip on click.
/// </summary>
public class UIButtonSwitch : UIButton
{
    [SerializeField] private Image imagePanel = null;
    [SerializeField] private Image imageIcon = null;
    [SerializeField] private Sprite spriteOn = null;
    [SerializeField] private Sprite spriteOff = null;

    public bool IsOn = false;

    public void SetOnOff(bool isOn)
    {
        IsOn = isOn;
        UpdateSelected();
    }

    public override void UpdateSelected()
    {
        if (imageIcon != null)
        {
            Sprite sprite = IsOn ? spriteOn : spriteOff;
            if (sprite != null)
            {
                imageIcon.sprite = sprite;
            }
            imageIcon.color = !IsEnabled ? MainManager.Constants.COLOR_ICON_WHITE_DISABLED : MainManager.Constants.COLOR_ICON_WHITE_ENABLED;
        }

        if (imagePanel == null)
        {
            return;
        }
        if (!IsEnabled)
        {
            imagePanel.color = MainManager.Constants.COLOR_MAINMENU_BUTTON_DISABLED;
        }
        else
        {
            imagePanel.color = IsOn ? MainManager.Constants.COLOR_MAINMENU_BUTTON_SELECTED : MainManager.Constants.COLOR_MAINMENU_BUTTON_NORMAL;
            if (isPointerIn)
            {
                imagePanel.color += MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC;
            }
        }
    }
}
