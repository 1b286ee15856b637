/*
 * Pairs a build-component identity with an Int32 SprinkleTime.
 */
using System;

public struct NTS_StateUpdateBuildComponentSprinkler
{
    public Int32   NTIdentityIDBuildComponent;
    public Int32   SprinkleTime;
}
