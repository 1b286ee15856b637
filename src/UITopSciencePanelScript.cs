using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The research panel of the top bar: the fields of every technology panel (ItemSPA) by section,
/// each with the main player's points and state; a field's button chooses it for research
/// (NTS_ScienceSetProgressInfo, which the host refuses for a field whose requirements are not
/// researched).
/// </summary>
public class UITopSciencePanelScript : MonoBehaviour
{
    [SerializeField]
    public UIShiftHider uiShiftHider;

    [SerializeField]
    private GameObject prefabSlot;
    [SerializeField]
    private Transform parentSlot;

    private List<UITopScienceFieldSlotPanelScript> uiSlots = new List<UITopScienceFieldSlotPanelScript>();

    /// <summary>
    /// Rebuilt while open; slots are reused and the ones left over hidden.
    /// </summary>
    public void ReInit()
    {
        if (!uiShiftHider.IS_ACTIVE)
        {
            return;
        }
        int count = 0;
        foreach (ItemSPA itemSPA in ItemDataBase.GetItemSPAList())
        {
            foreach (ItemSPASection section in itemSPA.ItemSPASections)
            {
                foreach (ItemSF itemSF in MainManager.ScienceManager.GetScienceFields())
                {
                    if (itemSF.PanelId != itemSPA.ID || itemSF.SectionType != section.Title)
                    {
                        continue;
                    }
                    UITopScienceFieldSlotPanelScript slot = uiSlots.Count > count ? uiSlots[count] : UITools.CreateAndLinkPanelPrefab(prefabSlot, parentSlot, uiSlots);
                    slot.gameObject.SetActive(true);
                    slot.ReInit(itemSPA, section, itemSF);
                    count++;
                }
            }
        }
        for (int i = count; i < uiSlots.Count; i++)
        {
            uiSlots[i].gameObject.SetActive(false);
        }
    }

    public void ButtonActionClose()
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }
}
