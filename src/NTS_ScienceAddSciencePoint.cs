/*
 * Value struct with a timestamp, an owner ID, science field and type IDs, a validity flag, a COF
 * float and an NTS_NpcSkillSyncInfo array that is null by default.
 */
using UnityEngine;
using System;

public struct NTS_ScienceAddSciencePoint
{
    public Int64    TimeStamp;
    public Int32    OwnerID;
    public Int32    ScienceFieldID;
    public Int32    ScienceType;
    public Boolean  IsValid;
    public float    COF;
    public NTS_NpcSkillSyncInfo[] NTS_NpcSkillSyncInfos;

}
