using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of an info list: an optional icon and a text. The owner pools these lines and hides
/// unused ones itself.
/// </summary>
public class UIEventInfoListSlotPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageIcon = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;

    /// <summary>
    /// A null sprite hides the icon, so the text alone is shown.
    /// </summary>
    public void ReInit(Sprite sprite, string msg)
    {
        if (imageIcon != null)
        {
            imageIcon.sprite = sprite;
            imageIcon.enabled = sprite != null;
        }
        if (textMsg != null)
        {
            textMsg.text = msg;
        }
    }
}
