/*
 * Two-field struct pairing a WaitIndex with a type byte.
 */
using UnityEngine;
using System;

public struct NTS_NTSequenzWaiter
{
    public Int32    WaitIndex;
    public byte     Type;
}
