/*
 * Top-level zone menu holding the item, plant and trade submenus and one select button for each;
 * the buttons switch the game into the matching zone-creation mode, and the highlight helpers mark
 * which one is chosen.
 */
using UnityEngine;

public class UIZoneMenuPanelScript : MonoBehaviour {
	[SerializeField]
	public UIShiftHider uiShiftHider;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIButtonSelectItemZone;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIButtonSelectPlantZone;
	[SerializeField]
	public UIMainSelectButtonPanelScript UIButtonSelectTradeZone;
	[SerializeField]
	public UIZoneMenuItemsPanelScript UIZoneMenuItemsPanelScript;
	[SerializeField]
	public UIZoneMenuPlantsPanelScript UIZoneMenuPlantsPanelScript;
	[SerializeField]
	public UIZoneMenuTradePanelScript UIZoneMenuTradePanelScript;

	/// <summary>
	/// Each submenu object is activated before its Init and then hidden through its own
	/// SetActive(false) or SetNull, so all three start closed.
	/// </summary>
	public void Init() {
		UIZoneMenuItemsPanelScript.gameObject.SetActive(true);
		UIZoneMenuPlantsPanelScript.gameObject.SetActive(true);
		UIZoneMenuTradePanelScript.gameObject.SetActive(true);
		UIZoneMenuItemsPanelScript.Init();
		UIZoneMenuPlantsPanelScript.Init();
		UIZoneMenuTradePanelScript.Init();
		UIZoneMenuItemsPanelScript.SetActive(false);
		UIZoneMenuPlantsPanelScript.SetNull();
		UIZoneMenuTradePanelScript.SetNull();
	}

	/// <summary>
	/// The single-select setters below never clear the other buttons, so this is meant to run
	/// before one of them.
	/// </summary>
	public void SetAllUIButtonsSelectSelectedFalse() {
		UIButtonSelectItemZone.SetSelected(false);
		UIButtonSelectPlantZone.SetSelected(false);
		UIButtonSelectTradeZone.SetSelected(false);
	}

	public void SetUIButtonSelectItemZoneSelected() {
		UIButtonSelectItemZone.SetSelected(true);
	}

	public void SetUIButtonSelectPlantZoneSelected() {
		UIButtonSelectPlantZone.SetSelected(true);
	}

	public void SetUIButtonSelectTradeZoneSelected() {
		UIButtonSelectTradeZone.SetSelected(true);
	}

	public void ButtonActionTerrainZoneItems() {
		// The menu reacts to ModeChangeManager; this only requests the item-zone creation mode and
		// plays the click.
		MainManager.ModeChangeManager.SetModeZoneMenuMode(PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_ITEMS);
		AudioKeys.Play("aui_ui_click00");
    }

	public void ButtonActionTerrainZonePlants() {
		MainManager.ModeChangeManager.SetModeZoneMenuMode(PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_PLANTS);
		AudioKeys.Play("aui_ui_click00");
    }

	public void ButtonActionTerrainZoneTrade() {
		MainManager.ModeChangeManager.SetModeZoneMenuMode(PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_TRADE);
		AudioKeys.Play("aui_ui_click00");
    }

	public void SetActive(bool isActive) {
		uiShiftHider.SetActive(isActive);
	}
}
