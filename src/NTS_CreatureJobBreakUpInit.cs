using System;
using UnityEngine;

/// <summary>
/// Breaks up the job of a creature: its new path and the command type (a
/// CreatureJobGoToTerrainBlock command, as byte).
/// </summary>
public struct NTS_CreatureJobBreakUpInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte                   Type;
}
