using TMPro;
using UnityEngine;

/// <summary>
/// In-game dialog that shows one tutorial section (title and text). It is closed with the other
/// in-game dialogs when a world is loaded, started or left.
/// </summary>
public class UITutorialPanelScript : MonoBehaviour
{
    [SerializeField] public UIShiftHider uiShiftHider = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;

    public bool IsActive;

    /// <summary>
    /// Hides the dialog and clears what it showed.
    /// </summary>
    public void SetNull()
    {
        IsActive = false;
        if (textTitle != null)
        {
            textTitle.text = string.Empty;
        }
        if (textMsg != null)
        {
            textMsg.text = string.Empty;
        }
        uiShiftHider.SetActive(false);
    }
}
