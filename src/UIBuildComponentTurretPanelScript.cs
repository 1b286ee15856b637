using TMPro;
using UnityEngine;

/// <summary>
/// The turret's part of the build component menu: whether it shoots at NPCs of the main player,
/// hostile NPCs, animals of the main player and hostile animals (ON or OFF); a button turns one
/// of them and sends the turret's target groups (BuildComponentTurret.SetSearchStateClient).
/// </summary>
public class UIBuildComponentTurretPanelScript : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI textNpcsMain;
	[SerializeField]
	private TextMeshProUGUI textNpcsHostile;
	[SerializeField]
	private TextMeshProUGUI textAnimalsMain;
	[SerializeField]
	private TextMeshProUGUI textAnimalsHostile;

	/// <summary>
	/// Shown for a turret only.
	/// </summary>
	public void ReInit(BuildComponentTurret turret)
	{
		gameObject.SetActive(turret != null);
		if (turret == null)
		{
			return;
		}
		textNpcsMain.text = turret.WantBoolShootNpcsMain.CurrentValue ? "ON" : "OFF";
		textNpcsHostile.text = turret.WantBoolShootNpcsHostile.CurrentValue ? "ON" : "OFF";
		textAnimalsMain.text = turret.WantBoolShootAnimalsMain.CurrentValue ? "ON" : "OFF";
		textAnimalsHostile.text = turret.WantBoolShootAnimalsHostile.CurrentValue ? "ON" : "OFF";
	}

	/// <summary>
	/// Turns the group on or off: 0 NPCs main, 1 NPCs hostile, 2 animals main, 3 animals hostile.
	/// </summary>
	public void ButtonActionTarget(int group)
	{
		BuildComponentTurret turret = MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent as BuildComponentTurret;
		turret.SetSearchStateClient(turret.WantBoolShootNpcsMain.CurrentValue != (group == 0), turret.WantBoolShootNpcsHostile.CurrentValue != (group == 1),
			turret.WantBoolShootAnimalsMain.CurrentValue != (group == 2), turret.WantBoolShootAnimalsHostile.CurrentValue != (group == 3));
		AudioKeys.Play("aui_ui_click00");
	}
}
