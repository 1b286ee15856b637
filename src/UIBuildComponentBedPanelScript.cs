using TMPro;
using UnityEngine;

/// <summary>
/// The bed's part of the build component menu: its type and, for each of its slots, the colonist it
/// is kept for. A slot's button opens the pick-a-colonist pop-up, whose choice is sent as the slot's
/// link (SendLinkNpc); a type button sends the change of type (NT_SendChangeTypeClient).
/// </summary>
public class UIBuildComponentBedPanelScript : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI textType;
	[SerializeField]
	private TextMeshProUGUI textSlots;

	private static BuildComponentBed GetBed()
	{
		return MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent as BuildComponentBed;
	}

	/// <summary>
	/// Shown for a bed only.
	/// </summary>
	public void ReInit(BuildComponentBed bed)
	{
		gameObject.SetActive(bed != null);
		if (bed == null)
		{
			return;
		}
		textType.text = bed.Type.ToString();
		string slots = string.Empty;
		foreach (BedNpcSlot slot in bed.BedSlots)
		{
			slots += (slot.ReferencedNpc == null ? "-" : slot.ReferencedNpc.CreatureControlInfo.FirstName) + "\n";
		}
		textSlots.text = slots;
	}

	public void ButtonActionSlot(int slotIndex)
	{
		BuildComponentBed bed = GetBed();
		MainManager.UIManager.UINpcSelectionPanelScript.ReInit(npc => bed.SendLinkNpc(npc, slotIndex), new Vector3(0f, 0f, 400f), UINpcSelectionPanelScript.TYPE.BED, bed.NTIdentity.OwnerID, bed);
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// The index of the type among the bed's types (its data's PSIBedTypeInfos).
	/// </summary>
	public void ButtonActionType(int index)
	{
		GetBed().NT_SendChangeTypeClient(index);
		AudioKeys.Play("aui_ui_click00");
	}
}
