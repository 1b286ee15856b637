using System;
using UnityEngine;

/// <summary>
/// One wall piece to build: its network id and its terrain block.
/// </summary>
public struct NTS_BuildWallInfoSingle
{
    public Int32            NTIdentidyID;
    public NTS_TerrainBlock TerrainBlockIndex;
}
