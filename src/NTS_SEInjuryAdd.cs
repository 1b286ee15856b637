/*
 * Value struct with a timestamp, an object identity, SEID, an item ID and a body-part byte. It
 * also carries five Single damage, bleeding and recovery values, one NTS_NpcSkillSyncInfo and an
 * IsTarget flag.
 */
using System;
using UnityEngine;

public struct NTS_SEInjuryAdd
{
    public Int64   TimeStamp;
    public Int32     NTIdentityIDObject;
    public Int32     SEID;
    public Int32     ItemID;
    public byte    BodyPartID;
    public Single  Damage;
    public Single  BleedingDamageDirect;
    public Single  BleedingDamagePerMinute;
    public Single  BleedingTime;
    public Single  RecoverTime;

    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;

    public Boolean IsTarget;
}
