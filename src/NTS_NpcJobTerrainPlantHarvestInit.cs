using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc harvests a plant.
/// </summary>
public struct NTS_NpcJobTerrainPlantHarvestInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public Int32 TerrainBlockTarget;   // network id of the plant's block
    public Boolean IsDirectJob;
}
