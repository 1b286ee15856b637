/*
 * Value struct with an object identity, SEID, state-start and state-next timestamps, a state byte,
 * and current and old Single damage.
 */
using System;
using UnityEngine;

public struct NTS_SEVirusChangeState
{
    public Int32 NTIdentityIDObject;
    public Int32 SEID;

    public Int64 TimeStampStateStart;
    public Int64 TimeStampStateNext;
    public byte State;
    public Single Damage;
    public Single DamageOld;
}
