using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using NTS;
using KSNet;

/// <summary>
/// Level of one NPC skill.
/// </summary>
public struct NTS_NpcSkillLevelSync
{
    public Int64  TimeStamp;
    public Int32  NTIdentityIDNpc;
    public byte   Type;
    public byte   Level;
}
