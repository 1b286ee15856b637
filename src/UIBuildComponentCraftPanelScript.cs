using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Craft part of the build component menu: whether the crafting station's list shows crafting or
/// dismantling, the station's recipes of that kind (a click opens the job panel for one) and its
/// queue of craft jobs. The choice is static, as the craft job panels read it without a reference
/// (UIBuildComponentCraftPanelScript.CRAFT_TYPE), and stays when another station is opened.
/// </summary>
public class UIBuildComponentCraftPanelScript : MonoBehaviour
{
	public static BuildComponentCraft.CRAFT_TYPE CRAFT_TYPE = BuildComponentCraft.CRAFT_TYPE.CRAFT;

	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonCraft = null;
	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonDismantle = null;
	[SerializeField]
	private UIBuildComponentCraftJobTypeSelectPanelScript uiBuildComponentCraftJobTypeSelectPanelScript = null;

	[SerializeField]
	private GameObject prefabCraftItemSlot = null;
	[SerializeField]
	private Transform parentCraftItemSlots = null;
	[SerializeField]
	private GameObject prefabCraftJobSlot = null;
	[SerializeField]
	private Transform parentCraftJobSlots = null;

	private readonly List<UIBuildComponentCraftItemSlotPanelScript> uiCraftItemSlots = new List<UIBuildComponentCraftItemSlotPanelScript>();
	private readonly List<UIBuildComponentCraftJobSlotPanelScript> uiCraftJobSlots = new List<UIBuildComponentCraftJobSlotPanelScript>();

	private BuildComponentCraft buildComponentCraft;

	public void Init()
	{
		UpdateButtons();
	}

	/// <summary>
	/// The station's menu is opened: the craft or dismantle choice comes in, with the lists.
	/// </summary>
	public void ReInitOpen(BuildComponentCraft buildComponentCraft)
	{
		uiBuildComponentCraftJobTypeSelectPanelScript.ReInit(buildComponentCraft);
		ReInit(buildComponentCraft);
	}

	/// <summary>
	/// One slot per recipe of the chosen kind and one per queued job, in queue order; slots left
	/// over from a longer list are hidden and reused later.
	/// </summary>
	public void ReInit(BuildComponentCraft buildComponentCraft)
	{
		this.buildComponentCraft = buildComponentCraft;
		List<CraftInfo.CraftItem> craftItems = CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.DISMANTLE ? buildComponentCraft.CraftInfo.CraftItemsDismantle : buildComponentCraft.CraftInfo.CraftItemsCraft;
		ReInitSlots(uiCraftItemSlots, prefabCraftItemSlot, parentCraftItemSlots, craftItems, (slot, craftItem) => slot.ReInit(buildComponentCraft, craftItem));
		ReInitSlots(uiCraftJobSlots, prefabCraftJobSlot, parentCraftJobSlots, buildComponentCraft.CraftInfo.CraftJobs, (slot, craftJob) => slot.ReInit(buildComponentCraft, craftJob));
	}

	private static void ReInitSlots<T, TValue>(List<T> slots, GameObject prefab, Transform parent, List<TValue> values, Action<T, TValue> reInit) where T : Component
	{
		for (int i = 0; i < values.Count; i++)
		{
			T slot = i < slots.Count ? slots[i] : UITools.CreateAndLinkPanelPrefab<T>(prefab, parent, slots);
			slot.gameObject.SetActive(true);
			reInit(slot, values[i]);
		}
		for (int i = values.Count; i < slots.Count; i++)
		{
			slots[i].gameObject.SetActive(false);
		}
	}

	public void ButtonActionCraftType(BuildComponentCraft.CRAFT_TYPE craftType)
	{
		CRAFT_TYPE = craftType;
		UpdateButtons();
		if (buildComponentCraft != null)
		{
			ReInit(buildComponentCraft);
		}
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionCancel()
	{
		buildComponentCraft.SendCancelCraftJob();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionAutoSwitch()
	{
		buildComponentCraft.ChangeAutoSwitchClient();
		AudioKeys.Play("aui_ui_click00");
	}

	private void UpdateButtons()
	{
		if (uiButtonCraft != null)
		{
			uiButtonCraft.SetSelected(CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.CRAFT);
		}
		if (uiButtonDismantle != null)
		{
			uiButtonDismantle.SetSelected(CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.DISMANTLE);
		}
	}
}
