/*
 * Two-field struct pairing an NPC ID with an enabled flag.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateAIMedicalDoctorInfo
{
    public Int32 NTIDNpc;
    public Boolean IsEnabled;
}
