/*
 * Header strip of a dictionary section: a click forwards to the linked section's open/close
 * toggle, and hovering switches the panel between two background shades.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UIZoneMenuItemDictionarySectionHead : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

	[SerializeField]
	private TextMeshProUGUI textTitle;
	[SerializeField]
	private Image imagePanel;
	public UIZoneMenuItemDictionarySection uSec;
	private bool isPointerIn;

	/// <summary>
	/// Must run before any click, since OnPointerClick calls into uSec; it also sets the initial
	/// non-hover color.
	/// </summary>
	public void Init(UIZoneMenuItemDictionarySection u) {
		uSec = u;
		UpdateSelected();
	}

	public virtual void OnPointerClick(PointerEventData eventData) {
		uSec.ButtonActionOpenClose();
	}

	private void UpdateSelected() {
		if(isPointerIn) {
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_45;
		} else {
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_35;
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
