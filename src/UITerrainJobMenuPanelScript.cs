using UnityEngine;

/// <summary>
/// Menu of the terrain jobs (opened and closed by UIMainActionMenusPanelScript through the mode
/// change manager); its shift hider tells whether it is open.
/// </summary>
public class UITerrainJobMenuPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIShiftHider uiShiftHider;

	public void SetActive(bool isActive)
	{
		uiShiftHider.SetActive(isActive);
	}
}
