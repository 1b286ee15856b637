using System;

/// <summary>
/// Start of a job in which an npc harvests a plant. No caller reads a field of it yet.
/// </summary>
public struct NTS_NpcJobTerrainPlantHarvestInit
{
}
