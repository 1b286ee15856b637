/*
 * Value struct with a SequenzID, an identity and a job-finish reason ID, all three Int32.
 */
using UnityEngine;
using System;

public struct NTS_NpcJobFinish
{
    public Int32    SequenzID;
    public Int32    NTIdentityID;
    public Int32    JobFinishReasonID;
}
