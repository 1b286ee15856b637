using System;

/// <summary>
/// Target of an item container in a terrain zone, by the network id of its terrain block.
/// </summary>
public struct NTS_ItemContainerTerrainZoneTarget
{
    public Int32 NTIdentityTerrainBlock;
}
