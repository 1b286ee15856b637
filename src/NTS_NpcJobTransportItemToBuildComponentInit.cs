using System;

/// <summary>
/// Start of a job in which an npc carries an item to a build component. No caller reads a field of
/// it yet.
/// </summary>
public struct NTS_NpcJobTransportItemToBuildComponentInit
{
}
