/*
 * Two-field struct pairing an identity with a terrain block stored as Int32.
 */
using UnityEngine;
using System;

public struct NTS_ItemContainerRespawn
{
    public Int32 NTIdentityID;
    public Int32 TerrainBlock;
}
