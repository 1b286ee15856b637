/*
 * Value struct with an end timestamp, an object identity and a key object identity, server and
 * client SM IDs, an item ID and RSValue.
 */
using UnityEngine;
using System;

public struct NTS_SRExpire
{
    public Int64    TimeStampEnd;
    public Int32    NTIdentityIDObject;
    public Int32    NTIdentityIDObjectKey;
    public Int32    SMIDServer;
    public Int32    SMIDClient;
    public Int32    ItemID;
    public Int32    RSValue;
}
