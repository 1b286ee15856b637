/*
 * Value struct with an NPC identity, an ID, two Int32 type fields Type0 and Type1, and a Single
 * value.
 */
using UnityEngine;
using System;

public struct NTS_NpcAttributeSyncInfo
{
    public Int32 NTIdentityIDNpc;
    public Int32 ID;
    public Int32 Type0;
    public Int32 Type1;
    public Single Value;
}
