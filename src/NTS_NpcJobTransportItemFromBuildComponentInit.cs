using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc carries an item away from a build component. No caller reads a
/// field of it yet.
/// </summary>
public struct NTS_NpcJobTransportItemFromBuildComponentInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobTransportItemFromBuildComponent.TYPE
    public Int32 NTIdentityIDBuildComponent;
    public Int32 SlotIndex;
    public Int32 Count;
    public Int32 TerrainBlockTarget;   // network id of the block the items are put down on
}
