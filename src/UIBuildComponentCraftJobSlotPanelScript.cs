using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One job in the crafting station's queue: the item and the count still to make ("inf" for a
/// repeated job). Its buttons change the count, move the job up or down the queue and delete it;
/// each goes to the server, which changes the queue and redraws the menu.
/// </summary>
public class UIBuildComponentCraftJobSlotPanelScript : MonoBehaviour
{
	[SerializeField] private Image imageItem = null;
	[SerializeField] private TextMeshProUGUI textItem = null;
	[SerializeField] private TextMeshProUGUI textCount = null;

	private BuildComponentCraft buildComponentCraft;
	private CraftInfo.CraftJob craftJob;

	public void ReInit(BuildComponentCraft buildComponentCraft, CraftInfo.CraftJob craftJob)
	{
		this.buildComponentCraft = buildComponentCraft;
		this.craftJob = craftJob;
		UITools.CreateItemImage(craftJob.CraftItem.ItemUnit.Item, ref imageItem);
		textItem.text = craftJob.CraftItem.ItemUnit.Item.PSIItem.Title;
		textCount.text = craftJob.IsInfinity ? "inf" : craftJob.Count.ToString();
	}

	public void ButtonActionAddCount(int count)
	{
		buildComponentCraft.CraftInfo.SetCraftJobEditFromCraftJob(craftJob);
		buildComponentCraft.CraftInfo.ChangeCraftJobEditCount(count);
		buildComponentCraft.SendEditCraftJob();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionSwap(bool isUp)
	{
		buildComponentCraft.SendSwapCraftJob(craftJob, isUp);
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionDelete()
	{
		buildComponentCraft.SendDeleteCraftJob(craftJob);
		AudioKeys.Play("aui_ui_click00");
	}
}
