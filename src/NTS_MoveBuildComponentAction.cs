/*
 * Single-field struct holding one int identity in NTIdentidyID.
 */
using UnityEngine;

public struct NTS_MoveBuildComponentAction
{
    public int NTIdentidyID;
}
