/*
 * Value struct with an object identity, SEID, an item ID and a state byte.
 */
using System;
using UnityEngine;

public struct NTS_SEPermanent
{
    public Int32 NTIdentityIDObject;
    public Int32 SEID;
    public Int32 ItemID;
    public byte State;
}
