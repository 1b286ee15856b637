using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc clears items away from a build site.
/// </summary>
public struct NTS_NpcJobBuildClearItemsInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte CheckType;   // NpcJobBuildClearItems.CHECK_TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Int32 NTIdentityIDBuildComponentPre;
    public Int32 TerrainBlockTarget;   // network id
    public Int32 TerrainBlockPickUp;   // network id
}
