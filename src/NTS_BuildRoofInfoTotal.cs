using System;
using UnityEngine;

/// <summary>
/// A roof build order over a rectangle of terrain blocks, with the roof mode, tile and height
/// types.
/// </summary>
public struct NTS_BuildRoofInfoTotal
{
    public Int64 TimeStamp;
    public Boolean IsInstantBuild;
    public Int32 ItemID;
    public Int32 OwnerID;
    public byte Priority;
    public Int32 TerrainBlockStart;
    public Int32 TerrainBlockEnd;
    public BuildRoofManager.ROOFBUILDMODE RoofBuildMode;
    public BuildComponentBase.ROATATION_TYPE RotationType;
    public BuildRoofManager.ROOFTILETYPE RoofTileType;
    public BuildRoofManager.ROOFHEIGHTTYPE RoofHeightType;
    public byte[] NTIdentityIdIndices;
    public Int32[] NTIdentityIds;
}
