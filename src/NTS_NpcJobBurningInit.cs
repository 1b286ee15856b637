using System;
using UnityEngine;

/// <summary>
/// Start of the job of a burning npc.
/// </summary>
public struct NTS_NpcJobBurningInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
}
