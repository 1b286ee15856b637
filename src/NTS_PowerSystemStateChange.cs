/*
 * Two-field struct pairing an Int32 ID with a Boolean state.
 */
using System;
using UnityEngine;

public struct NTS_PowerSystemStateChange
{
    public Int32    ID;
    public Boolean State;
}
