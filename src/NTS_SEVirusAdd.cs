/*
 * Value struct with state-start and state-next timestamps, an object identity, SEID, an item ID, a
 * state byte and a Single damage.
 */
using System;
using UnityEngine;

public struct NTS_SEVirusAdd
{
    public Int64 TimeStampStateStart;
    public Int32 NTIdentityIDObject;
    public Int32 SEID;
    public Int32 ItemID;
    public byte State;
    public Single Damage;
    public Int64 TimeStampStateNext;
}
