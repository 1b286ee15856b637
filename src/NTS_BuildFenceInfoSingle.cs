using System;
using UnityEngine;

/// <summary>
/// One fence piece to build: its network id and its terrain block.
/// </summary>
public struct NTS_BuildFenceInfoSingle
{
    public Int32            NTIdentidyID;
    public NTS_TerrainBlock TerrainBlockIndex;
}
