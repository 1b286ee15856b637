/*
 * Value struct with a timestamp, an object identity, a Single current health and the damage
 * dealer's identity.
 */
using UnityEngine;
using System;

public struct NTS_DamageStatusControllerServer
{
    public Int64    TimeStamp;
    public Int32    NTIdentityIDObject;
    public Single   CurrentHealth;
    public Int32    NTIdentityIDDamageDealer;
}
