using UnityEngine;

/// <summary>
/// Craft part of the build component menu: whether the crafting station's list shows crafting or
/// dismantling. The choice is static, as the craft job panels read it without a reference
/// (UIBuildComponentCraftPanelScript.CRAFT_TYPE), and stays when another station is opened.
/// </summary>
public class UIBuildComponentCraftPanelScript : MonoBehaviour
{
	public static BuildComponentCraft.CRAFT_TYPE CRAFT_TYPE = BuildComponentCraft.CRAFT_TYPE.CRAFT;

	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonCraft = null;
	[SerializeField]
	private UIMainSelectButtonPanelScript uiButtonDismantle = null;

	public void Init()
	{
		UpdateButtons();
	}

	public void ButtonActionCraftType(BuildComponentCraft.CRAFT_TYPE craftType)
	{
		CRAFT_TYPE = craftType;
		UpdateButtons();
		AudioKeys.Play("aui_ui_click00");
	}

	private void UpdateButtons()
	{
		if (uiButtonCraft != null)
		{
			uiButtonCraft.SetSelected(CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.CRAFT);
		}
		if (uiButtonDismantle != null)
		{
			uiButtonDismantle.SetSelected(CRAFT_TYPE == BuildComponentCraft.CRAFT_TYPE.DISMANTLE);
		}
	}
}
