/*
 * Value struct with a creature identity, the current job terrain block and the target jump terrain
 * block, a timestamp, and five Single wait times. It also holds a despawn-on-trigger flag, a
 * command type byte and EndRotation.
 */
using UnityEngine;
using System;

public struct NTS_JobGoToTerrainBlockJumpStart
{
    public Int32    NTIdentityIDCreature;
    public Int32    TerrainBlockJobCurrent;
    public Int32    TerrainBlockJumpTarget;

    public Int64    TimeStamp;
    public Single   WaitTimeJob;
    public Single   WaitTimeJobAfter;
    public Single   WaitTimeJump;
    public Single   WaitTimeJumpActive;
    public Single   WaitTimeTrigger;

    public Boolean IsDespawnOnTrigger;
    public byte     CommandType;

    public float EndRotation;
}
