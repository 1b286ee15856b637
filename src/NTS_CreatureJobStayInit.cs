using System;
using UnityEngine;

/// <summary>
/// Start of a job that keeps a creature at a build component slot.
/// </summary>
public struct NTS_CreatureJobStayInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte                   Type;
    public byte                   ForceType;
    public byte                   JobType;
    public byte                   CheckType;
    public Int32                  NTIdentityIDBuildComponent;
    public Int32                  SlotIndex;
}
