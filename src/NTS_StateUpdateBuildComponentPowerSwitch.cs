/*
 * Value struct with a build-component identity, an Int32 TimeSchedule array that is null by
 * default, and an Int32 state.
 */
using System;

public struct NTS_StateUpdateBuildComponentPowerSwitch
{
    public Int32    NTIdentityIDBuildComponent;
    public Int32[]  TimeSchedule;
    public Int32    State;
}
