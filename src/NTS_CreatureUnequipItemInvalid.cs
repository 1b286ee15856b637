/*
 * Two-field value struct pairing a creature identity with a type byte.
 */
using UnityEngine;
using System;

public struct NTS_CreatureUnequipItemInvalid
{
    public Int32 NTIdentityIDCreature;
    public byte  Type;
}
