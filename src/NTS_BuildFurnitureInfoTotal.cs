using System;
using UnityEngine;

/// <summary>
/// A furniture build order, also used when a piece of furniture is moved.
/// </summary>
public struct NTS_BuildFurnitureInfoTotal
{
    public Int64 TimeStamp;
    public Boolean IsInstantBuild;
    public Int32 ItemID;
    public Int32 OwnerID;
    public byte Priority;
    public BuildComponentBase.ROATATION_TYPE RotationType;
    public NTS_BuildFurnitureInfoSingle[] NTS_BuildFurnitureInfosSingle;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
    public Boolean IsMoveFurniture;
    public Int32 BuildComponentMoveID;
}
