using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc does science. The callers read only whether the job continues an
/// earlier one.
/// </summary>
public struct NTS_NpcJobMakeScienceInit
{
    public Boolean IsContinueJob;
}
