using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The plate over a colonist's head (made by UIIconsOverviewPanel.CreateUINpcNamePanel): the
/// colonist's name, the aiming mark, the latest mood indicator, the dialog icon of an AI colonist
/// that can be talked to, and the work progress icon that the colonist's jobs drive.
/// </summary>
public class UIIconNpcNamePanelScript : MonoBehaviour
{
    /// <summary>
    /// The icon over an AI colonist that offers a dialog. Member names double as keys of the AI
    /// data (GetDialogIconTypeOfKey parses them upper case), like NpcInteractController.INTERACT_TYPE;
    /// NONE shows no icon.
    /// </summary>
    public enum DIALOG_ICON_TYPE : int
    {
        NONE,
        DEFAULT,
        COLONIST_REQUEST,
        WANDERER_BARTER,
        TRADER_WEAPONS,
        TRADER_FOOD,
        TRADER_MATERIALS,
        TRADER_SPECIAL,
        TRADER_SUSPICIOUS,
        TRADER_COLONISTS,
        TRADE_ITEM
    }

    [SerializeField] public UIIconWorkProgressPanelScript UIIconWorkProgressPanelScript;
    [SerializeField] private TextMeshProUGUI textName = null;
    [SerializeField] private GameObject goAiming = null;
    [SerializeField] private Image imageMoodIndicator = null;
    [SerializeField] private Image imageDialogIcon = null;
    /// <summary>
    /// One sprite per DIALOG_ICON_TYPE, in the order of the enum (the entry of NONE is not used).
    /// </summary>
    [SerializeField] private Sprite[] spritesDialogIcon = new Sprite[0];

    public Npc Npc;
    public bool IsAiming;
    public bool IsMoodIndicatorActive;
    public MoodIndicationManager.MI_TYPE MoodIndicatorType;
    public DIALOG_ICON_TYPE DialogIconType = DIALOG_ICON_TYPE.NONE;

    /// <summary>
    /// An empty key means no icon; an unknown key falls back to DEFAULT.
    /// </summary>
    public static DIALOG_ICON_TYPE GetDialogIconTypeOfKey(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return DIALOG_ICON_TYPE.NONE;
        }
        try
        {
            return (DIALOG_ICON_TYPE)Enum.Parse(typeof(DIALOG_ICON_TYPE), key.ToUpper());
        }
        catch
        {
            return DIALOG_ICON_TYPE.DEFAULT;
        }
    }

    /// <summary>
    /// Fills the plate from the colonist; called again whenever the colonist's name or owner changes.
    /// </summary>
    public void ReInit(Npc npc)
    {
        Npc = npc;
        if (npc == null)
        {
            return;
        }
        if (textName != null)
        {
            textName.text = npc.CreatureControlInfo.FirstName;
        }
        SetAimingActive(IsAiming);
        SetQMSSprite(DialogIconType);
    }

    public void SetAimingActive(bool isAiming)
    {
        IsAiming = isAiming;
        if (goAiming != null)
        {
            goAiming.SetActive(isAiming);
        }
    }

    /// <summary>
    /// Shows the latest mood indicator with its sprite; showIcon false hides the indicator (the
    /// type is still kept).
    /// </summary>
    public void SetMoodIndicatorActive(MoodIndicationManager.MI_TYPE miType, Sprite miSprite, bool showIcon)
    {
        MoodIndicatorType = miType;
        IsMoodIndicatorActive = showIcon;
        if (imageMoodIndicator != null)
        {
            imageMoodIndicator.sprite = miSprite;
            imageMoodIndicator.gameObject.SetActive(showIcon);
        }
    }

    /// <summary>
    /// Sets the dialog icon over the colonist; NONE, or a type without a sprite, hides it.
    /// </summary>
    public void SetQMSSprite(DIALOG_ICON_TYPE dialogIconType)
    {
        DialogIconType = dialogIconType;
        if (imageDialogIcon == null)
        {
            return;
        }
        int index = (int)dialogIconType;
        Sprite sprite = spritesDialogIcon != null && index < spritesDialogIcon.Length ? spritesDialogIcon[index] : null;
        bool isShown = dialogIconType != DIALOG_ICON_TYPE.NONE && sprite != null;
        if (isShown)
        {
            imageDialogIcon.sprite = sprite;
        }
        imageDialogIcon.gameObject.SetActive(isShown);
    }
}
