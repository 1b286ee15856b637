/*
 * Value struct with a timestamp, a zone identity and an item ID.
 */
using System;

public struct NTS_TerrainZonePlantsSetPlant
{
    public Int64 TimeStamp;
    public Int32   NTIdentityIdZone;
    public Int32   ItemID;
}
