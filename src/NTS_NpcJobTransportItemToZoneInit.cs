using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc carries an item to a zone.
/// </summary>
public struct NTS_NpcJobTransportItemToZoneInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public NTS_ItemContainerTerrainZoneTarget NTS_ItemContainerTerrainZoneTarget;
}
