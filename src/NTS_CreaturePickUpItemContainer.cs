/*
 * Value struct carrying a timestamp, creature and item-container identities, and a count.
 */
using UnityEngine;
using System;

public struct NTS_CreaturePickUpItemContainer
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDCreature;
    public Int32 NTIdentityIDItemContainer;
    public Int32 Count;
}
