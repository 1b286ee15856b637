using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc prepares a plant zone.
/// </summary>
public struct NTS_NpcJobTerrainPlantPrepareInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public Int32 TerrainBlockTarget;   // network id of the zone slot's block
}
