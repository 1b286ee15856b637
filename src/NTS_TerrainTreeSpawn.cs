/*
 * Value struct with a timestamp, an identity, a terrain block identity, an item ID, an object
 * index, a grow stage, and a Single rotation and scale.
 */
using System;
using UnityEngine;

public struct NTS_TerrainTreeSpawn
{
    public Int64    TimeStamp;
    public Int32    NTIdentidyID;
    public Int32    NTIdentityTerrainBlock;
    public int      ItemID;
    public Int32    ObjectIndex;
    public Int32    GrowStage;
    public Single   Rotation;
    public Single   Scale;
}
