/*
 * Value struct with a timestamp, an NPC identity, a type byte and a level byte, so Level can only
 * hold 0 to 255.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public struct NTS_NpcSkillLevelSync
{
    public Int64  TimeStamp;
    public Int32  NTIdentityIDNpc;
    public byte   Type;
    public byte   Level;
}
