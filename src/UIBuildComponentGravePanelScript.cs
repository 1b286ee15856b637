using TMPro;
using UnityEngine;

/// <summary>
/// The grave's part of the build component menu: the colonist it is kept for, chosen among the dead
/// in the pick-a-colonist pop-up and sent as the grave's link (SendLinkNpc); colonists then carry
/// the body there and bury it.
/// </summary>
public class UIBuildComponentGravePanelScript : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI textNpc;

	/// <summary>
	/// Shown for a grave only.
	/// </summary>
	public void ReInit(BuildComponentGrave grave)
	{
		gameObject.SetActive(grave != null);
		if (grave == null)
		{
			return;
		}
		textNpc.text = grave.LinkedNpc == null ? "-" : grave.LinkedNpc.CreatureControlInfo.FirstName;
	}

	public void ButtonActionLink()
	{
		BuildComponentGrave grave = MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent as BuildComponentGrave;
		MainManager.UIManager.UINpcSelectionPanelScript.ReInit(npc => grave.SendLinkNpc(npc), new Vector3(0f, 0f, 400f), UINpcSelectionPanelScript.TYPE.GRAVE, grave.NTIdentity.OwnerID, grave);
		AudioKeys.Play("aui_ui_click00");
	}
}
