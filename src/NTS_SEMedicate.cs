/*
 * Value struct with a timestamp, an object identity, Single medicate and poisoning-medicate
 * values, SEID and one NTS_NpcSkillSyncInfo.
 */
using System;
using UnityEngine;

public struct NTS_SEMedicate
{
    public Int64 TimeStamp;
    public Int32     NTIdentityIDObject;
    public Single    MedicateValue;
    public Single    MedicatePoisoningValue;
    public Int32     SEID;

    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
