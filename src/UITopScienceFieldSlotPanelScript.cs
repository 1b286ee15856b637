/*
 * Fills one research-field row for the main owner from the science manager: a path label, the
 * title, a points line and a state word. ButtonActionChoose sends the field stored by the last
 * ReInit, so ReInit must run first.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// One field in the research panel: its panel and section, title, the main player's points of each
/// type it needs, and whether it is researched, researched now, open or still locked. Its button
/// chooses it.
/// </summary>
public class UITopScienceFieldSlotPanelScript : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textSection;
    [SerializeField]
    private TextMeshProUGUI textTitle;
    [SerializeField]
    private TextMeshProUGUI textPoints;
    [SerializeField]
    private TextMeshProUGUI textState;

    private ItemSF itemSF;

    public void ReInit(ItemSPA itemSPA, ItemSPASection section, ItemSF itemSF)
    {
        this.itemSF = itemSF;
        int ownerID = NTSettings.MAIN_OWNER_ID;
        ScienceManager scienceManager = MainManager.ScienceManager;

        textSection.text = itemSPA.Title + " / " + section.Title;
        textTitle.text = itemSF.Title;
        string points = string.Empty;
        foreach (ItemSF.ItemSciencePointInfo pointInfo in itemSF.ItemSciencePointInfos)
        {
            ItemSP itemSP = ItemDataBase.GetItemSPByID(pointInfo.ScienceType);
            // Each point type adds "Title current/max ", leaving out the title when the database
            // has no entry; "0.##" drops trailing zeros, so 2.5 of 10 shows "2.5/10".
            points += (itemSP == null ? string.Empty : itemSP.Title + " ") + scienceManager.GetSciencePoints(ownerID, itemSF.ID, pointInfo.ScienceType).ToString("0.##") + "/" + ScienceManager.GetMaxRequiredPoints(pointInfo).ToString("0.##") + " ";
        }
        // Trim removes the trailing space; no point types leave the text empty.
        textPoints.text = points.Trim();

        // The checks run in this order, so a researched field shows "researched" even if it is
        // also the current field.
        if (scienceManager.IsScienceFieldResearched(ownerID, itemSF.ID))
        {
            textState.text = "researched";
        }
        else if (scienceManager.GetCurrentScienceField(ownerID) == itemSF)
        {
            textState.text = "researching";
        }
        else if (scienceManager.IsScienceFieldAvailable(ownerID, itemSF))
        {
            textState.text = "open";
        }
        else
        {
            textState.text = "locked";
        }
    }

    public void ButtonActionChoose()
    {
        // This only sends the request; the row's text changes only when ReInit runs again.
        MainManager.NetworkMainManager.NetworkPlayerManager.SendScienceSetProgressInfo(itemSF.ID);
    }
}
