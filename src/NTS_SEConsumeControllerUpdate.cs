/*
 * Value struct with a timestamp, an object identity, type and error-type bytes, a Single NewValue,
 * a consumable item ID, and four independent category flags.
 */
using System;
using UnityEngine;

public struct NTS_SEConsumeControllerUpdate
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDObject;
    public byte Type;
    public Single NewValue;
    public Int32 ItemConsumableID;
    public byte ErrorType;

    public Boolean IsFood;
    public Boolean IsSupplyBag;
    public Boolean IsDrink;
    public Boolean IsAnimal;
}
