/*
 * Top bar that owns the cave and build layer panels and four view-toggle panels and refreshes them
 * together. ReInitPanels shows or hides the cave layer panel from the transparency setting.
 * ResetFromTransparentMode redraws the two layer panels and the four toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class UITopActionsPanelScript : MonoBehaviour
{
    [SerializeField]
    private Image imageTransparentMode;
    [SerializeField]
    private Image imageTransparentModeCave;
    [SerializeField]
    private TextMeshProUGUI textCaveTransparentLayer;
    [SerializeField]
    private Sprite spriteTranparentModeNull;
    [SerializeField]
    private Sprite spriteTranparentModeWall;
    [SerializeField]
    private Sprite spriteTranparentModeWallT;
    [SerializeField]
    private Sprite spriteTranparentModeAll;
    [SerializeField]
    private TextMeshProUGUI textBuildTransparentLayer;

    [SerializeField]
    public UITopActionsLayerPanelScript UILayerPanelCave;
    [SerializeField]
    public UITopActionsLayerPanelScript UILayerPanelBuild;

    [SerializeField]
    public UITopActionsViewChangePanelScript UIViewPanelPowerSystem;
    [SerializeField]
    public UITopActionsViewChangePanelScript UIViewPanelBuildHelper;
    [SerializeField]
    public UITopActionsViewChangePanelScript UIViewPanelNpcAssign;
    [SerializeField]
    public UITopActionsViewChangePanelScript UIViewPanelTreeTransparent;

    public void ReInitPanels()
    {
        // FORCE_OFF hides the cave panel and OPEN shows it; any other setting leaves its
        // visibility unchanged.
        if (Settings.TRANSPARENT_MODE == Settings.TRANSPARENTMODE.FORCE_OFF)
        {
            UILayerPanelCave.gameObject.SetActive(false);
        }
        else if (Settings.TRANSPARENT_MODE == Settings.TRANSPARENTMODE.OPEN) {
            UILayerPanelCave.gameObject.SetActive(true);
        }
    }

    public void ResetFromTransparentMode()
    {
        // Each child redraws only from shared manager and settings state, so these calls can run
        // in any order after a change and still bring every indicator in line.
        UILayerPanelCave.ResetFromTransparentMode();
        UILayerPanelBuild.ResetFromTransparentMode();
        UIViewPanelPowerSystem.ReInit();
        UIViewPanelBuildHelper.ReInit();
        UIViewPanelNpcAssign.ReInit();
        UIViewPanelTreeTransparent.ReInit();
    }
}
