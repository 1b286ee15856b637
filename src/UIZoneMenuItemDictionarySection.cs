/*
 * Builds and maintains one collapsible section of the item-zone menu for a single item resource
 * type. Init fills it with entry panels cloned from a hidden template, and the head's click
 * toggles IsOpen, which shows or hides the entries and recomputes YSize. The enclosing items panel
 * sums YSize over its sections, so every visibility change ends in ReSize. Once a terrain zone is
 * bound through ReInitFromTerrainZone, two check marks show and change that zone's default and
 * special sort state for this type, and only the main owner can change them.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIZoneMenuItemDictionarySection : MonoBehaviour {

	[SerializeField]
	private RectTransform rectTransform;
	[SerializeField]
	private TextMeshProUGUI textTitle;
	[SerializeField]
	private TextMeshProUGUI textTitle2;
	[SerializeField]
	private Image imageArrowUp;
	[SerializeField]
	private Image imageArrowDown;
	[SerializeField]
	private Image imageSortStateTypeDefault;
	[SerializeField]
	private Image imageSortStateTypeSpecial;
	[SerializeField]
	private UIButtonCheckMark uiCheckMarkStateDefault;
	[SerializeField]
	private UIButtonCheckMark uiCheckMarkStateSpecial;
	[SerializeField]
	private GameObject prefabSlot;
	[SerializeField]
	private RectTransform parentSlot;
	/// <summary>
	/// Every entry created by InitSlots is created with this list passed to
	/// CreateAndLinkPanelPrefab; all visibility, reload and sizing loops walk it.
	/// </summary>
	private List<UIZoneMenuItemDictionaryEntry> uiSlots = new List<UIZoneMenuItemDictionaryEntry>();
	/// <summary>
	/// Height of the section header and of each visible entry; ReSize multiplies it by the visible
	/// entry count.
	/// </summary>
	[SerializeField]
	private float yAdd = 30;

	[SerializeField]
	public UIZoneMenuItemDictionarySectionHead uiZoneMenuItemDictionarySectionHead;
	public ItemFunctions.ITEM_RESOURCE_TYPE ItemResourceType;
	public TerrainZoneItems TerrainZoneItems;
	public bool IsOpen;
	/// <summary>
	/// Height last set by ReSize, read by the items panel when it sizes its scroll content.
	/// </summary>
	public float YSize;

	public void Init(ItemFunctions.ITEM_RESOURCE_TYPE itemResourceType) {
		// Both check marks share one handler, which tells them apart by reference.
		uiCheckMarkStateDefault.SetActionDown(ButtonActionChangeStortStateType);
		uiCheckMarkStateSpecial.SetActionDown(ButtonActionChangeStortStateType);
		uiZoneMenuItemDictionarySectionHead.Init(this);
		// The template stays hidden; each clone is activated explicitly after creation.
		prefabSlot.gameObject.SetActive(false);
		ItemResourceType = itemResourceType;
		textTitle.text = ItemFunctions.GetItemResourceTypeName(ItemResourceType);
		InitSlots();
		// Applies the current IsOpen to the new entries and computes the first YSize, which the
		// items panel reads right after Init.
		ReInitOpen();
		// Only corpses have a second, special sort state, so its check mark and second title are
		// shown for that type alone.
		if(itemResourceType != ItemFunctions.ITEM_RESOURCE_TYPE.CORPSE) { uiCheckMarkStateSpecial.gameObject.SetActive(false); textTitle2.enabled = false; }
		else { uiCheckMarkStateSpecial.gameObject.SetActive(true); textTitle2.enabled = true; textTitle2.text = LanguageManager.GetEntry("ui_ingame_resource_decay_type_decomposing"); }
	}

	/// <summary>
	/// Refreshes the localized texts after a language change, including every entry.
	/// </summary>
	public void ReloadRLF() {
		textTitle.text = ItemFunctions.GetItemResourceTypeName(ItemResourceType);
		if(ItemResourceType == ItemFunctions.ITEM_RESOURCE_TYPE.CORPSE) {
			textTitle2.text = LanguageManager.GetEntry("ui_ingame_resource_decay_type_decomposing");
		}
		foreach(UIZoneMenuItemDictionaryEntry u in uiSlots) {
			u.ReloadRLF();
		}
	}

	/// <summary>
	/// Creates entries for the resource items of this type in three ways: quest items collapse into
	/// one entry, items with combined info get an entry built from that info, and items blocked by
	/// combined info are skipped.
	/// </summary>
	private void InitSlots() {
		List<Item> l = ItemDataBase.GetResourceItemListSL(ItemResourceType);
		byte c = 0;
		for(int i = 0; i < l.Count; i++) {
			// For QUEST the loop builds one entry for the all-quest-items resource and stops, so
			// an empty list yields no entry at all.
			if(ItemResourceType == ItemFunctions.ITEM_RESOURCE_TYPE.QUEST) {
				ItemResource it = ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_ALLQUESTITEMS);
				UIZoneMenuItemDictionaryEntry u = UITools.CreateAndLinkPanelPrefab<UIZoneMenuItemDictionaryEntry>(prefabSlot, parentSlot, uiSlots);
				u.gameObject.SetActive(true);
				u.Init(it, true, c);
				break;
			}
			ItemCombinedInfo iCI = ItemDataBase.GetItemCombinedInfoByID(l[i].PSIItem.ID);
			if(iCI != null) {
				UIZoneMenuItemDictionaryEntry uCI = UITools.CreateAndLinkPanelPrefab<UIZoneMenuItemDictionaryEntry>(prefabSlot, parentSlot, uiSlots);
				uCI.gameObject.SetActive(true);
				uCI.Init(iCI, true, c);
				continue;
			}
			// Items covered by another item's combined info are left out so they are not listed
			// twice.
			if(l[i].PSIItem.IsBlockedByCombinedInfo) { continue; }
			UIZoneMenuItemDictionaryEntry ui = UITools.CreateAndLinkPanelPrefab<UIZoneMenuItemDictionaryEntry>(prefabSlot, parentSlot, uiSlots);
			ui.gameObject.SetActive(true);
			ui.Init(l[i], true, c);
			// A colonist item is processed twice: with c 0 the code sets c to 1 and steps i back,
			// so the next pass builds a second entry for the same item with c 1 and then resets c.
			// A colonist at i 3 gives entries (3, 0) and (3, 1) before i moves on to 4.
			if(l[i] is ItemColonist) {
				if(c == 0) { c++; i--; } else { c = 0; }
			}
		}
		ReSize();
	}

	/// <summary>
	/// An entry is shown only when the section is open and its item is not explorer-locked for the
	/// main owner.
	/// </summary>
	public void ReInitExplorerMode() {
		foreach(UIZoneMenuItemDictionaryEntry u in uiSlots) {
			u.gameObject.SetActive(IsOpen && !ItemExplorationManager.IsItemExplorerLocked(u.Item, NTSettings.MAIN_OWNER_ID));
		}
		ReSize();
	}

	public void ButtonActionOpenClose() {
		IsOpen = !IsOpen;
		if(IsOpen) { AudioKeys.Play("aui_ui_click00"); }
		else { AudioKeys.Play("aui_ui_click00_deep"); }
		ReInitOpen();
		// This section's YSize has just changed, so the parent panel must re-sum all section
		// heights.
		MainManager.UIManager.UIMainActionMenusPanelScript.UIZoneMenuPanelScript.UIZoneMenuItemsPanelScript.ReInitSize();
	}

	/// <summary>
	/// Switches the arrow icons and entry visibility; a closed section hides every entry whatever
	/// its explorer lock.
	/// </summary>
	private void ReInitOpen() {
		if(IsOpen) {
			imageArrowUp.enabled = false;
			imageArrowDown.enabled = true;
			foreach(UIZoneMenuItemDictionaryEntry u in uiSlots) {
				u.gameObject.SetActive(!ItemExplorationManager.IsItemExplorerLocked(u.Item, NTSettings.MAIN_OWNER_ID));
			}
		} else {
			imageArrowUp.enabled = true;
			imageArrowDown.enabled = false;
			foreach(UIZoneMenuItemDictionaryEntry u in uiSlots) {
				u.gameObject.SetActive(false);
			}
		}
		ReSize();
	}

	/// <summary>
	/// Binds the zone, lets only its main owner use the check marks, passes the zone to every entry
	/// and refreshes the sort icons.
	/// </summary>
	public void ReInitFromTerrainZone(TerrainZoneItems terrainZoneItems) {
		this.TerrainZoneItems = terrainZoneItems;
		uiCheckMarkStateDefault.SetEnabled(this.TerrainZoneItems.NTIdentity.IsMainOwner());
		uiCheckMarkStateSpecial.SetEnabled(this.TerrainZoneItems.NTIdentity.IsMainOwner());
		foreach(UIZoneMenuItemDictionaryEntry u in uiSlots) {
			u.ReInitFromTerrainZone(terrainZoneItems);
		}
		ReInitSortStateType();
	}

	public void ReInitSortStateType() {
		// There is nothing to show before a zone has been bound.
		if(TerrainZoneItems == null) { return; }
		// SortStateTypes is indexed by resource type; the icons are dimmed when the viewer is not
		// the main owner.
		SetImageAllowed(imageSortStateTypeDefault, TerrainZoneItems.SortStateTypes[ItemResourceType].SortStateTypeDefault, TerrainZoneItems.NTIdentity.IsMainOwner());
		SetImageAllowed(imageSortStateTypeSpecial, TerrainZoneItems.SortStateTypes[ItemResourceType].SortStateTypeSpecial, TerrainZoneItems.NTIdentity.IsMainOwner());
	}

	/// <summary>
	/// Rebuilds the entry layout first, then sets the height to the header plus yAdd per visible
	/// entry when open. With yAdd 30 and four visible entries an open section is 30 + 120 = 150
	/// high; a closed one is 30.
	/// </summary>
	private void ReSize() {
		LayoutRebuilder.ForceRebuildLayoutImmediate(parentSlot);
		YSize = yAdd + (IsOpen ? (GetSize()) : 0);
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, YSize);
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
	}

	/// <summary>
	/// Counts by activeSelf, so explorer-locked entries hidden by ReInitOpen add no height.
	/// </summary>
	private float GetSize() {
		float h = 0;
		foreach(UIZoneMenuItemDictionaryEntry e in uiSlots) {
			if(e.gameObject.activeSelf) {
				h += yAdd;
			}
		}
		return h;
	}

	/// <summary>
	/// Maps the three sort states to yes, no and maybe sprites, each with a normal or a disabled
	/// color.
	/// </summary>
	private void SetImageAllowed(Image image, TerrainZoneItems.SORT_TYPE_STATE state, bool isEnabled) {
		if(TerrainZoneItems == null) { return; }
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

	/// <summary>
	/// Ignored without a zone or for other owners; the default check mark selects state index 0 and
	/// the special one 1, and the whole section is then refreshed from the zone.
	/// </summary>
	public void ButtonActionChangeStortStateType(UIButtonCheckMark u) {
		if(TerrainZoneItems == null || !TerrainZoneItems.NTIdentity.IsMainOwner()) { return; }
		TerrainZoneItems.ChangeSortStateType(ItemResourceType, u == uiCheckMarkStateDefault ? (byte) 0 : (byte) 1);
		ReInitFromTerrainZone(TerrainZoneItems);
		AudioKeys.Play("aui_ui_checkbox00");
	}
}
