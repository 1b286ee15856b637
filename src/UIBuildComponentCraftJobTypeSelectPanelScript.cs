/*
 * Shows the first choice for a crafting build component, craft or dismantle, and passes the pick
 * on to the craft panel reached through MainManager.UIManager. Each button appears only when the
 * component's craft info lists items for it, and kitchens and butchers relabel the buttons as cook
 * and butcher.
 */
using UnityEngine;

public class UIBuildComponentCraftJobTypeSelectPanelScript : MonoBehaviour
{
	[SerializeField]
	private UIShiftHider uiShiftHider;

	[SerializeField]
	private UIMainSelectButtonPanelScript uiSelectButtonCraft;

	[SerializeField]
	private UIMainSelectButtonPanelScript uiSelectButtonDismantle;

	public void ReInit(BuildComponentCraft b)
	{
		// Explicit cast: a null component leaves itemBuildComponent null and hides both buttons,
		// while a component of another type throws instead.
		ItemBuildComponentCraft itemBuildComponent = (ItemBuildComponentCraft)b.ItemBuildComponent;
		if (itemBuildComponent != null)
		{
			uiSelectButtonCraft.gameObject.SetActive(itemBuildComponent.PSIBuildCraftInfo.ItemIdsToCraft.Count != 0);
			uiSelectButtonDismantle.gameObject.SetActive(itemBuildComponent.PSIBuildCraftInfo.ItemIdsToDismantle.Count != 0);

			if (b.ComponentType == BuildComponentCraft.COMPONENT_TYPE.KITCHEN)
			{
				uiSelectButtonCraft.SetText(LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_cook"));
			}
			else
			{
				uiSelectButtonCraft.SetText(LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_craft"));
			}

			if (b.ComponentType == BuildComponentCraft.COMPONENT_TYPE.BUTCHER)
			{
				uiSelectButtonDismantle.SetText(LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_butcher"));
			}
			else
			{
				uiSelectButtonDismantle.SetText(LanguageManager.GetEntry("ui_ingame_bccraftmenu_title_dismantle"));
			}
		}
		else
		{
			uiSelectButtonCraft.gameObject.SetActive(false);
			uiSelectButtonDismantle.gameObject.SetActive(false);
		}

		// The panel is shown even when both buttons are hidden.
		uiShiftHider.SetActive(true);
	}

	// Action
	public void ButtonActionCraft()
	{
		// The chosen type is handed to the craft panel; this panel does not hide itself here.
		MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPanelScript.UIBuildComponentCraftPanelScript.ButtonActionCraftType(BuildComponentCraft.CRAFT_TYPE.CRAFT);
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionDismantle()
	{
		MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildComponentPanelScript.UIBuildComponentCraftPanelScript.ButtonActionCraftType(BuildComponentCraft.CRAFT_TYPE.DISMANTLE);
		AudioKeys.Play("aui_ui_click00");
	}
	public void ButtonActionClose()
	{
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}
	public void SetNull()
	{
		uiShiftHider.SetActive(false);
	}
}
