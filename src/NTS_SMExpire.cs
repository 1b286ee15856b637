/*
 * Value struct with an end timestamp, an object identity, separate server and client SM IDs, an
 * item ID, a mood value, a cause-type byte and a cause object ID.
 */
using UnityEngine;
using System;

public struct NTS_SMExpire
{
    public Int64    TimeStampEnd;
    public Int32    NTIdentityIDObject;
    public Int32    SMIDServer;
    public Int32    SMIDClient;
    public Int32    ItemID;
    public Int32    MoodValue;
    public byte     NTCauseType;
    public Int32    NTCauseObjectID;
}
