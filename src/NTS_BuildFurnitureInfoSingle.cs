using System;
using UnityEngine;

/// <summary>
/// One furniture piece to build: its network id and its terrain block.
/// </summary>
public struct NTS_BuildFurnitureInfoSingle
{
    public Int32            NTIdentidyID;
    public NTS_TerrainBlock TerrainBlockIndex;
}
