/*
 * Popup listing NPCs for one purpose (bed, grave, doctor or space program) that passes the clicked
 * NPC to a single-use callback. The public ReInit stores the position, callback, type and
 * referenced object, then the private ReInit chooses the NPC list for the type, fills pooled slots
 * and rebuilds the layout. Each slot receives the type and may hide itself according to it.
 * TryReInitFace and ReInitFromNpsChange refresh the open list using the stored type.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UINpcSelectionPanelScript : MonoBehaviour
{
	public enum TYPE
	{
		BED,
		GRAVE,
		DOCTOR,
		SPACE_PROGRAM,
	}
	
	public enum GRAVE_TYPE
	{
		YOURS,
		OTHERS
	}

	[SerializeField] private RectTransform rectTransform;
	[SerializeField] private UIShiftHider uiShiftHider;

	[SerializeField] private GameObject prefabNpcSelectionSlotPanel;
	[SerializeField] private Transform parentSlots;
	[SerializeField] private RectTransform rectTransformSlots;
	
	[SerializeField] private RectTransform rectTransformContent;

	private bool isActive;

	private Action<Npc> action;

	/// <summary>
	/// Read only for BED, through an `as` cast to BuildComponentBed, which yields null for any
	/// other object type.
	/// </summary>
	private object ReferencedObject;

	private TYPE type;

	private GRAVE_TYPE graveType;

	private List<UINpcSelectionSlotPanelScript> uiSlots =
		new List<UINpcSelectionSlotPanelScript>();

	public void Init()
	{
		prefabNpcSelectionSlotPanel.gameObject.SetActive(false);
	}

	public void TryReInitFace(Creature creature)
	{
		// Refreshes only while open, and only the slots whose npc is the given creature.
		if (!isActive)
		{
			return;
		}

		for (int i = 0; i < uiSlots.Count; i++)
		{
			if (uiSlots[i].npc == creature)
			{
				uiSlots[i].ReInit(uiSlots[i].npc, type);
			}
		}
	}

	public void ReInit(Action<Npc> action, Vector3 positionAndHeight, TYPE type, int ownerID,
		object referencedObject = null)
	{
		// Set before the private ReInit, which picks the list from this value.
		this.type = type;
		
		if (!isActive)
		{
			isActive = true;
		}

		uiShiftHider.SetPosIn(positionAndHeight);
		uiShiftHider.SetActive(true);
		rectTransform.anchoredPosition = positionAndHeight;
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x,  positionAndHeight.z);

		this.action = action;
		ReferencedObject = referencedObject;

		ReInit(ownerID);
	}

	private void ReInit(int ownerID)
	{
		List<Npc> npcs = null; 

		if (type == TYPE.BED)
		{
			npcs
				= NpcManager.GetALlNpcsOfOwnerAndRelationShipInSameBed(ownerID,
					ReferencedObject as BuildComponentBed);
		}
		else if (type == TYPE.GRAVE)
		{
			npcs = NpcManager.GetAllNpcsOfOwnerHostileAndNeutralDead(ownerID);
		}
		else if (type == TYPE.DOCTOR)
		{
			npcs = NpcManager.GetAllNpcsOfOwner(ownerID);
		}
		else if (type == TYPE.SPACE_PROGRAM)
		{
			npcs = NpcManager.GetAllAliveNpcsOfOwner(ownerID);
		}

		// Every pooled slot is hidden here, and slot ReInit shows its row again, so only rows for
		// the current list appear.
		for (int i = 0; i < uiSlots.Count; i++)
		{
			uiSlots[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < npcs.Count; i++)
		{
			var uiSlot
				= i < uiSlots.Count ? uiSlots[i] : UITools.CreateAndLinkPanelPrefab(prefabNpcSelectionSlotPanel, parentSlots, uiSlots);

			uiSlot.ReInit(npcs[i], type);
		}

		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformSlots);
		// Only the height is copied from the slots; the content keeps its width.
		rectTransformContent.sizeDelta = new Vector2(rectTransformContent.sizeDelta.x, rectTransformSlots.sizeDelta.y);
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformContent);
	}

	private void ButtonActionSwitchYours()
	{
		graveType = GRAVE_TYPE.YOURS;
		ReInit(NTSettings.MAIN_OWNER_ID);
	}

	private void ButtonActionSwitchOthers()
	{
		graveType = GRAVE_TYPE.OTHERS;
		ReInit(NTSettings.MAIN_OWNER_ID);
	}

	/// <summary>
	/// Rebuilds the list for the given owner, keeping the stored type, callback and referenced
	/// object.
	/// </summary>
	public void ReInitFromNpsChange(int ownerID)
	{
		ReInit(ownerID);
	}

	public void ButtonActionSlot(Npc npc)
	{
		if (action != null)
		{
			action.Invoke(npc);
			// Clearing after the call limits each opening to one selection.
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
