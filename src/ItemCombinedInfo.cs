using System.Collections.Generic;

/// <summary>
/// Groups several item IDs under one entry (its own PSIItem gives the shared name and sprite).
/// Kept apart from the normal items by ItemDataBase.LoadItemCombinedInfoInDataBase.
/// </summary>
[System.Serializable]
public class ItemCombinedInfo : Item
{
    public List<int> ItemsCombined = new List<int>();
}
