using System;
using UnityEngine;

/// <summary>
/// A power cable build order: direction, cable type, every piece and the resulting power system
/// changes.
/// </summary>
public struct NTS_BuildPowerCableInfoTotal
{
    public Int64 TimeStamp;
    public Boolean IsInstantBuild;
    public Int32 OwnerID;
    public byte Priority;
    public BuildingManager.DIRECTION_TYPE DirectionType;
    public Vector3 OffSet;
    public BuildComponentPowerCable.TYPE Type;
    public NTS_BuildPowerCableInfoSingle[] NTS_BuildPowerCableInfosSingle;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
