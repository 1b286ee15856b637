/*
 * Value struct with a build-component identity, an auto-reload flag and a max ammo count.
 */
using System;

public struct NTS_StateUpdateBuildComponentArtillery
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean  IsAutoReload;
    public Int32    MaxAmmoCount;
}
