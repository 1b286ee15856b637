/*
 * Plain value struct for one creature equip action. It carries a timestamp, a creature identity
 * and a type byte, four nested item-container structs, a build-component source with its slot
 * index, and a remove count.
 */
using UnityEngine;
using System;

public struct NTS_CreatureEquipItem
{
    public Int64    TimeStamp;
    public Int32    NTIdentityIDCreature;
    public byte     Type;

    // item table equip
    public NTS_ItemUnitResource NTS_ItemUnitResource;
    public NTS_ItemContainersChange NTS_ItemContainersChange;
    public NTS_ItemContainersDestroy NTS_ItemContainersDestroy;
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;

    // BC equip:
    public Boolean IsEquipFromBuildComponent;
    public Int32   NTItendityIDBuildComponent;
    public Int32   SlotIndex;

    public Int32 RemoveCount;
}
