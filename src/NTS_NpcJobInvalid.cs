/*
 * Two-field struct pairing an Int32 identity with a JVF.INVALID value.
 */
using System;
using UnityEngine;

public struct NTS_NpcJobInvalid
{
    public Int32     NTIdentityID;
    public JVF.INVALID Invalid;
}
