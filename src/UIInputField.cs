using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps a text input box; callers read and write InputField.text directly and switch input on and
/// off with SetEnabled.
/// </summary>
public class UIInputField : MonoBehaviour
{
    [SerializeField] public TMP_InputField InputField = null;
    [SerializeField] private Image imagePanel = null;
    [SerializeField] private TextMeshProUGUI textInput = null;

    public bool IsEnabled = true;

    /// <summary>
    /// A disabled field takes no input and loses focus, so a half-typed edit ends at once.
    /// </summary>
    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        if (InputField != null)
        {
            if (!isEnabled)
            {
                InputField.DeactivateInputField();
            }
            InputField.interactable = isEnabled;
        }
        if (imagePanel != null)
        {
            imagePanel.color = isEnabled ? MainManager.Constants.COLOR_PANEL_DEFAULT_40 : MainManager.Constants.COLOR_PANEL_DEFAULT_10;
        }
        if (textInput != null)
        {
            textInput.color = isEnabled ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;
        }
    }
}
