/*
 * Shows a list of items as clickable slots, marks the currently selected one and passes the
 * clicked item to a callback supplied by the caller. ReInit places the panel, stores the callback,
 * reuses pooled slot panels and creates new ones only when the list outgrows the pool, then
 * rebuilds the layout. Slot clicks come back through ButtonActionSlot, which runs the callback
 * once and then clears it with SetNull. Init must run first so the prefab slot stays hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemSelectionPanelScript : MonoBehaviour
{
	[SerializeField] private RectTransform rectTransform;
	
	[SerializeField] private UIShiftHider uiShiftHider;
	
	[SerializeField] private GameObject prefabItemSelectionSlotPanel;
	[SerializeField] private Transform contentItemSelectionSlots;
	[SerializeField] private RectTransform rectTransformSlots;

	[SerializeField] private RectTransform rectTransformContent;

	private bool isActive;

	private Action<Item> action;

	/// <summary>
	/// Pool of slot panels that only grows; entries beyond the current item count stay hidden.
	/// </summary>
	private List<UIItemSelectionSlotPanelScript> uiItemSelectionSlotPanelScripts
		= new List<UIItemSelectionSlotPanelScript>();

	public void Init()
	{
		gameObject.SetActive(true);

		prefabItemSelectionSlotPanel.gameObject.SetActive(false);
	}

	public void ReInit(Action<Item> action, List<Item> items, Item itemSelected, Vector3 positionAndHeight)
	{
		if (!isActive)
		{
			isActive = true;
		}

		uiShiftHider.SetPosIn(positionAndHeight);
		uiShiftHider.SetActive(true);
		// Converting the Vector3 to a Vector2 drops z, so x and y set the position and z sets the
		// height. For example, (120, -40, 300) puts the panel at (120, -40) with a height of 300
		// and the width unchanged.
		rectTransform.anchoredPosition = positionAndHeight;
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, positionAndHeight.z);

		this.action = action;

		// Hiding every pooled slot first keeps leftovers from a longer earlier list from showing.
		foreach (var slotPanel in uiItemSelectionSlotPanelScripts)
		{
			slotPanel.gameObject.SetActive(false);
		}

		for (int i = 0; i < items.Count; i++)
		{
			if (i >= uiItemSelectionSlotPanelScripts.Count)
			{
				// The indexing on the next line assumes this call appends the new slot to the
				// pool.
				UITools.CreateAndLinkPanelPrefab(prefabItemSelectionSlotPanel, contentItemSelectionSlots,
					uiItemSelectionSlotPanelScripts);
			}

			var slot = uiItemSelectionSlotPanelScripts[i];
			slot.ReInit(items[i], ButtonActionSlot);
			slot.gameObject.SetActive(true);
			slot.SetSelected(items[i] == itemSelected);
		}

		ResetContent();
	}

	private void ResetContent()
	{
		// The slots are rebuilt first so their size is final before it is copied to the content,
		// which is then rebuilt with that size.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformSlots);
		rectTransformContent.sizeDelta = rectTransformSlots.sizeDelta;
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformContent);
	}
	
	public void RemoveNpc(Npc npc)
	{
	}

	public void ButtonActionSlot(Item item)
	{
		// Clicks after SetNull still arrive here, so nothing runs when no callback is currently
		// set.
		if (action != null)
		{
			action.Invoke(item);
			// Clearing after the call makes each opening a single selection, so later clicks do
			// nothing.
			SetNull();
			AudioKeys.Play("aui_ui_click00");
		}
	}

	public void ButtonActionClose()
	{
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	public void SetNull()
	{
		isActive = false;
		action = null;
		uiShiftHider.SetActive(false);
	}
}
