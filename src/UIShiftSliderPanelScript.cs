/*
 * Pushes a RectTransform left as a linked UIShiftPanelScript slides in. It chains through
 * PrevUIShiftSliderPanelScript so each panel also clears the offset of the one before it.
 */
using UnityEngine;

public class UIShiftSliderPanelScript : MonoBehaviour
{
    [SerializeField]
    public RectTransform RectTransformShift;
    [SerializeField]
    public UIShiftPanelScript UIShiftPanelScript;
    [SerializeField]
    public UIShiftSliderPanelScript PrevUIShiftSliderPanelScript;
    public float CurrentFac;
    [SerializeField]
    public float SizeX = 25.0f;

    public virtual void LateUpdate()
    {
        float prevFac = 0;
        if (PrevUIShiftSliderPanelScript != null)
        {
            // Refreshes the previous panel first so its CurrentFac is current for this frame. The
            // Prev links must not form a loop, or this recursion never ends.
            PrevUIShiftSliderPanelScript.LateUpdate();
            prevFac = PrevUIShiftSliderPanelScript.CurrentFac;
        }

        float currentX = UIShiftPanelScript.UIShiftInfo.PositionShiftIn.x - UIShiftPanelScript.UIShiftInfo.CurrentShiftPosition.x;
        if (currentX < prevFac + SizeX)
        {
            // With prevFac 0 and SizeX 25, a distance of 10 from the shifted-in x gives CurrentFac
            // 15 and x -15. A distance of 25 or more resets it to 0.
            CurrentFac = prevFac + (SizeX - currentX);
            RectTransformShift.anchoredPosition = new Vector2(-CurrentFac, RectTransformShift.anchoredPosition.y);
        }
        else
        {
            CurrentFac = 0;
            RectTransformShift.anchoredPosition = new Vector2(0, RectTransformShift.anchoredPosition.y);
        }
    }
}
