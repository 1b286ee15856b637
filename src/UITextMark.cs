/*
 * Small label with a background whose colours and text can be set. Layout under rectTransform is
 * rebuilt at once after the text changes and on enable, so its size matches the new text in the
 * same frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UITextMark : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Image imageBackGround;
    [SerializeField]
    private TextMeshProUGUI text;

    public void SetColorBack(Color color)
    {
        imageBackGround.color = color;
    }

    public void SetColorText(Color color)
    {
        text.color = color;
    }

    public void SetText(string msg)
    {
        text.text = msg;
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
    }

    void OnEnable()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
    }
}
