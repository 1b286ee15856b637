/*
 * Pairs an NPC ID with a HourTypes byte array that is null by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateNpcSchedule
{
    public Int32 NpcID;
    public byte[] HourTypes;
}
