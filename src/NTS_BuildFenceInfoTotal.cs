using System;
using UnityEngine;

/// <summary>
/// A fence build order: the item, its owner, rotation and offset, and every piece.
/// </summary>
public struct NTS_BuildFenceInfoTotal
{
    public Int64 TimeStamp;
    public Boolean IsInstantBuild;
    public Int32 ItemID;
    public Int32 OwnerID;
    public byte Priority;
    public Vector3 OffSet;
    public BuildComponentBase.ROATATION_TYPE RotationType;
    public NTS_BuildFenceInfoSingle[] NTS_BuildFenceInfoSingles;
}
