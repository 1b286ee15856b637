using UnityEngine;

/// <summary>
/// Menu of a selected build component (opened and closed through its shift hider); holds the
/// craft part for crafting stations and the switch part for power switches.
/// </summary>
public class UIBuildComponentPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIShiftHider uiShiftHider;
	[SerializeField]
	public UIBuildComponentCraftPanelScript UIBuildComponentCraftPanelScript;
	[SerializeField]
	public UIBuildComponentPowerSwitchPanelScript UIBuildComponentPowerSwitchPanelScript;

	/// <summary>
	/// The craft part is activated before its Init, as UIMainActionMenusPanelScript does with its
	/// panels.
	/// </summary>
	public void Init()
	{
		UIBuildComponentCraftPanelScript.gameObject.SetActive(true);
		UIBuildComponentCraftPanelScript.Init();
	}

	public void SetActive(bool isActive)
	{
		uiShiftHider.SetActive(isActive);
	}
}
