using TMPro;
using UnityEngine;

/// <summary>
/// A text that shows a language entry by key. The key set in the scene is looked up when the
/// object starts; SetKey changes it, SetText shows a plain text instead, and ResetLanguage looks
/// the key up again after the language changed.
/// </summary>
public class UILanguageText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text = null;
    [SerializeField] private string key = null;

    private void Awake()
    {
        ResetLanguage();
    }

    public void SetKey(string key)
    {
        this.key = key;
        ResetLanguage();
    }

    /// <summary>
    /// Clears the key so that a later language change keeps this text.
    /// </summary>
    public void SetText(string msg)
    {
        key = null;
        if (text != null)
        {
            text.text = msg;
        }
    }

    public void SetColor(Color color)
    {
        if (text != null)
        {
            text.color = color;
        }
    }

    public void ResetLanguage()
    {
        if (text != null && !string.IsNullOrEmpty(key))
        {
            text.text = LanguageManager.GetEntry(key);
        }
    }
}
