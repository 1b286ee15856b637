using UnityEngine;

/// <summary>
/// Menu of a selected build component (opened and closed through its shift hider); holds the
/// craft part for crafting stations, the switch part for power switches, the bed's and the
/// grave's parts, the radio part for radios and the turret's part.
/// </summary>
public class UIBuildComponentPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIShiftHider uiShiftHider;
	[SerializeField]
	public UIBuildComponentCraftPanelScript UIBuildComponentCraftPanelScript;
	[SerializeField]
	public UIBuildComponentPowerSwitchPanelScript UIBuildComponentPowerSwitchPanelScript;
	[SerializeField]
	public UIBuildComponentBedPanelScript UIBuildComponentBedPanelScript;
	[SerializeField]
	public UIBuildComponentGravePanelScript UIBuildComponentGravePanelScript;
	[SerializeField]
	public UIBuildComponentRadioPanelScript UIBuildComponentRadioPanelScript;
	[SerializeField]
	public UIBuildComponentTurretPanelScript UIBuildComponentTurretPanelScript;

	/// <summary>
	/// The craft part is activated before its Init, as UIMainActionMenusPanelScript does with its
	/// panels.
	/// </summary>
	public void Init()
	{
		UIBuildComponentCraftPanelScript.gameObject.SetActive(true);
		UIBuildComponentCraftPanelScript.Init();
	}

	/// <summary>
	/// Move: the open component's item is chosen for placing, with the component to move; the
	/// blueprint placed next is its new place (built from the old one, without items).
	/// </summary>
	public void ButtonActionMove()
	{
		BuildComponent buildComponent = MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent as BuildComponent;
		if (!BuildMoveManager.IsBuildComponentValidMove(buildComponent))
		{
			return;
		}
		MainManager.ModeChangeManager.SetModeBuildMenuMode(PlayerBuildController.MODE.BUILD);
		MainManager.MainPlayer.PlayerBuildController.CurrentItemBuildComponent = buildComponent.ItemBuildComponent;
		MainManager.MainPlayer.PlayerBuildController.BuildComponentMove = buildComponent;
		AudioKeys.Play("aui_ui_click00");
	}

	public void SetActive(bool isActive)
	{
		uiShiftHider.SetActive(isActive);
	}
}
