/*
 * Value struct pairing a creature identity with the TerrainBlockAfterDestroyed Int32.
 */
using UnityEngine;
using System;

public struct NTS_JobGoToTerrainBlockInstantInit
{
    public Int32 NTIdentityIDCreature;
    public Int32 TerrainBlockAfterDestroyed;
}
