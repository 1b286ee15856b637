/*
 * Drives the panel where a player sets up one craft job on a crafting build component before
 * sending it. ReInit, ReInitCook or ReInitButcher opens it for a plain craft or dismantle, for a
 * kitchen or for a butcher. All three go through ReInitDefault, which stores the component and
 * rebuilds the CraftInfo job set that every later handler reads and changes. The count buttons,
 * the infinity toggle and the input field write to that job set and then call UpdatePanel to show
 * the stored value again. The cook slots call back to change the chosen items, and UpdateItems
 * then redraws them.
 */
using TMPro;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class UIBuildComponentCraftJobSetPanelScript : MonoBehaviour
{
	[SerializeField]
	private UIShiftHider uiShiftHider;

	// Item
	[SerializeField]
	private Image imageItem;

	[SerializeField]
	private TextMeshProUGUI textItem;

	// Button
	[SerializeField]
	private TMP_InputField inputFieldCount;

	[SerializeField]
	private TextMeshProUGUI textButton;

	// Scroll
	[SerializeField]
	private TextMeshProUGUI textRequired;

	[SerializeField]
	private List<UIItemSlotPanelScript> uiItemSlotPanelScripts = new List<UIItemSlotPanelScript>();

	[SerializeField]
	private RectTransform rectTransformContent;

	[SerializeField]
	private GameObject prefabCookItemSlot;

	[SerializeField]
	private Transform parentCookItemSlots;

	[SerializeField]
	private TextMeshProUGUI textFoodType;

	[SerializeField]
	private Button buttonFoodTypePrev;

	[SerializeField]
	private Button buttonFoodTypeNext;

	/// <summary>
	/// Index into the crafted food's PSIFoodCookInfos; reset to 0 on every open and moved by the
	/// prev/next buttons.
	/// </summary>
	private int foodTypeIndex;

	/// <summary>
	/// Pool of cook slots grown on demand by UpdateItems, reused across calls and never destroyed
	/// here.
	/// </summary>
	private List<UIBuildComponentCraftJobSetCookSlotPanelScript> uiCookSlots = new List<UIBuildComponentCraftJobSetCookSlotPanelScript>();

	[SerializeField]
	public UIMainSelectButtonPanelScript uiButtonInfo;

	// Value
	private BuildComponentCraft buildComponentCraft;

	/// <summary>
	/// Kitchen item count from the previous UpdateItems; a different count makes it hide every slot
	/// and re-show only the needed ones. Butcher mode sets it to -1, which no list count can equal,
	/// so the next kitchen draw always does that.
	/// </summary>
	private int lastCount;

	// Init
	public void ReInit(BuildComponentCraft buildComponentCraft, CraftInfo.CraftItem craftItem)
	{
		ReInitDefault(buildComponentCraft, craftItem);

		// Every slot is cleared first so slots left over from a longer list do not keep old items.
		foreach (UIItemSlotPanelScript a in uiItemSlotPanelScripts)
		{
			a.SetNull();
		}

		if (craftItem.CraftType == BuildComponentCraft.CRAFT_TYPE.DISMANTLE)
		{
			// Assumes uiItemSlotPanelScripts holds at least as many slots as the item list; a
			// longer list throws on indexing, here and in the craft branch below.
			for (int i = 0; i < craftItem.ItemUnitsDismantle.Count; i++)
			{
				uiItemSlotPanelScripts[i].ReInit(craftItem.ItemUnitsDismantle[i]);
			}

			textRequired.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_gain");
		}
		else
		{
			for (int i = 0; i < craftItem.ItemUnitsCraft.Count; i++)
			{
				uiItemSlotPanelScripts[i].ReInit(craftItem.ItemUnitsCraft[i]);
			}

			textRequired.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_requires");
		}
	}
	public void ReInitCook(BuildComponentCraft buildComponentCraft, CraftInfo.CraftItem craftItem)
	{
		ReInitDefault(buildComponentCraft, craftItem);
		UpdateTypeButtons();
		UpdateItems();
	}
	public void ReInitButcher(BuildComponentCraft buildComponentCraft, CraftInfo.CraftItem craftItem)
	{
		ReInitDefault(buildComponentCraft, craftItem);
		UpdateItems();
	}
	private void ReInitDefault(BuildComponentCraft buildComponentCraft, CraftInfo.CraftItem craftItem)
	{
		this.buildComponentCraft = buildComponentCraft;
		// Each open starts at the first food type.
		foodTypeIndex = 0;

		imageItem.sprite = craftItem.ItemUnit.Item.PSIItem.ItemSprite;
		textItem.text = craftItem.ItemUnit.Item.PSIItem.Title;

		uiShiftHider.SetActive(true);

		// Init craft job
		buildComponentCraft.CraftInfo.ReInitCraftJobSet(craftItem);
		// ReInitCraftJobSet above must run first, since this count and every later handler read
		// CraftJobSetT.
		inputFieldCount.text = (buildComponentCraft.CraftInfo.CraftJobSetT.IsInfinity ? "inf" : buildComponentCraft.CraftInfo.CraftJobSetT.Count.ToString());
		// Kitchen and butcher are picked by component type before the craft panel's static
		// CRAFT_TYPE is consulted, so they keep their own labels whichever mode that panel is in;
		// only butcher hides the info button.
		if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.KITCHEN)
		{
			uiButtonInfo.gameObject.SetActive(true);
			textButton.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_cook");

		}
		else if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.BUTCHER)
		{
			uiButtonInfo.gameObject.SetActive(false);
			textButton.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_butcher");
		}
		else if (UIBuildComponentCraftPanelScript.CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.CRAFT)
		{
			uiButtonInfo.gameObject.SetActive(true);
			textButton.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_craft");
		}
		else if (UIBuildComponentCraftPanelScript.CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.DISMANTLE)
		{
			uiButtonInfo.gameObject.SetActive(true);
			textButton.text = LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_dismantle");
		}
	}
	public void SetNull()
	{
		uiShiftHider.SetActive(false);
	}
	public void UpdatePanel()
	{
		if (buildComponentCraft.CraftInfo.CraftJobSetT.IsInfinity)
		{
			inputFieldCount.text = "inf";
		}
		else
		{
			inputFieldCount.text = MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponentCraft.CraftInfo.CraftJobSetT.Count.ToString();
		}
	}
	public void UpdateItems()
	{
		if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.KITCHEN)
		{
			// Requires the crafted item to be ItemFood; the cook info at foodTypeIndex selects
			// which food type's items are listed.
			PSIFoodCookInfo psiFoodCookInfo = ((ItemFood)buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos[foodTypeIndex];
			List<Item> items = ItemDataBase.GetFoodTypeItemListSL(psiFoodCookInfo.FoodType);

			// For example, going from 5 items to 3 hides every slot and re-shows slots 0 to 2;
			// with an unchanged count the slots are reused without toggling.
			bool shouldActivateAll = lastCount != items.Count;
			lastCount = items.Count;

			if (shouldActivateAll)
			{
				foreach (UIBuildComponentCraftJobSetCookSlotPanelScript a in uiCookSlots)
				{
					a.gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < items.Count; i++)
			{
				// A new slot is built from the prefab only when i reaches the pool size; the pool
				// list is passed in so the following index finds it there.
				UIBuildComponentCraftJobSetCookSlotPanelScript uiSlot = i == uiCookSlots.Count ? UITools.CreateAndLinkPanelPrefab<UIBuildComponentCraftJobSetCookSlotPanelScript>(prefabCookItemSlot, parentCookItemSlots, uiCookSlots) : uiCookSlots[i];
				uiSlot.Action = ButtonActionChangeItemCookID;

				// Kitchen passes the negation of ContainsItemInfo with type 0, whereas the butcher
				// branch passes it as is with the entry's own type.
				uiSlot.ReInit(items[i], psiFoodCookInfo.RequiredCount,
							  !CraftInfo.ContainsItemInfo(buildComponentCraft.CraftInfo.CraftJobSetT.ItemInfos, items[i].PSIItem.ID, 0),
							  0);
				
				if (shouldActivateAll)
				{
					uiSlot.gameObject.SetActive(true);
				}
			}
		}
		else if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.BUTCHER)
		{
			foreach (UIBuildComponentCraftJobSetCookSlotPanelScript a in uiCookSlots)
			{
				a.gameObject.SetActive(false);
			}

			lastCount = -1;

			// Counts used slots apart from i, so skipped entries leave no gap between shown slots.
			int currentUISlotIndex = 0;
			for (int i = 0; i < buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos.Count; i++)
			{
				Item item = ItemDataBase.GetItemByID<Item>(buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos[i].ItemID);
				ItemCombinedInfo itemCombinedInfo = ItemDataBase.GetItemCombinedInfoByID(item.PSIItem.ID);

				// An item with combined info is shown through that info; otherwise it is shown by
				// itself unless IsBlockedByCombinedInfo is set, in which case it gets no slot.
				if (itemCombinedInfo != null)
				{
					UIBuildComponentCraftJobSetCookSlotPanelScript uiSlot = currentUISlotIndex == uiCookSlots.Count ? UITools.CreateAndLinkPanelPrefab<UIBuildComponentCraftJobSetCookSlotPanelScript>(prefabCookItemSlot, parentCookItemSlots, uiCookSlots) : uiCookSlots[currentUISlotIndex];
					currentUISlotIndex++;
					uiSlot.Action = ButtonActionChangeItemCookID;

					uiSlot.ReInit(itemCombinedInfo, 1, CraftInfo.ContainsItemInfo(buildComponentCraft.CraftInfo.CraftJobSetT.ItemInfos, item.PSIItem.ID, buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos[i].Type),
								  buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos[i].Type);

					uiSlot.gameObject.SetActive(true);
				}
				else if (!item.PSIItem.IsBlockedByCombinedInfo)
				{
					UIBuildComponentCraftJobSetCookSlotPanelScript uiSlot = currentUISlotIndex == uiCookSlots.Count ? UITools.CreateAndLinkPanelPrefab<UIBuildComponentCraftJobSetCookSlotPanelScript>(prefabCookItemSlot, parentCookItemSlots, uiCookSlots) : uiCookSlots[currentUISlotIndex];
					currentUISlotIndex++;
					uiSlot.Action = ButtonActionChangeItemCookID;

					uiSlot.ReInit(item, 1, CraftInfo.ContainsItemInfo(buildComponentCraft.CraftInfo.CraftJobSetT.ItemInfos, item.PSIItem.ID, buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos[i].Type),
								  buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemInfos[i].Type);

					uiSlot.gameObject.SetActive(true);
				}
			}
		}

		// Rebuilds the content layout now so the scroll area fits the changed slot set in this
		// frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformContent);
	}
	private void UpdateTypeButtons()
	{
		List<PSIFoodCookInfo> psiFoodCookInfos = ((ItemFood)buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;
		textFoodType.text = ItemFoodManager.GetNameOfFoodType(psiFoodCookInfos[foodTypeIndex].FoodType);
		// With a single food type there is nothing to cycle to, so both arrows are disabled.
		buttonFoodTypeNext.interactable = psiFoodCookInfos.Count != 1;
		buttonFoodTypePrev.interactable = psiFoodCookInfos.Count != 1;
	}

	// Action
	public void ButtonActionChangeFoodType(int isNext)
	{
		List<PSIFoodCookInfo> psiFoodCookInfos = ((ItemFood)buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;
		// A positive isNext steps forward, zero or negative steps back; the label and slot list
		// are then redrawn for the new type.
		foodTypeIndex = Tools.GetNextMemeberOfListRepeat(psiFoodCookInfos, foodTypeIndex, isNext > 0);
		UpdateTypeButtons();
		UpdateItems();

		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionClose()
	{
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionCraft()
	{
		// The panel closes right after the job is sent.
		buildComponentCraft.SendAddCraftJob();
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionInfo()
	{
		MainManager.UIManager.UIItemInfoPanelScript.ReInit(buildComponentCraft.CraftInfo.CraftJobSetT.CraftItem.ItemUnit.Item, UIManager.POSITION_ITEM_MENU_CRAFT_INFO);
		AudioKeys.Play("aui_ui_click00");
	}
	public void InputFieldActionCount()
	{
		int newCount = buildComponentCraft.CraftInfo.CraftJobSetT.Count;
		string s = inputFieldCount.text;
		// Spaces are stripped first, so "1 000" parses as 1000. Text that still fails to parse,
		// such as "inf" or an empty field, leaves the count unchanged and UpdatePanel restores the
		// field.
		s = Regex.Replace(s, " ", string.Empty);
		bool isParsableToEpsInt = int.TryParse(s, out newCount);
		if (!isParsableToEpsInt) 
		{
			UpdatePanel();
			return;
		}

		// The sound plays only when the parsed value differs from the stored count.
		if (newCount != buildComponentCraft.CraftInfo.CraftJobSetT.Count)
		{
			AudioKeys.Play("aui_ui_inputfield00");
		}

		buildComponentCraft.CraftInfo.SetCraftJobSetCount(newCount);
		// The field is rewritten from the job set, so it shows what SetCraftJobSetCount actually
		// stored.
		UpdatePanel();
	}
	public void ButtonActionAddCount(int count)
	{
		// Unlike the input field, this hands count to ChangeCraftJobSetCount; the field then shows
		// the resulting stored count.
		buildComponentCraft.CraftInfo.ChangeCraftJobSetCount(count);

		UpdatePanel();
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionInfinity()
	{
		// Toggles infinity; UpdatePanel then shows "inf" or the number.
		buildComponentCraft.CraftInfo.SetCraftJobSetInfinity(!buildComponentCraft.CraftInfo.CraftJobSetT.IsInfinity);

		UpdatePanel();
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionChangeItemCookID(int itemID, byte type)
	{
		// Assigned as every cook slot's Action; the slots are redrawn so their selected state
		// follows the changed job set.
		buildComponentCraft.CraftInfo.ChangeCraftJobSetCookItems(itemID, type);

		UpdateItems();
	}

	public bool IsFocused()
	{
		// Lets callers tell whether the count field is being typed into.
		return inputFieldCount.isFocused;
	}
}
