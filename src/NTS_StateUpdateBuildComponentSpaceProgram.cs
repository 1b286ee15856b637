/*
 * Pairs a build-component identity with a paused flag.
 */
using System;

public struct NTS_StateUpdateBuildComponentSpaceProgram
{
    public Int32   NTIdentityIDBuildComponent;
    public Boolean IsPaused;
}
