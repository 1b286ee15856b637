using System;
using UnityEngine;

/// <summary>
/// A new path for the current job of an npc.
/// </summary>
public struct NTS_NpcJobRecalculatePath
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
}
