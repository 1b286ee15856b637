using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc builds a planned build component.
/// </summary>
public struct NTS_NpcJobBuildBuildComponentPreInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte CheckType;   // NpcJobBuildBuildComponentPre.CHECK_TYPE
    public Int32[] NTIdentityIDsBuildComponentPre;   // first the one worked at, then the ones of a multi build
}
