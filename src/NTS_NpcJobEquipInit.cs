using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc picks up and equips an item.
/// </summary>
public struct NTS_NpcJobEquipInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobEquip.TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Boolean IsIgnoreOwner;
}
