/*
 * Holds a timestamp, a type byte, creature and build-component identities, a slot index and a
 * RecheckPos flag.
 */
using UnityEngine;
using System;

public struct NTS_CreatureJobOffStateInit
{
    public Int64    TimeStamp;
    public byte     Type;
    public Int32    NTIdentityIDCreature;
    public Int32    NTIdentityIDBuildComponent;
    public Int32    SlotIndex;
    public Boolean  RecheckPos;
}
