/*
 * Pairs a build-component identity with an Int32 priority.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateBCMPriority
{
    public Int32 NTIdentityIDBuildComponent;
    public Int32 Priority;
}
