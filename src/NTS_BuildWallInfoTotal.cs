using System;
using UnityEngine;

/// <summary>
/// A wall build order: the item, both materials, rotation and offset, and every piece.
/// </summary>
public struct NTS_BuildWallInfoTotal
{
    public Int64 TimeStamp;
    public Boolean IsInstantBuild;
    public Int32 ItemID;
    public Int32 OwnerID;
    public byte Priority;
    public Int32 MaterialID0;
    public Int32 MaterialID1;
    public Vector3 OffSet;
    public BuildComponentBase.ROATATION_TYPE RotationType;
    public NTS_BuildWallInfoSingle[] NTS_BuildWallInfosSingle;
}
