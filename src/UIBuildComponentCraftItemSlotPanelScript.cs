using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One recipe in the crafting station's list: the item made (or taken apart) and its count. A
/// click opens the job panel for it, the kitchen's and butcher's in their own form.
/// </summary>
public class UIBuildComponentCraftItemSlotPanelScript : MonoBehaviour
{
	[SerializeField] private Image imageItem = null;
	[SerializeField] private TextMeshProUGUI textItem = null;

	private BuildComponentCraft buildComponentCraft;
	private CraftInfo.CraftItem craftItem;

	public void ReInit(BuildComponentCraft buildComponentCraft, CraftInfo.CraftItem craftItem)
	{
		this.buildComponentCraft = buildComponentCraft;
		this.craftItem = craftItem;
		UITools.CreateItemImage(craftItem.ItemUnit.Item, ref imageItem);
		textItem.text = craftItem.ItemUnit.Count + "x " + craftItem.ItemUnit.Item.PSIItem.Title;
	}

	public void ButtonActionItem()
	{
		UIBuildComponentCraftJobSetPanelScript uiJobSet = MainManager.MainPlayer.PlayerBuildComponentController.UIBuildComponentCraftJobSetPanelScript;
		if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.KITCHEN)
		{
			uiJobSet.ReInitCook(buildComponentCraft, craftItem);
		}
		else if (buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.BUTCHER)
		{
			uiJobSet.ReInitButcher(buildComponentCraft, craftItem);
		}
		else
		{
			uiJobSet.ReInit(buildComponentCraft, craftItem);
		}
		AudioKeys.Play("aui_ui_click00");
	}
}
