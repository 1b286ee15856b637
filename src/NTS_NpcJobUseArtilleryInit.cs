using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc uses an artillery build component.
/// </summary>
public struct NTS_NpcJobUseArtilleryInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobUseArtillery.TYPE
    public Int32 NTIdentityIDBuildComponent;
}
