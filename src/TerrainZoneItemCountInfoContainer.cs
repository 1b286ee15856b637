/*
 * Sums stored units per item: AddCount makes an entry on an item's first nonzero count, adding it
 * to both the list and the lookup, and GetCount reads the total back, 0 for unseen items.
 */
using System.Collections.Generic;

/// <summary>
/// The stored item counts of one owner, one entry per item, in the order the items first arrived.
/// </summary>
public class TerrainZoneItemCountInfoContainer
{
    public List<TerrainZoneItemCountInfo> TerrainZoneItemCountInfos = new List<TerrainZoneItemCountInfo>();
    /// <summary>
    /// Holds the same entries as the list, keyed by item for lookup; the two must always change
    /// together.
    /// </summary>
    private Dictionary<Item, TerrainZoneItemCountInfo> countInfosByItem = new Dictionary<Item, TerrainZoneItemCountInfo>();

    public void Clear()
    {
        TerrainZoneItemCountInfos.Clear();
        countInfosByItem.Clear();
    }

    public void AddCount(Item item, int count)
    {
        // A count of zero adds nothing, so no entry with count 0 is made; negative counts still
        // subtract.
        if (item == null || count == 0)
        {
            return;
        }
        TerrainZoneItemCountInfo countInfo;
        if (!countInfosByItem.TryGetValue(item, out countInfo))
        {
            countInfo = new TerrainZoneItemCountInfo { Item = item, Count = 0 };
            countInfosByItem.Add(item, countInfo);
            TerrainZoneItemCountInfos.Add(countInfo);
        }
        countInfo.Count += count;
    }

    public int GetCount(Item item)
    {
        TerrainZoneItemCountInfo countInfo;
        if (item == null || !countInfosByItem.TryGetValue(item, out countInfo))
        {
            return 0;
        }
        return countInfo.Count;
    }
}
