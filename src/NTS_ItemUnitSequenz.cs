using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item units of a start info, sent in parts (see GetSplitList).
/// </summary>
public struct NTS_ItemUnitSequenz
{
    public NTS_ItemUnitResource[] NTS_ItemUnits;

    /// <summary>
    /// At most this many item units go into one part, so each message stays small.
    /// </summary>
    public const int SPLIT_COUNT = 50;

    /// <summary>
    /// Splits the item units into parts of at most SPLIT_COUNT, in order. No item units give an
    /// empty list.
    /// </summary>
    public static List<NTS_ItemUnitSequenz> GetSplitList(NTS_ItemUnitSequenz nts)
    {
        List<NTS_ItemUnitSequenz> list = new List<NTS_ItemUnitSequenz>();
        NTS_ItemUnitResource[] all = nts.NTS_ItemUnits ?? new NTS_ItemUnitResource[0];
        for (int start = 0; start < all.Length; start += SPLIT_COUNT)
        {
            int length = Math.Min(SPLIT_COUNT, all.Length - start);
            NTS_ItemUnitResource[] part = new NTS_ItemUnitResource[length];
            Array.Copy(all, start, part, 0, length);
            list.Add(new NTS_ItemUnitSequenz { NTS_ItemUnits = part });
        }
        return list;
    }
}
