using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A name plate whose width follows its text: ReInit sets the name and the plate colour, then
/// rebuilds the layout so the plate fits the new text in the same frame.
/// </summary>
public class UINamePanelResizer : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform = null;
    [SerializeField] private Image imagePanel = null;
    [SerializeField] private TextMeshProUGUI textName = null;

    public void ReInit(string name, Color color)
    {
        if (textName != null)
        {
            textName.text = name;
        }
        if (imagePanel != null)
        {
            imagePanel.color = color;
        }
        if (rectTransform != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }
}
