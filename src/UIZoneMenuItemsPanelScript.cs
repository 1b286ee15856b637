/*
 * Drives the item-zone menu. Init creates one collapsible dictionary section per item resource
 * type and sizes the scroll content to the sum of their heights. ReInit reads the main player's
 * current terrain zone, shows its name in the owner's menu color, passes the zone to every
 * section, and enables delete, edit and priority only for the main owner. Sections call ReInitSize
 * after opening or closing, and the button actions open the rename or delete dialogs or step the
 * zone's priority.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class UIZoneMenuItemsPanelScript : MonoBehaviour {
	[SerializeField]
	private UIShiftHider uiShiftHider;
	[SerializeField]
	private UINamePanelResizer uiNamePanelResizer;
	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonDelete;
	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonEdit;
	[SerializeField]
	private RectTransform contentDictSecion;
	[SerializeField]
	private GameObject prefabDictSection;
	[SerializeField]
	private RectTransform parentDictSecion;
	[SerializeField]
	private UIPriorityButtonPanelScript uiPriorityButton;

	/// <summary>
	/// Holds one section per resource type, created by Init; the size and refresh calls walk it in
	/// order.
	/// </summary>
	private List<UIZoneMenuItemDictionarySection> dictSlots = new List<UIZoneMenuItemDictionarySection>();

	public void Init() {
		prefabDictSection.gameObject.SetActive(false);
		float y = 0;
		int amount = System.Enum.GetValues(typeof(ItemFunctions.ITEM_RESOURCE_TYPE)).Length;
		// Enum value 0 gets no section; with five enum values, sections are built for 1 to 4.
		for(int i = 1; i < amount; i++) {
			UIZoneMenuItemDictionarySection ui = UITools.CreateAndLinkPanelPrefab<UIZoneMenuItemDictionarySection>(prefabDictSection, parentDictSecion, dictSlots);
			ui.gameObject.SetActive(true);
			ui.Init((ItemFunctions.ITEM_RESOURCE_TYPE)i);
			// Each section's YSize is set by the end of its Init, so the content height can be
			// summed here.
			y += ui.YSize;
		}
		// The sections' layout is rebuilt before the content height is set, and the content is
		// rebuilt after, so the scroll area matches the summed heights.
		LayoutRebuilder.ForceRebuildLayoutImmediate(parentDictSecion);
		contentDictSecion.sizeDelta = new Vector2(contentDictSecion.sizeDelta.x, y);
		LayoutRebuilder.ForceRebuildLayoutImmediate(contentDictSecion);
		uiPriorityButton.Init(ButtonActionPriorityUp, ButtonActionPriorityDown);
	}

	public void ReInit() {
		// Does nothing without a main player or a current zone, so the sections stay bound to
		// whatever zone they had.
		if(MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		TerrainZoneItems terrainZoneItems = MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems; 
		uiNamePanelResizer.ReInit(terrainZoneItems.Name, AIPlayerManager.GetGeneralMaterials(terrainZoneItems.NTIdentity.OwnerID).MCs.ColorMenuNamePanels);
		uiButtonDelete.SetEnabled(terrainZoneItems.NTIdentity.IsMainOwner());
		uiButtonEdit.SetEnabled(terrainZoneItems.NTIdentity.IsMainOwner());
		foreach(UIZoneMenuItemDictionarySection u in dictSlots) { u.ReInitFromTerrainZone(terrainZoneItems); }
		// Refreshes the priority button's enabled state and value for the same zone.
		SetPriorityActive();
	}

	public void ReloadRLF() {
		foreach(UIZoneMenuItemDictionarySection u in dictSlots) {
			u.ReloadRLF();
		}
	}

	/// <summary>
	/// Only redisplays the current priority; unlike SetPriorityActive it leaves the enabled state
	/// unchanged.
	/// </summary>
	public void ReInitOpen() {
		if(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		uiPriorityButton.ReInit(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.Priority, 9);
	}

	private void SetPriorityActive() {
		if(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		uiPriorityButton.SetEnabled(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.NTIdentity.IsMainOwner());
		uiPriorityButton.ReInit(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.Priority, 9);
	}

	/// <summary>
	/// Explorer locks change which entries are visible, so the section heights and then the content
	/// height are recomputed.
	/// </summary>
	public void ReInitExplorerMode() {
		foreach(UIZoneMenuItemDictionarySection u in dictSlots) {
			u.ReInitExplorerMode();
		}
		ReInitSize();
	}

	/// <summary>
	/// Sums the YSize that each section last computed; sections call this after their own ReSize.
	/// </summary>
	public void ReInitSize() {
		float y = 0;
		foreach(UIZoneMenuItemDictionarySection u in dictSlots) {
			y += u.YSize;
		}
		LayoutRebuilder.ForceRebuildLayoutImmediate(parentDictSecion);
		contentDictSecion.sizeDelta = new Vector2(contentDictSecion.sizeDelta.x, y);
		LayoutRebuilder.ForceRebuildLayoutImmediate(contentDictSecion);
	}

	public void ReInitSortStateTypes() {
		foreach(UIZoneMenuItemDictionarySection u in dictSlots) {
			u.ReInitSortStateType();
		}
	}

	/// <summary>
	/// Maps allowed, not allowed and any other state to yes, no and maybe sprites, dimmed when
	/// disabled.
	/// </summary>
	private void SetImageAllowed(Image image, TerrainZoneItems.SORT_TYPE_STATE state, bool isEnabled) {
		if(state == TerrainZoneItems.SORT_TYPE_STATE.ALLOWED) {
			image.sprite = MainManager.Constants.SPRITE_CHECKMARK_YES;
			image.color = isEnabled ? MainManager.Constants.COLOR_CHECKMARK_NORMAL : MainManager.Constants.COLOR_CHECKMARK_DISABLED;
		} else if(state == TerrainZoneItems.SORT_TYPE_STATE.NOT_ALLOWED) {
			image.sprite = MainManager.Constants.SPRITE_CHECKMARK_NO;
			image.color = isEnabled ? MainManager.Constants.COLOR_CHECKMARK_X_NORMAL : MainManager.Constants.COLOR_CHECKMARK_X_DISABLED;
		} else {
			image.sprite = MainManager.Constants.SPRITE_CHECKMARK_MAYBE;
			image.color = isEnabled ? MainManager.Constants.COLOR_CHECKMARK_M_NORMAL : MainManager.Constants.COLOR_CHECKMARK_M_DISABLED;
		}
	}

	public void ResetFromTerrainZoneItem() {
		ReInit();
	}

	/// <summary>
	/// Closing the menu is done by clearing the mode rather than by hiding this panel directly.
	/// </summary>
	public void ButtonActionClose() {
		MainManager.ModeChangeManager.SetModeNull();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// Opens the rename dialog with the zone's current name and the zone manager's send method as
	/// its result callback, and closes the confirm dialog so the two never show together.
	/// </summary>
	public void ButtonActionEdit() {
		if(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		MainManager.UIManager.UINameChangePanelScript.ReInitDefault(MainManager.TerrainZoneManager.SendSetNewTerrainZoneName, MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems, UIManager.POSITION_ITEMZONEMENU_NORMAL, MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.Name);
		MainManager.UIManager.UIIngameSurePanelScript.SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionDelete() {
		if(MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		// Asks for confirmation with the zone name; only a yes action is given, the player zone
		// controller's delete handler, and the rename dialog is closed.
		MainManager.UIManager.UIIngameSurePanelScript.ReInit(this, MainManager.MainPlayer.PlayerZoneController.ButtonDeleteActionYes, null, UIManager.POSITION_ITEMZONEMENU_NORMAL, "ui_ingame_suremenu_msg", MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.Name);
		MainManager.UIManager.UINameChangePanelScript.SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// Steps the priority up by one and shows the new value; the down action mirrors it with -1 and
	/// a deeper click.
	/// </summary>
	public void ButtonActionPriorityUp() {
		if(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.ChangePriority(1);
		uiPriorityButton.ReInit(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.Priority, 9);
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionPriorityDown() {
		if(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems == null) { return; }
		MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.ChangePriority(-1);
		uiPriorityButton.ReInit(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems.BCMPriorityController.Priority, 9);
		AudioKeys.Play("aui_ui_click00_deep");
	}

	/// <summary>
	/// Visibility goes through the shift hider rather than through GameObject activation.
	/// </summary>
	public void SetActive(bool isActive) {
		uiShiftHider.SetActive(isActive);
	}
}
