using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path: the start terrain block, the target blocks, the end rotation and how many targets are
/// reached.
/// </summary>
public struct NTS_PathNavigatorInit
{
    public Int32   TerrainBlockStart;
    public Int32[] TerrainBlocksEnd;
    public Single  EndRotation;
    public byte    TargetsReached;

    /// <summary>
    /// A path from the start block to one target block. No target is reached yet.
    /// </summary>
    public static NTS_PathNavigatorInit ConvertFrom(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockTarget, float endRotation)
    {
        return new NTS_PathNavigatorInit
        {
            TerrainBlockStart = NTIdentityManager.GetTerrainBlockNTID(terrainBlockStart),
            TerrainBlocksEnd = new Int32[] { NTIdentityManager.GetTerrainBlockNTID(terrainBlockTarget) },
            EndRotation = endRotation,
            TargetsReached = 0,
        };
    }

    /// <summary>
    /// A path from the start block over several target blocks, in their order. No target is reached
    /// yet.
    /// </summary>
    public static NTS_PathNavigatorInit ConvertFrom(TerrainBlock terrainBlockStart, List<TerrainBlock> terrainBlocksTarget, float endRotation)
    {
        Int32[] ends = new Int32[terrainBlocksTarget.Count];
        for (int i = 0; i < ends.Length; i++)
        {
            ends[i] = NTIdentityManager.GetTerrainBlockNTID(terrainBlocksTarget[i]);
        }

        return new NTS_PathNavigatorInit
        {
            TerrainBlockStart = NTIdentityManager.GetTerrainBlockNTID(terrainBlockStart),
            TerrainBlocksEnd = ends,
            EndRotation = endRotation,
            TargetsReached = 0,
        };
    }

    /// <summary>
    /// The final target block of the path, or null if the path has none.
    /// </summary>
    public static TerrainBlock ConvertToTerrainBlockTarget(NTS_PathNavigatorInit nts)
    {
        if (nts.TerrainBlocksEnd == null || nts.TerrainBlocksEnd.Length == 0)
        {
            return null;
        }
        return NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlocksEnd[nts.TerrainBlocksEnd.Length - 1]);
    }

    /// <summary>
    /// All target blocks of the path, in order.
    /// </summary>
    public static List<TerrainBlock> ConvertToTerrainBlocksTarget(NTS_PathNavigatorInit nts)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>();
        if (nts.TerrainBlocksEnd == null)
        {
            return terrainBlocks;
        }
        for (int i = 0; i < nts.TerrainBlocksEnd.Length; i++)
        {
            terrainBlocks.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlocksEnd[i]));
        }
        return terrainBlocks;
    }
}
