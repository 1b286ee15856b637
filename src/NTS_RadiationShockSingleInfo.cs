/*
 * Value struct with an object identity, a Single current health and a Single OverpoweredTime.
 */
using UnityEngine;
using System;

public struct NTS_RadiationShockSingleInfo
{
    public Int32    NTIdentityIDObject;
    public Single   CurrentHealth;
    public Single   OverpoweredTime;
}
