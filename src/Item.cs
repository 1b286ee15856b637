using UnityEngine;

/// <summary>
/// Base of every item kind the ItemLoader builds from the json files. LoadJsonItem fills PSIItem
/// (ID, title, sprite) and PSISortInfo for every kind; the kinds add their own property blocks.
/// </summary>
[System.Serializable]
public class Item
{
    [SerializeField]
    public PSIItem PSIItem = new PSIItem();
    [SerializeField]
    public PSISortInfo PSISortInfo = new PSISortInfo();

    /// <summary>
    /// Scratch values for ItemContainerManager.GetAllValidItemsZoneSearch: while one search runs,
    /// they hold whether any container of this item is a priority one and the smallest squared
    /// distance seen. The search resets them to false and float.MaxValue when it is done, so they
    /// start out the same way.
    /// </summary>
    [System.NonSerialized]
    public bool SEARCH_IsPriority = false;
    [System.NonSerialized]
    public float SEARCH_MinDist = float.MaxValue;
}
