using System;

/// <summary>
/// Start of a job in which an npc repairs a build component. No caller reads a field of it yet.
/// </summary>
public struct NTS_NpcJobRepairBuildComponentInit
{
}
