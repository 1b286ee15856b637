/*
 * Value struct with a timestamp, a creature identity, a type byte and one nested
 * NTS_ItemContainersSpawn value.
 */
using UnityEngine;
using System;

public struct NTS_CreatureUnequipItem
{
    public Int64    TimeStamp;
    public Int32    NTIdentityIDCreature;
    public byte     Type;

    // item table equip
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;
}
