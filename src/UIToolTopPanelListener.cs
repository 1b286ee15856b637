using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a tool tip while the pointer is over its element. The texts are not fixed: the owner
/// hands in functions (SetOutFuncs) that build the left and right text when the tip opens; a null
/// function leaves that side empty.
/// </summary>
public class UIToolTopPanelListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private GameObject goToolTip = null;
    [SerializeField] private TextMeshProUGUI textLeft = null;
    [SerializeField] private TextMeshProUGUI textRight = null;

    private Func<string> outFuncLeft;
    private Func<string> outFuncRight;

    public bool IsShown;

    public void SetOutFuncs(Func<string> outFuncLeft, Func<string> outFuncRight)
    {
        this.outFuncLeft = outFuncLeft;
        this.outFuncRight = outFuncRight;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IsShown = true;
        if (textLeft != null)
        {
            textLeft.text = outFuncLeft != null ? outFuncLeft() : string.Empty;
        }
        if (textRight != null)
        {
            textRight.text = outFuncRight != null ? outFuncRight() : string.Empty;
        }
        if (goToolTip != null)
        {
            goToolTip.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsShown = false;
        if (goToolTip != null)
        {
            goToolTip.SetActive(false);
        }
    }

    private void OnDisable()
    {
        IsShown = false;
        if (goToolTip != null)
        {
            goToolTip.SetActive(false);
        }
    }
}
