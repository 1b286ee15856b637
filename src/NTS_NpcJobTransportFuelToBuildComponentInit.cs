using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc carries fuel to a build component.
/// </summary>
public struct NTS_NpcJobTransportFuelToBuildComponentInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobTransportFuelToBuildComponent.TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Int32 NTIdentityIDBuildComponent;
    public Int32 FuelIndex;   // index of the fuel module (or fuel rod) filled or emptied
}
