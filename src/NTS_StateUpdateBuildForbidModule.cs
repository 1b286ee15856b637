/*
 * Pairs a build-component identity with an IsForbid flag.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildForbidModule
{
    public Int32 NTIdentityIDBuildComponent;
    public Boolean  IsForbid;
}
