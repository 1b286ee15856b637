/*
 * Value struct holding a timestamp, an object identity and a Single NewValue.
 */
using System;

public struct NTS_SEFoodControllerSyncAnimal
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDObject;
    public Single NewValue;
}
