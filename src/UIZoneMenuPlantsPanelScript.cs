using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plant page of the zone menu: one slot per plant that can be grown, with the plant of the shown
/// plant zone marked. Picking a slot (ButtonActionSelect) asks the zone to grow that plant.
/// </summary>
public class UIZoneMenuPlantsPanelScript : MonoBehaviour {
	[SerializeField]
	private GameObject prefabSlot = null;
	[SerializeField]
	private Transform parentSlots = null;

	private readonly List<UIZoneMenuPlantSlotPanelScript> uiSlots = new List<UIZoneMenuPlantSlotPanelScript>();

	/// <summary>
	/// The zone shown; null while no plant zone is selected.
	/// </summary>
	public TerrainZonePlants TerrainZonePlants;

	/// <summary>
	/// Makes a slot for every plant in the item database.
	/// </summary>
	public void Init() {
		foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemTerrainPlant))) {
			ItemTerrainPlant plant = item as ItemTerrainPlant;
			if (plant == null) {
				continue;
			}
			UIZoneMenuPlantSlotPanelScript slot = UITools.CreateAndLinkPanelPrefab<UIZoneMenuPlantSlotPanelScript>(prefabSlot, parentSlots, uiSlots);
			slot.ReInit(plant, false);
		}
	}

	/// <summary>
	/// Shows the zone and marks its plant.
	/// </summary>
	public void ReInit(TerrainZonePlants terrainZonePlants) {
		TerrainZonePlants = terrainZonePlants;
		gameObject.SetActive(terrainZonePlants != null);
		UpdateSlots();
	}

	public void ButtonActionSelect(ItemTerrainPlant itemTerrainPlant) {
		if (TerrainZonePlants == null || itemTerrainPlant == null) {
			return;
		}
		TerrainZonePlants.NTSendSetPlant(itemTerrainPlant);
		AudioKeys.Play("aui_ui_click00");
	}

	public void SetNull() {
		TerrainZonePlants = null;
		gameObject.SetActive(false);
	}

	private void UpdateSlots() {
		ItemTerrainPlant allowed = TerrainZonePlants != null ? TerrainZonePlants.ItemTerrainPlantAllowed : null;
		foreach (UIZoneMenuPlantSlotPanelScript slot in uiSlots) {
			slot.ReInit(slot.ItemTerrainPlant, slot.ItemTerrainPlant == allowed);
		}
	}
}
