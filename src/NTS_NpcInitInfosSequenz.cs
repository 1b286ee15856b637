using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start npcs of a start info, sent in parts (see GetSplitList).
/// </summary>
public struct NTS_NpcInitInfosSequenz
{
    public NTS_NpcInitInfo[] NTS_NpcInitInfos;

    /// <summary>
    /// At most this many npcs go into one part, so each message stays small.
    /// </summary>
    public const int SPLIT_COUNT = 4;

    /// <summary>
    /// Splits the npcs into parts of at most SPLIT_COUNT, in order. No npcs give an empty list.
    /// </summary>
    public static List<NTS_NpcInitInfosSequenz> GetSplitList(NTS_NpcInitInfosSequenz nts)
    {
        List<NTS_NpcInitInfosSequenz> list = new List<NTS_NpcInitInfosSequenz>();
        NTS_NpcInitInfo[] all = nts.NTS_NpcInitInfos ?? new NTS_NpcInitInfo[0];
        for (int start = 0; start < all.Length; start += SPLIT_COUNT)
        {
            int length = Math.Min(SPLIT_COUNT, all.Length - start);
            NTS_NpcInitInfo[] part = new NTS_NpcInitInfo[length];
            Array.Copy(all, start, part, 0, length);
            list.Add(new NTS_NpcInitInfosSequenz { NTS_NpcInitInfos = part });
        }
        return list;
    }
}
