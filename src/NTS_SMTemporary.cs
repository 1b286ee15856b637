/*
 * Value struct with an object identity, server and client SM IDs, an item ID, a mood value, a
 * cause-type byte and a cause object ID. It matches NTS_SMExpire except that it has no end
 * timestamp.
 */
using UnityEngine;
using System;

public struct NTS_SMTemporary
{
    public Int32    NTIdentityIDObject;
    public Int32    SMIDServer;
    public Int32    SMIDClient;
    public Int32    ItemID;
    public Int32    MoodValue;
    public byte     NTCauseType;
    public Int32    NTCauseObjectID;
}
