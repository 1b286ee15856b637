/*
 * Value struct with a timestamp, an owner ID, a science type, NPC and table identities, a working
 * flag, and Single achieved project and COF values.
 */
using UnityEngine;
using System;

public struct NTS_ScienceSetNpcWorkingOnPoint
{
    public Int64    TimeStamp;
    public Int32    OwnerID;
    public Int32    ScienceType;
    public Int32    NTIdentityIDNpc;
    public Int32    NTIdentityIDTable;
    public Boolean  IsWorking;
    public Single   AchievedValueProject;
    public Single   AchievedValueCOF;
}
