/*
 * Holds the four top-level selector buttons and the eight sub-panels of the main action menu. Init
 * switches every sub-panel's game object on, calls Init on all of them except the terrain job
 * panel, then hides each through its own SetActive. The menu buttons toggle: when a panel's shift
 * hider reports active they ask ModeChangeManager to close that mode, and otherwise to open it.
 * The build menu is opened through the build panel's own button action instead. The selection
 * helpers only set selected flags and leave other buttons as they are.
 */
using UnityEngine;

public class UIMainActionMenusPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIMainSelectButtonPanelScript UIMainSelectButtonPanelScriptBuild;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIMainSelectButtonPanelScriptZones;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIMainSelectButtonPanelScriptTerrainJobs;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIMainSelectButtonPanelScriptTerrainInfo;
	[SerializeField]
	public UIZoneMenuPanelScript	   	UIZoneMenuPanelScript;
	[SerializeField]
	public UIBuildMenuPanelScript 		UIBuildMenuPanelScript;
	[SerializeField]
	public UITerrainJobMenuPanelScript	UITerrainJobMenuPanelScript;
	[SerializeField]
	public UITerrainInfoMenuPanelScript	UITerrainInfoMenuPanelScript;
	[SerializeField]
	public UIBuildComponentPanelScript	UIBuildComponentPanelScript;
	[SerializeField]
	public UIItemInfoMenuPanelScript	UIItemInfoMenuPanelScript;
	[SerializeField]
	public UIBuildComponentPreInfoPanelScript UIBuildComponentPreInfoPanelScript;
	[SerializeField]
	public UIPlantInfoPanelScript		UIPlantInfoPanelScript;
	// ==================================================================================================
	
	// ==================================================================================================
	// ==================================================================================================
	public void Init()
	{
		// Game objects are activated first, then initialised, then hidden with each panel's
		// SetActive. For the plant info panel that hiding goes through its shift hider, so its
		// game object stays active and its Update keeps running.
		UIZoneMenuPanelScript.gameObject.SetActive(true);
		UIBuildMenuPanelScript.gameObject.SetActive(true);
		UITerrainJobMenuPanelScript.gameObject.SetActive(true);
		UIBuildComponentPanelScript.gameObject.SetActive(true);
		UITerrainInfoMenuPanelScript.gameObject.SetActive(true);
		UIItemInfoMenuPanelScript.gameObject.SetActive(true);
		UIBuildComponentPreInfoPanelScript.gameObject.SetActive(true);
		UIPlantInfoPanelScript.gameObject.SetActive(true);
		UIBuildMenuPanelScript.Init();
		UIZoneMenuPanelScript.Init();
		UITerrainInfoMenuPanelScript.Init();
		UIBuildComponentPanelScript.Init();
		UIItemInfoMenuPanelScript.Init();
		UIBuildComponentPreInfoPanelScript.Init();
		UIPlantInfoPanelScript.Init();
		
		// After this block every panel is hidden, and the panels rely on later mode changes to
		// show them.
		UIZoneMenuPanelScript.SetActive(false);
		UIBuildMenuPanelScript.SetActive(false);
		UITerrainJobMenuPanelScript.SetActive(false);
		UIBuildComponentPanelScript.SetActive(false);
		UITerrainInfoMenuPanelScript.SetActive(false);
		UIItemInfoMenuPanelScript.SetActive(false);
		UIBuildComponentPreInfoPanelScript.SetActive(false);
		UIPlantInfoPanelScript.SetActive(false);
	}

	public void ButtonActionSetZoneMenu()
	{
		// The open or closed choice comes from the panel's current hider state, so one button both
		// opens and closes. Both calls pass true as the second argument.
		if(UIZoneMenuPanelScript.uiShiftHider.IS_ACTIVE)
		{
			MainManager.ModeChangeManager.SetModeZoneMenu(false, true);
		}
		else
		{
			MainManager.ModeChangeManager.SetModeZoneMenu(true, true);
		}
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionSetBuildMenu()
	{
		if(UIBuildMenuPanelScript.uiShiftHider.IS_ACTIVE)
		{
			// Closing goes through ModeChangeManager, like the other menus.
			MainManager.ModeChangeManager.SetModeBuildMenu(false);
		}
		else
		{
			// Opening runs the build panel's own button action with its current sort type, so the
			// build menu reopens on the sort it last used.
			UIBuildMenuPanelScript.ButtonAction(UIBuildMenuPanelScript.CurrentSortType);
		}
		AudioKeys.Play("aui_ui_click00");
	}

    public void ButtonActionSetTerrainJobMenu()
    {
		if (UITerrainJobMenuPanelScript.uiShiftHider.IS_ACTIVE)
		{
			// Same toggle pattern as the zone menu, with a single argument.
			MainManager.ModeChangeManager.SetModeTerrainJobMenu(false);
		}
		else
		{
			MainManager.ModeChangeManager.SetModeTerrainJobMenu(true);
		}
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionSetTerrainInfoMenu()
    {
		if (UITerrainInfoMenuPanelScript.uiShiftHider.IS_ACTIVE)
		{
			// Same toggle pattern, keyed on the terrain info panel's hider.
			MainManager.ModeChangeManager.SetModeTerrainInfoMenu(false);
		}
		else
		{
			MainManager.ModeChangeManager.SetModeTerrainInfoMenu(true);
		}
		AudioKeys.Play("aui_ui_click00");
	}

	// ==================================================================================================
	// Manual Selection...
	// ==================================================================================================
	public void SetUIMainSelectButtonPanelScriptBuildSelected()
    {
		// Only sets this button selected. Callers that want a single selection call
		// SetAllButtonsSelectedFalse first.
		UIMainSelectButtonPanelScriptBuild.SetSelected(true);
	}

	public void SetUIMainSelectButtonPanelScriptZonesSelected()
    {
		UIMainSelectButtonPanelScriptZones.SetSelected(true);
	}

	public void SetUIMainSelectButtonPanelScriptTerrainJobsSelected()
    {
		UIMainSelectButtonPanelScriptTerrainJobs.SetSelected(true);
	}

	public void SetUIMainSelectButtonPanelScriptTerrainInfoSelected()
    {
		UIMainSelectButtonPanelScriptTerrainInfo.SetSelected(true);
	}

    // ==================================================================================================
    // Manual Selection...
    // ==================================================================================================
    public void SetAllButtonsSelectedFalse()
    {
		// Clears the selected state on all four top-level buttons, with no sound and no mode
		// change.
		UIMainSelectButtonPanelScriptBuild.SetSelected(false);
		UIMainSelectButtonPanelScriptZones.SetSelected(false);
		UIMainSelectButtonPanelScriptTerrainJobs.SetSelected(false);
		UIMainSelectButtonPanelScriptTerrainInfo.SetSelected(false);
	}
}
