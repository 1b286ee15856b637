/*
 * Value struct pairing an Int32 index with a byte array; a default-constructed value leaves Data
 * null.
 */
using UnityEngine;
using System;

public struct NTS_LargeDataData
{
    public Int32   Index;
    public byte[] Data;
}
