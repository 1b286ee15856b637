using System;

/// <summary>
/// Start of a job in which an npc carries an item to a zone. No caller reads a field of it yet.
/// </summary>
public struct NTS_NpcJobTransportItemToZoneInit
{
}
