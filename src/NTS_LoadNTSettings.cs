/*
 * Single-field struct holding an identity as int, the same type as Int32.
 */
using UnityEngine;

public struct NTS_LoadNTSettings
{
    public int NTIdentityID;
}
