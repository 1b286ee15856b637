/*
 * Two-field struct pairing an identity with an Int32 count.
 */
using UnityEngine;
using System;

public struct NTS_ItemContainerChange
{
    public Int32 NTIdentityID;
    public Int32 Count;
}
