using System;

/// <summary>
/// Start of a job in which an npc uses an artillery build component. No caller reads a field of it
/// yet.
/// </summary>
public struct NTS_NpcJobUseArtilleryInit
{
}
