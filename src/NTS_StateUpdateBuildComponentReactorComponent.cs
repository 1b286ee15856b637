/*
 * Value struct with a build-component identity, a generation index, and cooling and alarm flags.
 */
using System;

public struct NTS_StateUpdateBuildComponentReactorComponent
{
    public Int32   NTIdentityIDBuildComponent;
    public Int32   GenerationIndex;
    public Boolean IsCoolingOn;
    public Boolean IsAlarmOn;

}
