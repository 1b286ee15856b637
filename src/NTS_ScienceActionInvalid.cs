/*
 * Two-field struct pairing an owner ID with an Int32 reason.
 */
using UnityEngine;
using System;

public struct NTS_ScienceActionInvalid
{
    public Int32 OwnerID;
    public Int32 Reason;
}
