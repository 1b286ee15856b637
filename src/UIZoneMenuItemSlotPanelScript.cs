/*
 * Item slot button in the zone menu that shows an item's sprite and a yes/no mark; a left press
 * runs the callback given to ReInit with the item, and a right press opens the item info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class UIZoneMenuItemSlotPanelScript : UIMainSelectButtonPanelScript, IPointerDownHandler {
	[SerializeField]
	private Image imageItem;
	[SerializeField]
	private Image imageMark;
	public Item Item;
	public Action<Item> Action;

	public void ReInit(Item item, Action<Item> action) {
		Item = item;
		imageItem.sprite = Item.PSIItem.ItemSprite;
		Action = action;
	}

	/// <summary>
	/// The mark colors are dimmed when the button is disabled, as reported by the base class's
	/// IsEnabled.
	/// </summary>
	public void SetOnOff(bool isOnOff) {
		if(isOnOff) {
			imageMark.sprite = MainManager.Constants.SPRITE_CHECKMARK_YES;
			imageMark.color = IsEnabled ? MainManager.Constants.COLOR_CHECKMARK_NORMAL : MainManager.Constants.COLOR_CHECKMARK_DISABLED;
		} else {
			imageMark.sprite = MainManager.Constants.SPRITE_CHECKMARK_NO;
			imageMark.color = IsEnabled ? MainManager.Constants.COLOR_CHECKMARK_X_NORMAL : MainManager.Constants.COLOR_CHECKMARK_X_DISABLED;
		}
	}

	public override void SetEnabled(bool isEnabled) {
		base.SetEnabled(isEnabled);
	}

	public void OnPointerDown(PointerEventData eventData) {
		// Disabled slots ignore every press, including the right press that opens the info panel.
		if(!IsEnabled) { return; }
		if(eventData.button == PointerEventData.InputButton.Left) {
			Action.Invoke(Item);
			AudioKeys.Play("aui_ui_click00");
		} else if(eventData.button == PointerEventData.InputButton.Right) {
			MainManager.UIManager.UIItemInfoPanelScript.ReInit(Item, UIManager.POSITION_ITEMZONEMENU_NORMAL);
			AudioKeys.Play("aui_ui_click00_deep");
		}
	}
}
