/*
 * Single-field struct holding TotalSize as a signed 32-bit integer.
 */
using UnityEngine;
using System;

public struct NTS_LargeDataHead
{
    public Int32    TotalSize;
}
