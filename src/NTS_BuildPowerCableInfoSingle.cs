using System;
using UnityEngine;

/// <summary>
/// One power cable piece to build: its network id and the index of its terrain block.
/// </summary>
public struct NTS_BuildPowerCableInfoSingle
{
    public Int32 NTIdentidyID;
    public Int32 TerrainBlockIndex;
}
