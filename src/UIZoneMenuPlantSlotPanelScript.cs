/*
 * Selectable plant entry in the plant-zone menu, showing the plant's sprite, title and a selection
 * mark. Hovering brightens the panel, a left click selects the plant in the plants panel, and any
 * other button opens its info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UIZoneMenuPlantSlotPanelScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
	public ItemTerrainPlant ItemTerrainPlant;
	[SerializeField]
	private Image imageItem;
	[SerializeField]
	private Image imageMark;
	[SerializeField]
	private TextMeshProUGUI textPlantTitle;
	[SerializeField]
	private Image imagePanel;

	private bool isPointerIn;

	/// <summary>
	/// The mark is visible only for the selected plant; the hover color is reapplied so a reused
	/// slot keeps the correct shade.
	/// </summary>
	public void ReInit(ItemTerrainPlant item, bool isSelected) {
		ItemTerrainPlant = item;
		imageItem.sprite = item.PSIItem.ItemSprite;
		imageMark.enabled = isSelected;
		textPlantTitle.text = item.PSIItem.Title;
		UpdateSelected();
	}

	private void UpdateSelected() {
		if(isPointerIn) {
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_50;
		} else {
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
		}
	}

	public virtual void OnPointerClick(PointerEventData eventData) {
		if(eventData.button == PointerEventData.InputButton.Left) {
			MainManager.UIManager.UIMainActionMenusPanelScript.UIZoneMenuPanelScript.UIZoneMenuPlantsPanelScript.ButtonActionSelect(ItemTerrainPlant);
			// Selecting a plant also closes any open item info panel.
			MainManager.UIManager.UIItemInfoPanelScript.SetNull();
		} else {
			MainManager.UIManager.UIItemInfoPanelScript.ReInit(ItemTerrainPlant, UIManager.POSITION_PLANTZONEMENU_OUT);
			AudioKeys.Play("aui_ui_click00_deep");
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		isPointerIn = true;
		UpdateSelected();
	}

	public void OnPointerExit(PointerEventData eventData) {
		isPointerIn = false;
		UpdateSelected();
	} 
}
