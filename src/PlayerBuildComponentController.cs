using UnityEngine;

/// <summary>
/// The build component whose menu the player has open: the component itself, and the same
/// component as crafting station, ventilation or construction site where it is one. A component
/// that changes calls TryReInitBuildComponent (or the craft and pre variants), and the open menu
/// is redrawn when it shows that component; a component that goes closes it.
/// </summary>
public class PlayerBuildComponentController : MonoBehaviour
{
    /// <summary>
    /// The component whose menu is open, or null.
    /// </summary>
    public BuildComponentBase CurrentBuildComponent;
    public BuildComponentCraft CurrentBuildComponentCraft;
    public BuildComponent CurrentBuildComponentVentilation;
    public BuildComponentPre CurrentBuildComponentPre;

    /// <summary>
    /// The crafting station's job panel and the ventilation part of the build component menu.
    /// </summary>
    [SerializeField]
    public UIBuildComponentCraftJobSetPanelScript UIBuildComponentCraftJobSetPanelScript;
    [SerializeField]
    public UIVentilationPanelScript UIVentilationPanelScript;

    public void SetNull()
    {
        CurrentBuildComponent = null;
        CurrentBuildComponentCraft = null;
        CurrentBuildComponentVentilation = null;
        CurrentBuildComponentPre = null;
    }

    /// <summary>
    /// Redraws the open menu when it shows the component.
    /// </summary>
    public static void TryReInitBuildComponent(BuildComponentBase buildComponent)
    {
        PlayerBuildComponentController controller = GetMainController();
        if (controller == null || buildComponent == null || controller.CurrentBuildComponent != buildComponent)
        {
            return;
        }
        controller.ReInitCurrent(false);
    }

    /// <summary>
    /// As TryReInitBuildComponent, but also brings the menu in again (after a change that may
    /// have closed parts of it, such as a repair).
    /// </summary>
    public static void TryReInitBuildComponentOpen(BuildComponentBase buildComponent)
    {
        PlayerBuildComponentController controller = GetMainController();
        if (controller == null || buildComponent == null || controller.CurrentBuildComponent != buildComponent)
        {
            return;
        }
        controller.ReInitCurrent(true);
    }

    /// <summary>
    /// Closes the menu when the component that goes is the one it shows.
    /// </summary>
    public static void TryDestroyBuildComponent(BuildComponentBase buildComponent)
    {
        PlayerBuildComponentController controller = GetMainController();
        if (controller == null || buildComponent == null || controller.CurrentBuildComponent != buildComponent)
        {
            return;
        }
        controller.SetNull();
        MainManager.ModeChangeManager.SetModeNull();
    }

    /// <summary>
    /// Redraws the crafting station's recipes, queue and job panel (once a recipe of it was chosen)
    /// when the station is the one open.
    /// </summary>
    public void TryReInitBuildComponentCraft(BuildComponentCraft buildComponentCraft)
    {
        if (buildComponentCraft == null || CurrentBuildComponentCraft != buildComponentCraft)
        {
            return;
        }
        MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPanelScript.UIBuildComponentCraftPanelScript.ReInit(buildComponentCraft);
        if (UIBuildComponentCraftJobSetPanelScript != null && buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem != null)
        {
            UIBuildComponentCraftJobSetPanelScript.UpdatePanel();
            UIBuildComponentCraftJobSetPanelScript.UpdateItems();
        }
    }

    /// <summary>
    /// Redraws the construction site's info menu when the site is the one open.
    /// </summary>
    public void TryReInitBuildComponentPre(BuildComponentPre buildComponentPre)
    {
        if (buildComponentPre == null || CurrentBuildComponentPre != buildComponentPre)
        {
            return;
        }
        UIBuildComponentPreInfoPanelScript uiPreInfo = MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPreInfoPanelScript;
        uiPreInfo.ReInit(buildComponentPre);
        uiPreInfo.ReInitProgress(buildComponentPre);
    }

    private void ReInitCurrent(bool isOpen)
    {
        if (CurrentBuildComponentPre != null)
        {
            UIBuildComponentPreInfoPanelScript uiPreInfo = MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPreInfoPanelScript;
            if (isOpen)
            {
                uiPreInfo.ReInitOpen(CurrentBuildComponentPre);
                uiPreInfo.SetActive(true);
            }
            TryReInitBuildComponentPre(CurrentBuildComponentPre);
            return;
        }
        UIBuildComponentPanelScript uiBuildComponent = MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPanelScript;
        if (isOpen)
        {
            uiBuildComponent.SetActive(true);
            uiBuildComponent.UIBuildComponentCraftPanelScript.gameObject.SetActive(CurrentBuildComponentCraft != null);
            if (CurrentBuildComponentCraft != null)
            {
                uiBuildComponent.UIBuildComponentCraftPanelScript.ReInitOpen(CurrentBuildComponentCraft);
            }
        }
        uiBuildComponent.UIBuildComponentPowerSwitchPanelScript.gameObject.SetActive(CurrentBuildComponent is BuildComponentPowerSwitch);
        uiBuildComponent.UIBuildComponentBedPanelScript.ReInit(CurrentBuildComponent as BuildComponentBed);
        uiBuildComponent.UIBuildComponentGravePanelScript.ReInit(CurrentBuildComponent as BuildComponentGrave);
        uiBuildComponent.UIBuildComponentTurretPanelScript.ReInit(CurrentBuildComponent as BuildComponentTurret);
        uiBuildComponent.UIBuildComponentRadioPanelScript.gameObject.SetActive(CurrentBuildComponent is BuildComponentRadioComponent);
        if (CurrentBuildComponent is BuildComponentRadioComponent)
        {
            uiBuildComponent.UIBuildComponentRadioPanelScript.ReInit();
        }
        if (CurrentBuildComponentCraft != null)
        {
            TryReInitBuildComponentCraft(CurrentBuildComponentCraft);
        }
        if (CurrentBuildComponentVentilation != null && UIVentilationPanelScript != null)
        {
            UIVentilationPanelScript.ReInit();
        }
    }

    private static PlayerBuildComponentController GetMainController()
    {
        if (MainManager.MainPlayer == null)
        {
            return null;
        }
        return MainManager.MainPlayer.PlayerBuildComponentController;
    }
}
