/*
 * Value struct with a type byte, a timestamp, a creature identity and Single craft, cook and
 * research speeds.
 */
using System;
using UnityEngine;

public struct NTS_SECreatureComponentsAttributesUpdate
{
    public byte     Type;
    public Int64    TimeStamp;
    public Int32    NTIdentityIDCreature;
    public Single    CraftSpeed;
    public Single    CookSpeed;
    public Single    ResearchSpeed;
}
