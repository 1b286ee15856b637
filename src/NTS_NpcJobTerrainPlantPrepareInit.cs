using System;

/// <summary>
/// Start of a job in which an npc prepares a plant zone. No caller reads a field of it yet.
/// </summary>
public struct NTS_NpcJobTerrainPlantPrepareInit
{
}
