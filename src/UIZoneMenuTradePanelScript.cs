using TMPro;
using UnityEngine;

/// <summary>
/// Trade page of the zone menu: the shown trade zone's name. Hidden while no trade zone is
/// selected.
/// </summary>
public class UIZoneMenuTradePanelScript : MonoBehaviour {
	[SerializeField]
	private TextMeshProUGUI textTitle = null;

	public TerrainZone TerrainZone;

	public void Init() {
		if (textTitle != null) {
			textTitle.text = LanguageManager.GetEntry("ui_ingame_zonemenu_trade_title");
		}
	}

	public void SetNull() {
		TerrainZone = null;
		gameObject.SetActive(false);
	}
}
