/*
 * Wraps a Unity Slider so it can be enabled or disabled together with matching normal or disabled
 * colours on its handle, handle fill, background and bar images, and so its range can be set from
 * a Vector2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlider : MonoBehaviour
{
    [SerializeField]
    public Slider Slider;
    [SerializeField]
    private Image imageHandle;
    [SerializeField]
    private Image imageHandleFill;
    [SerializeField]
    private Image imageBackGround;
    [SerializeField]
    private Image imageBar;

    public void SetEnabled(bool isEnabled)
    {
        Slider.enabled = isEnabled;

        // Each image reference is optional; unassigned ones are skipped and keep their colour.
        if (imageHandle != null)
        {
            imageHandle.color = isEnabled ? MainManager.Constants.COLOR_SLIDER_HANDLE_NORMAL : MainManager.Constants.COLOR_SLIDER_HANDLE_DISABLED;
        }
        if (imageHandleFill != null)
        {
            imageHandleFill.color = isEnabled ? MainManager.Constants.COLOR_SLIDER_HANDLEFILL_NORMAL : MainManager.Constants.COLOR_SLIDER_HANDLEFILL_DISABLED;
        }
        if (imageBackGround != null)
        {
            imageBackGround.color = isEnabled ? MainManager.Constants.COLOR_SLIDER_BACKGOUND_NORMAL : MainManager.Constants.COLOR_SLIDER_BACKGOUND_DISABLED;
        }
        if (imageBar != null)
        {
            imageBar.color = isEnabled ? MainManager.Constants.COLOR_SLIDER_BAR_NORMAL : MainManager.Constants.COLOR_SLIDER_BAR_DISABLED;
        }
    }

    /// <summary>
    /// values.x becomes the minimum and values.y the maximum; for example, (0, 30) allows 0 to 30.
    /// </summary>
    public void SetMinMax(Vector2 values)
    {
        Slider.minValue = values.x;
        Slider.maxValue = values.y;
    }
}
