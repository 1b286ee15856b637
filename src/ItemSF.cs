using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A science (technology) field: its texts and icons, the panel and section it sits in and its
/// place in the tree, the science points it needs, the fields it requires (IDs first, linked to the
/// fields once all are loaded) and the items it unlocks.
/// </summary>
[System.Serializable]
public class ItemSF
{
    public int ID;
    public string Key;
    public string Title;
    public string TitleKey;
    public string Description;
    public string DescriptionKey;
    public string PanelId;
    public Sprite SpriteValid;
    public Sprite SpriteInvalid;
    public bool IsLockedByVersion;
    public bool IsLockedByDemos;
    public bool IsIgnore;
    public string SectionType;
    public Vector2Int ScienceTreePosition;

    public List<ItemSciencePointInfo> ItemSciencePointInfos = new List<ItemSciencePointInfo>();
    public List<int> RequiredScienceFieldsIDs = new List<int>();
    public List<ItemSF> RequiredScienceFields = new List<ItemSF>();
    public List<ItemScienceItemLockInfo> ItemScienceItemLockInfos = new List<ItemScienceItemLockInfo>();

    /// <summary>
    /// Points of one science point type the field needs. A class, so a debug command can change
    /// MaxRequiredPoints in place.
    /// </summary>
    [System.Serializable]
    public class ItemSciencePointInfo
    {
        public int ScienceType;
        public int MaxRequiredPoints = 1;
    }

    /// <summary>
    /// An item (or items, or a keyed thing) the field keeps locked until it is researched.
    /// </summary>
    [System.Serializable]
    public class ItemScienceItemLockInfo
    {
        public int ItemID;
        public int ItemID2;
        public List<int> ItemIDs = new List<int>();
        public string ItemKey;
        public ItemExplorationManager.ITEM_LOCK_TYPE ItemLockType;
    }
}
