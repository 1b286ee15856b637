using System;
using UnityEngine;
using KSNet;

/// <summary>
/// Reports why an NPC attribute change was refused.
/// </summary>
public struct NTS_NpcAttributesInvalid
{
    public Int32 NTIdentityIDNpc;
    public Int32 Reason;
}
