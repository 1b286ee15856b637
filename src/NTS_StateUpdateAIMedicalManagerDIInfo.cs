/*
 * Value struct with a diplomacy-type byte, a Single range and an allowed flag.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateAIMedicalManagerDIInfo
{
    public byte DiplomacyType;
    public Single Range;
    public Boolean IsAllowed;
}
