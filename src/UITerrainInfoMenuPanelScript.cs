using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu of the terrain info views (opened and closed by UIMainActionMenusPanelScript through the
/// mode change manager); its shift hider tells whether it is open. Init starts it with no view
/// button selected.
/// </summary>
public class UITerrainInfoMenuPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIShiftHider uiShiftHider;
	[SerializeField]
	private List<UIMainSelectButtonPanelScript> uiButtonsInfo = new List<UIMainSelectButtonPanelScript>();

	public void Init()
	{
		foreach (UIMainSelectButtonPanelScript button in uiButtonsInfo)
		{
			if (button != null)
			{
				button.SetSelected(false);
			}
		}
	}

	public void SetActive(bool isActive)
	{
		uiShiftHider.SetActive(isActive);
	}
}
