/*
 * Value struct pairing a creature identity with one nested NTS_ItemUnitResource value.
 */
using UnityEngine;
using System;

public struct NTS_CreaturePickUpItemUnit
{
    public Int32 NTIdentityIDCreature;
    public NTS_ItemUnitResource NTS_ItemUnitResource;
}
