using System;
using UnityEngine;

/// <summary>
/// The build components an npc works on in one go, grouped, each with the slot index it uses.
/// </summary>
public struct NTS_BuildComponentsPreNpcTargets
{
    public NTS_BCMultiInfo[] NTS_BCMultiInfos;

    /// <summary>
    /// One group: build component network ids and, at the same index, their slot index.
    /// </summary>
    public struct NTS_BCMultiInfo
    {
        public Int32[] NTIdentidyIDs;
        public byte[]  SlotIndices;
    }
}
