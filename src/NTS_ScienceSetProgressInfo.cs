/*
 * Three-field struct with a timestamp, an owner ID and an Int32 ID.
 */
using UnityEngine;
using System;

public struct NTS_ScienceSetProgressInfo
{
    public Int64    TimeStamp;
    public Int32    OwnerID;
    public Int32    ID;
}
