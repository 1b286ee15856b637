/*
 * Value struct with a creature identity, current and target jump terrain blocks, a timestamp, a
 * Single wait time, a command type byte and EndRotation.
 */
using UnityEngine;
using System;

public struct NTS_JobGoToTerrainBlockJumpFinish
{
    public Int32    NTIdentityIDCreature;
    public Int32    TerrainBlockJumpCurrent;
    public Int32    TerrainBlockJumpTarget;

    public Int64    TimeStamp;
    public Single   WaitTime;
    public byte     CommandType;

    public float EndRotation;
}
