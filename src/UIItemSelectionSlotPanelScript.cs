/*
 * One row in the item selection list, showing the item's sprite and title, a selection mark and a
 * hover tint. A left click is sent to the shared selection panel's ButtonActionSlot, and any other
 * button only plays a sound.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIItemSelectionSlotPanelScript :
	MonoBehaviour,
	IPointerClickHandler,
	IPointerEnterHandler,
	IPointerExitHandler
{
	[SerializeField] private Image imageItem;
	[SerializeField] private Image imageMark;
	
	[SerializeField] private TextMeshProUGUI textTitle;

	[SerializeField] private Image imagePanel;

	private Item item;
	
	private Action<Item> action;

	private bool isPointerIn;

	public void ReInit(Item item, Action<Item> action)
	{
		this.item = item;
		this.action = action;
		
		imageItem.sprite = item.PSIItem.ItemSprite;
		textTitle.text = item.PSIItem.Title;

		// A pooled row may be reused while the pointer is over it, so the tint is reapplied from
		// isPointerIn.
		UpdateSelected();
	}

	public void SetSelected(bool isSelected)
	{
		imageMark.enabled = isSelected;
	}

	public void ButtonActionItem()
	{
		// Uses the callback stored by ReInit, so ReInit must have run first.
		action.Invoke(item);
	}

	private void UpdateSelected()
	{
		if (isPointerIn)
		{
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_50;
		}
		else
		{
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
		}
	}

	#region Input

	public virtual void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			// The panel ignores this once its own callback has been cleared, so a row clicked
			// after a selection has no effect.
			MainManager.UIManager.UIItemSelectionPanelScript.ButtonActionSlot(item);
		}
		else
		{
			AudioKeys.Play("aui_ui_click00_deep");
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		isPointerIn = true;
		UpdateSelected();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		isPointerIn = false;
		UpdateSelected();
	}

	#endregion
}
