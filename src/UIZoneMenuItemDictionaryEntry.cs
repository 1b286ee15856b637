using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of a section of the item zone menu, with a check mark for whether the zone takes it.
/// Type says which form of the item the row is about (TerrainZoneItemAllowedInfo.TYPE_DEFAULT, or
/// TYPE_SPECIAL for a unit carrying a creature); a combined item stands for all its members and is
/// taken while all of them are. Clicking the mark flips it for the zone (owner only) and sends the
/// change.
/// </summary>
public class UIZoneMenuItemDictionaryEntry : MonoBehaviour
{
    [SerializeField] private Image imageItem = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private UIButtonCheckMark uiCheckMark = null;

    public Item Item;
    public byte Type;
    public bool IsChangeable;
    public TerrainZoneItems TerrainZoneItems;

    private readonly List<int> itemIDs = new List<int>();

    public void Init(Item item, bool isChangeable, byte type)
    {
        Item = item;
        Type = type;
        IsChangeable = isChangeable;
        itemIDs.Clear();
        ItemCombinedInfo itemCombinedInfo = item as ItemCombinedInfo;
        if (itemCombinedInfo != null && itemCombinedInfo.ItemsCombined.Count > 0)
        {
            itemIDs.AddRange(itemCombinedInfo.ItemsCombined);
        }
        else if (item != null)
        {
            itemIDs.Add(item.PSIItem.ID);
        }
        if (imageItem != null)
        {
            UITools.CreateItemImage(item, ref imageItem);
        }
        uiCheckMark.SetActionDown(ButtonActionCheckMark);
        ReloadRLF();
        ReInitCheckMark();
    }

    /// <summary>
    /// The title again, after a language change.
    /// </summary>
    public void ReloadRLF()
    {
        if (textTitle == null || Item == null)
        {
            return;
        }
        textTitle.text = Type == TerrainZoneItemAllowedInfo.TYPE_SPECIAL ? Item.PSIItem.Title + " (" + LanguageManager.GetEntry("ui_ingame_resource_decay_type_decomposing") + ")" : Item.PSIItem.Title;
    }

    public void ReInitFromTerrainZone(TerrainZoneItems terrainZoneItems)
    {
        TerrainZoneItems = terrainZoneItems;
        ReInitCheckMark();
    }

    private void ReInitCheckMark()
    {
        uiCheckMark.SetEnabled(IsChangeable && TerrainZoneItems != null && TerrainZoneItems.NTIdentity.IsMainOwner());
        uiCheckMark.SetOn(TerrainZoneItems == null || IsAllowed());
    }

    /// <summary>
    /// Items the zone has no entry for are taken.
    /// </summary>
    private bool IsAllowed()
    {
        foreach (int itemID in itemIDs)
        {
            TerrainZoneItemAllowedInfo allowedInfo;
            if (TerrainZoneItems.TerrainZoneItemAllowedInfos.TryGetValue(itemID, out allowedInfo) && !allowedInfo.ATIs[Type].IsAllowed)
            {
                return false;
            }
        }
        return true;
    }

    private void ButtonActionCheckMark(UIButtonCheckMark uiButtonCheckMark)
    {
        if (!IsChangeable || TerrainZoneItems == null || !TerrainZoneItems.NTIdentity.IsMainOwner())
        {
            return;
        }
        bool isAllowed = !IsAllowed();
        foreach (int itemID in itemIDs)
        {
            TerrainZoneItemAllowedInfo allowedInfo;
            if (!TerrainZoneItems.TerrainZoneItemAllowedInfos.TryGetValue(itemID, out allowedInfo))
            {
                allowedInfo = new TerrainZoneItemAllowedInfo(itemID);
                TerrainZoneItems.TerrainZoneItemAllowedInfos.Add(itemID, allowedInfo);
            }
            allowedInfo.ATIs[Type].IsAllowed = isAllowed;
            MainManager.NetworkMainManager.NetworkStateUpdateManager.NTTerrainZoneItemsStateUpdateController.AddItemAllowedChange(TerrainZoneItems, allowedInfo, Type);
        }
        ReInitCheckMark();
    }
}
