using System;
using UnityEngine;

/// <summary>
/// Mood values of several objects, listed in the same order as their ids.
/// </summary>
public struct NTS_SMSyncMoods
{
    public Int64    TimeStamp;
    public Int32[]  NTIdentityIDObjects;
    public Single[] MoodValues;
}
