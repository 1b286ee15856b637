using System;

/// <summary>
/// Target of a plant in a terrain zone, by the network id of its terrain block.
/// </summary>
public struct NTS_PlantTerrainZoneTarget
{
    public Int32 NTIdentityTerrainBlock;
}
