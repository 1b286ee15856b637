/*
 * Pairs a build-component identity with a type byte.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateBuildComponentBed
{
    public Int32    NTIdentityIDBuildComponent;
    public byte     Type;
}
