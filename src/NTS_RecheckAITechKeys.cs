/*
 * Two-field struct pairing a timestamp with an Int32 seed.
 */
using UnityEngine;
using System;

public struct NTS_RecheckAITechKeys
{
    public Int64 TimeStamp;
    public Int32 Seed;
}
