/*
 * Clickable layer indicator for either cave or build transparency. A left press steps the layer or
 * mode forward and any other button steps it back. The label and icon are then refreshed from
 * TransparentLayerManager's current state, and a click sound plays, deeper for non-left buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class UITopActionsLayerPanelScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image imageTransparentMode;
    [SerializeField]
    private TextMeshProUGUI textLayer;
    [SerializeField]
    private Sprite spriteTranparentModeNull;
    [SerializeField]
    private Sprite spriteTranparentModeWall;
    [SerializeField]
    private Sprite spriteTranparentModeWallT;
    [SerializeField]
    private Sprite spriteTranparentModeAll;

    public MODE Mode = MODE.CAVE;

    /// <summary>
    /// Hover flag set by the pointer enter and exit handlers, protected so derived classes can read
    /// it.
    /// </summary>
    protected bool isPointerIn;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(Mode == MODE.CAVE)
        {
            // Left maps to +1; right, middle and any other button map to -1.
            TransparentLayerManager.ChangeCaveTransparentLayer(eventData.button == PointerEventData.InputButton.Left ? 1 : -1);
        }
        else
        {
            TransparentLayerManager.SwitchTransparentMode(eventData.button == PointerEventData.InputButton.Left ? 1 : -1);
        }
        // Refreshes after the change so the display shows the new state.
        ResetFromTransparentMode();

        AudioKeys.Play(eventData.button == PointerEventData.InputButton.Left ? "aui_ui_click00" : "aui_ui_click00_deep");
    }

    public void ResetFromTransparentMode()
    {
        // In CAVE mode only the text changes; the sprite is left as it is.
        if(Mode == MODE.CAVE)
        {
            // Without a current section, the label shows "-" regardless of the stored cave layer.
            if (TransparentLayerManager.CurrentTransparentModeSection == null)
            {
                textLayer.text = "-";
            }
            else
            {
                textLayer.text = TransparentLayerManager.CAVE_TRANSPARENT_LAYER.ToString();
            }
        }
        else
        {
            if (TransparentLayerManager.CurrentTransparentModeSection == null)
            {
                textLayer.text = "-";
                imageTransparentMode.sprite = spriteTranparentModeNull;
            }
            else
            {
                // Each of the three modes picks one of three sprites; any other value keeps the
                // previous sprite.
                switch (TransparentLayerManager.CurrentTransparentModeSection.TransparentMode)
                {
                    case BUILD_TRANSPARENT_MODE.WALLS:
                        imageTransparentMode.sprite = spriteTranparentModeWall;
                        break;
                    case BUILD_TRANSPARENT_MODE.HALF_WALLS:
                        imageTransparentMode.sprite = spriteTranparentModeWallT;
                        break;
                    case BUILD_TRANSPARENT_MODE.HALF_WALLS_T:
                        imageTransparentMode.sprite = spriteTranparentModeAll;
                        break;
                }
                // The label shows the section index minus one, so index 3 shows 2.
                textLayer.text = (TransparentLayerManager.CurrentTransparentModeSection.Index - 1) + "";
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
    }

    public enum MODE
    {
        CAVE,
        BUILD
    }
}
