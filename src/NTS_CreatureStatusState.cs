/*
 * Value struct with a timestamp, a type byte, SEIDMortal, a kill-type byte and an in-bed flag.
 */
using System;
using UnityEngine;

public struct NTS_CreatureStatusState
{
    public Int64    TimeStamp;
    public byte     Type;
    public Int32    SEIDMortal;
    public byte     KillType;
    public Boolean  IsInBed;
}
