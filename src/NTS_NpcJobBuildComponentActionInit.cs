using System;

/// <summary>
/// Start of a job in which an npc works at a build component, e.g. crafts. No caller reads a field
/// of it yet.
/// </summary>
public struct NTS_NpcJobBuildComponentActionInit
{
}
