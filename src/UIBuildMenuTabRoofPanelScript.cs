using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Roof tab of the build menu: the roof items.
/// Clicking an item chooses it for placing and switches the player's build mode to BUILD.
/// </summary>
public class UIBuildMenuTabRoofPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject prefabSlot = null;
    [SerializeField] private Transform parentSlots = null;

    private readonly List<UIItemSelectionSlotPanelScript> uiSlots = new List<UIItemSelectionSlotPanelScript>();

    public void Init()
    {
        CreateSlots();
    }

    /// <summary>
    /// One slot per build component item of the section that no science field keeps locked, in load
    /// order; slots left over from a longer list are hidden and reused later.
    /// </summary>
    private void CreateSlots()
    {
        int count = 0;
        foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemBuildComponent)))
        {
            ItemBuildComponent itemBuildComponent = (ItemBuildComponent)item;
            if (itemBuildComponent.PSIBuildGeneral.BuildTypeSection != BuildingManager.BUILD_TYPE_SECTION.ROOFS || MainManager.ScienceManager.IsItemLockedByScience(item, NTSettings.MAIN_OWNER_ID))
            {
                continue;
            }
            UIItemSelectionSlotPanelScript slot = count < uiSlots.Count ? uiSlots[count] : UITools.CreateAndLinkPanelPrefab<UIItemSelectionSlotPanelScript>(prefabSlot, parentSlots, uiSlots);
            slot.gameObject.SetActive(true);
            slot.ReInit(item, ButtonActionItem);
            count++;
        }
        for (int i = count; i < uiSlots.Count; i++)
        {
            uiSlots[i].gameObject.SetActive(false);
        }
    }

    private void ButtonActionItem(Item item)
    {
        if (MainManager.MainPlayer == null)
        {
            return;
        }
        MainManager.ModeChangeManager.SetModeBuildMenuMode(PlayerBuildController.MODE.BUILD, BuildingManager.BUILD_TYPE_SECTION.ROOFS);
        MainManager.MainPlayer.PlayerBuildController.CurrentItemBuildComponent = item as ItemBuildComponent;
        AudioKeys.Play("aui_ui_click00");
    }
}
