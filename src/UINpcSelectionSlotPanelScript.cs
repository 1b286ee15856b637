/*
 * One row in the NPC selection list, showing a face, first name, up to two info lines, a mark and
 * a hover tint. ReInit resets the row to defaults and then applies rules for the list type. Those
 * rules set the info text, decide when the mark shows and decide when the row hides itself: grave
 * lists hide living NPCs, and the other types hide dead ones. Clicks pass the stored npc to the
 * shared panel's ButtonActionSlot.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UINpcSelectionSlotPanelScript :
	MonoBehaviour,
	IPointerClickHandler,
	IPointerEnterHandler,
	IPointerExitHandler
{
	[SerializeField] private Image imagePanel;
	[SerializeField] private UINpcFaceSetPanelScript uiNpcFaceSetPanelScript;

	[SerializeField] private TextMeshProUGUI textNpcName;
	[SerializeField] private TextMeshProUGUI textInfo0;
	[SerializeField] private TextMeshProUGUI textInfo1;

	private bool isPointerIn;

	[SerializeField] private Image imageMark;
	
	/// <summary>
	/// Public so the panel can find the row showing a given creature.
	/// </summary>
	public Npc npc;
	
	public void ReInit(Npc npc, UINpcSelectionPanelScript.TYPE type)
	{
		if (npc == null)
		{
			// A null npc leaves the row as it was, so a row the panel has just hidden stays
			// hidden.
			return;
		}

		this.npc = npc;

		uiNpcFaceSetPanelScript.ReInitFromCreature(npc, false);

		textNpcName.text = npc.CreatureControlInfo.FirstName;

		imageMark.enabled = false;
		
		// Reactivates a pooled row; the type rules below may hide it again.
		gameObject.SetActive(true);

		// Reset because a pooled row may still hold text, colors or a mark from a previous list.
		textInfo0.text = string.Empty;
		textInfo1.text = string.Empty;
		textInfo0.color = MainManager.Constants.COLOR_TEXT_GENERAL;
		textInfo1.color = MainManager.Constants.COLOR_TEXT_GENERAL;
		
		//grave additonal
		if(type == UINpcSelectionPanelScript.TYPE.GRAVE)
		{
			// The info line shows the diplomacy relation between the main owner and this NPC's
			// owner.
			var other = AIPlayerManager.GetAIPlayer(npc.NTIdentity.OwnerID);
			textInfo0.text = AIPlayerManager.GetDiplomacyTypeWithOtherPlayerName(
				AIPlayerManager.GetAIPlayer(NTSettings.MAIN_OWNER_ID), other);

			if (npc.NpcStatusController.GraveNpcSlot != null)
			{
				imageMark.enabled = true;
			}

			if (!npc.NpcStatusController.IsDead())
			{
				gameObject.SetActive(false);
			}
		}
		
		//bed additional
		if(type == UINpcSelectionPanelScript.TYPE.BED)
		{
			// NPCs of the main owner get no diplomacy text.
			if (!npc.NTIdentity.IsMainOwner())
			{
				var other = AIPlayerManager.GetAIPlayer(npc.NTIdentity.OwnerID);
				textInfo0.text = AIPlayerManager.GetDiplomacyTypeWithOtherPlayerName(
					AIPlayerManager.GetAIPlayer(NTSettings.MAIN_OWNER_ID), other);
			}
			else
			{
				textInfo0.text = string.Empty;
			}

			// The mark shows an NPC that is already linked to a bed slot.
			if (npc.NpcStatusController.BedNpcSlotLinked != null)
			{
				imageMark.enabled = true;
			}

			if (npc.NpcStatusController.IsDead())
			{
				gameObject.SetActive(false);
			}
		}
		
		//doctor additional
		if(type == UINpcSelectionPanelScript.TYPE.DOCTOR)
		{
			textInfo0.text = NpcAttributeManager.GetMsgOfSkillWithColor(npc, NpcAttributeManager.SKILL_TYPE.MEDICINE);
			textInfo1.text = NpcAttributeManager.GetMsgOfTaitWithColor(npc, NpcTraitManager.TRAIT_TYPE.EXELLENTDOCTOR);

			// The mark shows an NPC that is already a doctor.
			if (AIMedicalManager.IsContainNpcDoctor(npc))
			{
				imageMark.enabled = true;
			}

			if (npc.NpcStatusController.IsDead())
			{
				gameObject.SetActive(false);
			}
		}
		
		//sp additional
		if(type == UINpcSelectionPanelScript.TYPE.SPACE_PROGRAM)
		{
			if (npc.NpcStatusController.SPNpcSlot != null)
			{
				imageMark.enabled = true;
			}

			if (npc.NpcStatusController.IsDead())
			{
				gameObject.SetActive(false);
			}
		}

		UpdateSelected();
	}

	private void UpdateSelected()
	{
		if (isPointerIn)
		{
			// Unity adds colors component by component, alpha included, so the hover tint is the
			// base color plus the highlight factor.
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40
			                   + MainManager.Constants.COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC;
		}
		else
		{
			imagePanel.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
		}
	}

	#region Input

	public virtual void OnPointerClick(PointerEventData eventData)
	{
		// Any mouse button selects the NPC, because the button is not checked here.
		MainManager.UIManager.UINpcSelectionPanelScript.ButtonActionSlot(npc);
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
