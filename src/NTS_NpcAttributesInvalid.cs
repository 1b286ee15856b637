/*
 * Two-field struct pairing an NPC identity with an Int32 reason.
 */
using System;
using UnityEngine;

public struct NTS_NpcAttributesInvalid
{
    public Int32 NTIdentityIDNpc;
    public Int32 Reason;
}
