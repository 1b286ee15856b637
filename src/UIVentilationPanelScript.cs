using UnityEngine;
using TMPro;

public class UIVentilationPanelScript : MonoBehaviour
{
	//клас правой части панели построек, связанный с вентиляцией

	public void ReInit()
	{
		// The null check returns early, and nothing follows it in this method.
		if (MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponentVentilation == null)
		{
			return;
		}
	}
}
