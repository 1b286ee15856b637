using System;
using UnityEngine;

/// <summary>
/// One item container in the world: its network identity, its item unit and its terrain block.
/// </summary>
public struct NTS_ItemContainer
{
    public NTS_NTIdentity       NTS_NTIdentity;
    public NTS_ItemUnitResource NTS_ItemUnit;
    public Int32                TerrainBlock;
}
