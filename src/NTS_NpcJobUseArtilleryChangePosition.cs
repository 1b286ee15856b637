using System;

/// <summary>
/// Change of position of an npc using an artillery build component. No caller reads a field of it
/// yet.
/// </summary>
public struct NTS_NpcJobUseArtilleryChangePosition
{
}
