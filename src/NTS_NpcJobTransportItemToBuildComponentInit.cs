using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc carries an item to a build component.
/// </summary>
public struct NTS_NpcJobTransportItemToBuildComponentInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobTransportItemToBuildComponent.TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Int32 NTIdentityIDBuildComponent;
    public Int32 SlotIndex;
}
