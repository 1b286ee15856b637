/*
 * Pairs a build-component identity with a KeyPicture string that is null by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildComponentOnWall
{
    public Int32 NTIdentityIDBuildComponent;
    public string KeyPicture;
}
