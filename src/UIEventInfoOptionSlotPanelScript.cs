using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One answer option of an event (e.g. accept or decline). A click sends the option's type to the
/// event info panel that holds the slot; highlighted options are drawn in the selected colour.
/// </summary>
public class UIEventInfoOptionSlotPanelScript : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButton = null;

    public byte Type;
    public bool IsHighLight;
    public bool IsEnabled = true;

    /// <summary>
    /// Height of the slot, which the panel adds up to place the option block.
    /// </summary>
    public float SIZEY
    {
        get { return rectTransform != null ? rectTransform.sizeDelta.y : 0f; }
    }

    public void ReInit(string title, byte type, bool isHighLight)
    {
        Type = type;
        IsHighLight = isHighLight;
        if (textTitle != null)
        {
            textTitle.text = title;
        }
        if (uiButton != null)
        {
            uiButton.SetSelected(isHighLight);
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        if (uiButton != null)
        {
            uiButton.SetEnabled(isEnabled);
        }
    }

    public void ButtonActionSelect()
    {
        if (!IsEnabled)
        {
            return;
        }
        UIEventInfoPanelScript panel = GetComponentInParent<UIEventInfoPanelScript>();
        if (panel != null)
        {
            panel.ButtonActionOptionSlot(Type);
        }
    }
}
