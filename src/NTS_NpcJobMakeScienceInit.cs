using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc does science: the common job start block and whether the job
/// continues an earlier one.
/// </summary>
public struct NTS_NpcJobMakeScienceInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public Int32 NTIdentityIDBuildComponent;
    public Boolean IsContinueJob;
}
